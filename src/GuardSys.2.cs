using System;
using UnityEngine;

public class GuardSys
{
    public Vector2 originPos;
    public Transform guard;
    public float guardRadius;
    public Vector2 originLocalPos = new Vector2(0, -5.15f);
    public Vector3 guardCirclePos = new Vector3(0, 0, 0);

    public Vector2 RaySphere(Vector2 linePos, Vector2 direction)
    {
        Vector2 pos = direction - linePos;
        float k = pos.y / pos.x;
        float m = direction.y - k * direction.x;
        double value = Math.Sqrt(Math.Pow(guardRadius, 2) * Math.Pow(k, 2)
            + Math.Pow(guardRadius, 2) - Math.Pow(m, 2)
            - 2.0 * originPos.x * m * k
            + 2.0 * originPos.y * m
            + 2.0 * originPos.x * k * originPos.y
            - Math.Pow(originPos.x, 2) * Math.Pow(k, 2)
            - Math.Pow(originPos.y, 2));
        float x = (float)(Math.Sqrt((guardRadius * guardRadius) / (k * k + 1)));
        return direction - new Vector2(x, k * x);
    }
    public void BeAttack(int hp)
    {

    }
    public void ClearData()
    {

    }
    public void Init(Transform guard, Vector2 pos, float guardRadius, int totalHp)
    {
        this.guard = UnityEngine.Object.Instantiate<Transform>(guard);
        this.guard.SetParent(SceneManager.instance.fightTransform, false);
        this.guardRadius = guardRadius;
        this.guardCirclePos = pos;
        this.originLocalPos = this.guard.localPosition;
    }
    public Vector3 GetCirclePos()
    {
        return guardCirclePos;
    }
    public float GetAdditionHp()
    {
        return 100;
    }
    public void AdditionGuardHp(float hp, bool isRenew)
    {

    }
    public void RenewHp()
    {

    }
    public Vector2 GetGuardOriginPos()
    {
        return new Vector2(0, 0);
    }
    public int GetCurrentHp()
    {
        return 100;
    }
    public int GetTotalHp()
    {
        return 100;
    }
}
