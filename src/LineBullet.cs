/*
 * Flies straight at its target each update with Vector3.MoveTowards, moving speed * dt units, and
 * strikes once within 5 units. A strike calls BeAttack with the damage worked out in Init and sets
 * bRecovery; there is no guard check. When the target dies or leaves, a random monster plane is
 * chosen and damage is recomputed for it.
 */
using UnityEngine;


[SLua.CustomLuaClass]
public class LineBullet : Bullet
{
    private BigNumber hurt;
    private bool bHurt;
    private bool bCrit;
    private bool bSkill = false;

    public static LineBullet Create(string name, GameObject bulletObj)
    {
        return new LineBullet()
        {
            bulletName = name,
            bulletObj = bulletObj,
            bRecovery = false
        };
    }

    public void Init(Plane firer, PlaneType bulletType, float speed, Plane target)
    {
        this.speed = speed;
        this.firer = firer;
        this.bulletType = bulletType;
        this.target = target;
        this.hurt = firer.GetHurt(target, this.bulletType, out this.bHurt, out this.bCrit);
        this.bRecovery = false;
    }

    /// <summary>
    /// Same as the four-argument form, but also sets bSkill, which switches the bullet to a flat Z
    /// rotation.
    /// </summary>
    public void Init(Plane firer, PlaneType bulletType, float speed, Plane target, bool bSkill)
    {
        this.speed = speed;
        this.firer = firer;
        this.bulletType = bulletType;
        this.target = target;
        this.bSkill = bSkill;
        this.hurt = firer.GetHurt(target, this.bulletType, out this.bHurt, out this.bCrit);
        this.bRecovery = false;
    }

    public override bool CanRecovery()
    {
        return this.bRecovery;
    }

    public override void onUpdate(float dt)
    {
        if (this.bRecovery)
        {
            return;
        }

        //超出屏幕，不再追踪
        if (IsOutScreen())
        {
            this.bRecovery = true;
            return;
        }

        if (target != null && !target.Dead() && target.planeState != PlaneState.GoAway)
        {
            //判断是否需要计算碰撞 
            if (Vector2.Distance(target.PlaneObj.transform.localPosition, bulletObj.transform.localPosition) > 5f)
            {
                //向目标移动
                if (bSkill == false)
                {
                    // LookRotation points the transform's forward axis at the target in 3D; the
                    // skill form sets only a Z angle from HelperTools.GetAngleByDirection.
                    bulletObj.transform.rotation = Quaternion.LookRotation(target.PlaneObj.transform.position - bulletObj.transform.position);
                    bulletObj.transform.localPosition = Vector3.MoveTowards(bulletObj.transform.localPosition, target.PlaneObj.transform.localPosition, speed * dt);
                }
                else
                {
                    float angle = HelperTools.GetAngleByDirection(bulletObj.transform.position, target.PlaneObj.transform.position, Vector3.up);
                    bulletObj.transform.localEulerAngles = new Vector3(0f, 0f, angle);
                    bulletObj.transform.localPosition = Vector3.MoveTowards(bulletObj.transform.localPosition, target.PlaneObj.transform.localPosition, speed * dt);
                }
            }
            else
            {
                //已碰撞目标,立刻回收
                target.BeAttack(this.hurt, firer.PlaneId, this.bCrit);
                this.bRecovery = true;
            }
        }
        else
        {
            // When no monster plane is found, the bullet does not move and the search repeats on
            // the next update.
            target = BattleManager.getInstance().monsterPlaneSys.RandomAPlane();
            if (target != null)
            {
                if (firer != null)
                {
                    this.hurt = firer.GetHurt(target, this.bulletType, out this.bHurt, out this.bCrit);
                }
            }
        }

    }
}
