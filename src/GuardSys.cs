/*
 * Holds the state of a circular guard shield: its centre and radius, base hit points scaled by
 * added bonus fractions, and a ray-circle test that finds where a ray first meets the shield. Init
 * must run first, because it fixes the centre that the other methods use.
 */
using SLua;
using UnityEngine;
using UI.Controller;

[CustomLuaClass]
public class GuardSys
{
    int CurGuardHp; //防护罩血量    
    int TotalGuardHp;//防护罩血量
    float additionHp; // 额外附加血量
    float additionBuffHp;//额外附件血量，buff类
    public float guardRadius = 500; //防护罩半径
    public Vector3 guardCirclePos = Vector3.zero;
    public Vector2 originPos; //防护罩中心
    public Transform guard;
    public Vector2 originLocalPos;//局部坐标中心

    public Vector2 RaySphere(Vector2 rayPos, Vector2 d)
    {
        Vector2 vec = Vector2.zero;
        vec.y = 10001; //只要是无穷远都算，所以这个数设置的大于100就万事大吉
        //简写，求出射线起始位置与球心的向量差
        Vector2 dif = rayPos - originLocalPos;
        //differenceVector.sqrMagnitude球心到射线起点的距离平方-radius^2,若<0,说明在球内
        //差向量与方向向量点乘大于0且射线起点在球体外部时，射线背离球心，返回无穷远

        float vdif = Vector2.Dot(dif, d);
        float len = Vector2.Dot(dif, dif) - guardRadius * guardRadius;
        if (len > 0 && vdif > 0)
            return vec;

        //解方程 a*t*t+b*t+c = 0
        ////(差向量与原向量点乘)的平方-(差向量点乘差向量-半径的平方)
        float d2 = vdif * vdif - len;
        if (d2 < 0)
            return vec;

        // Takes the nearer root. For a ray from (0,-1000) heading (0,1) at a circle of radius 500
        // centred on the origin, d2 is 250000 and d1 is 500, giving (0,-500). A ray that starts
        // inside gets a negative root, which is clamped so the start point itself is returned.
        float d1 = -vdif - Mathf.Sqrt(d2);
        if (d1 < 0)
            d1 = 0;

        //返回碰撞点
        return rayPos + d1 * d;

    }

    //玩家防守塔被攻击
    public void BeAttack(int hurt)
    {
        UIManager.CallLuaFuncParam("Battle:MainPlaneBeAttack", "", 0);
    }

    public void ClearData()
    {
        guardRadius = 500;
        guard = null;
    }

    public void Init(Transform guard, Vector2 originPos, float radius, int hp)
    {
        this.guard = guard;
        this.originPos = originPos;
        guardRadius = radius;
        CurGuardHp = hp;
        TotalGuardHp = hp;
        additionHp = 0;
        additionBuffHp = 0;

        // The shield centre sits one radius below the guard's local position, and its world
        // position is found through the guard's parent.
        originLocalPos = new Vector2(guard.localPosition.x, guard.localPosition.y - guardRadius);
        guardCirclePos = guard.parent.TransformPoint(originLocalPos);
    }

    public Vector3 GetCirclePos()
    {
        return guardCirclePos;
    }

    public float GetAdditionHp()
    {
        return additionBuffHp + additionHp;
    }

    public void AdditionGuardHp(float additionValue, bool bBuff)
    {
        if (bBuff)
        {
            additionBuffHp += additionValue;
        }
        else
        {
            additionHp += additionValue;
        }

        UIManager.CallLuaFuncParam("Battle:MainPlaneBeAttack", "", 0);
    }

    public void RenewHp()
    {
        CurGuardHp = TotalGuardHp;
    }

    public Vector2 GetGuardOriginPos()
    {
        return originPos;
    }

    public int GetCurrentHp()
    {
        // Bonuses are added as fractions and the result is rounded half up: 100 hp with a total
        // bonus of 0.25 gives 125.
        return Mathf.FloorToInt(CurGuardHp * (1 + additionHp + additionBuffHp) + 0.5f);
    }

    public int GetTotalHp()
    {
        return Mathf.FloorToInt(TotalGuardHp * (1 + additionHp + additionBuffHp) + 0.5f);
    }

}
