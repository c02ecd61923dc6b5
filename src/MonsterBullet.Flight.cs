/*
 * Moves a monster bullet in a straight line to a fixed target point. On arrival it plays a boom
 * effect, calls guardSys.BeAttack(0) and sets bRecovery. Leaving the screen sets bRecovery without
 * that hit. Create builds the bullet, Init places it and sets its target, SetScaleAction
 * optionally starts a scale change, and onUpdate advances it each frame until CanRecovery returns
 * true.
 */
using UnityEngine;


public partial class MonsterBullet : Bullet
{
    private int hurt;
    private Vector2 targetPos;

    private Vector3 tmpPos;


    /// <summary>
    /// Only x and y are ever changed, so z stays 1.
    /// </summary>
    private Vector3 curScale = Vector3.one;


    public static MonsterBullet Create(string name, GameObject bulletObj)
    {
        return new MonsterBullet()
        {
            bulletName = name,
            bulletObj = bulletObj,
            bRecovery = false,
        };
    }

    public void Init(int hurt,
        Vector2 firerPos, Vector2 targetPos, float speed)
    {
        this.hurt = hurt;
        this.speed = speed;
        this.targetPos = targetPos;
        bRecovery = false;
        bulletObj.transform.position = firerPos;

    }

    public override bool CanRecovery()
    {

        return bRecovery;

    }

    public  override void onUpdate(float dt)
    {
        if (bRecovery == true)
            return;

        if (IsOutScreen() == true)
        {
            bRecovery = true;
            return;
        }

        // z is zeroed so the distance check and MoveTowards stay in the plane of the Vector2
        // target.
        tmpPos = bulletObj.transform.localPosition;
        tmpPos.z = 0;

        // MoveTowards never overshoots, so the distance reaches exactly zero and the arrival
        // branch runs.
        if (Vector2.Distance(targetPos, tmpPos) > 0)
        {
            bulletObj.transform.localPosition = Vector3.MoveTowards(tmpPos, targetPos, speed * dt);

        }
        else
        {
            Utils.Singleton<BattleManager>.getInstance().boomEffectSys.PlayBoom(bulletObj.transform.localPosition, "baohuzhaoshouji", 1);
            Utils.Singleton<BattleManager>.getInstance().guardSys.BeAttack(0);
            bRecovery = true;
        }


        // Scaling runs only for a nonzero scaleSpeed, growing x and y by scaleSpeed per second
        // from the start scale.
        if (scaleSpeed < -0.00001f || scaleSpeed > 0.00001f)
        {
            curScale.x += scaleSpeed * dt;
            curScale.y += scaleSpeed * dt;
            bulletObj.transform.localScale = curScale;
        }
    }

    public void SetScaleAction(float fStartScale, float fScaleSpeed)
    {
        this.startScale = fStartScale;
        this.scaleSpeed = fScaleSpeed;

        curScale.x = fStartScale;
        curScale.y = fStartScale;

    }
}
