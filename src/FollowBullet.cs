/*
 * Homing bullet moved frame by frame in onUpdate. Init works out damage through firer.GetHurt and
 * resets the steering state, so a pooled instance starts like a new one. Each update first checks
 * for recovery or leaving the screen. It then does one of three things: flies straight toward the
 * top edge once tracking is dropped, flies along dir (up after Init) for the first 0.2 seconds, or
 * turns toward the target at up to angelSpeed degrees per second. A hit or a guard effect sets
 * bRecovery. Losing the target picks a random monster plane, or drops tracking when there is none.
 */
using System;
using UnityEngine;


[SLua.CustomLuaClass]
public class FollowBullet : Bullet
{
    /// <summary>
    /// Seeded from a fresh Guid hash, so each bullet's random sequence is independent of others
    /// made at the same moment.
    /// </summary>
    private System.Random random = new System.Random(Guid.NewGuid().GetHashCode());

    private BigNumber hurt;
    private bool bHurt;
    private bool bCrit;

    private float _changeTime;
    private float angle;
    private Vector3 offset;
    /// <summary>
    /// Stays true until the heading for untracked flight has been chosen; the first untracked
    /// update picks the heading and clears this flag.
    /// </summary>
    private bool IslastDir = true;

    public static FollowBullet Create(string name,  GameObject bulletObj)
    {
        return new FollowBullet()
        {
            bulletName = name,
            bulletObj = bulletObj,
            bRecovery = false,
            dir = Vector3.up,
            angelSpeed = 400,
            passTime = 0f,
            angelTime = 0f,
            isLock = true,

        };
    }

    public void Init(Plane firer,PlaneType bulletType, float speed, Plane target)
    {
        this.speed = speed;
        this.firer = firer;
        this.bulletType = bulletType;
        this.target = target;
        this.hurt = firer.GetHurt(target, this.bulletType, out this.bHurt, out this.bCrit);
        this.bRecovery = false;

        this.dir = Vector3.up;
        this.angelSpeed = 400;
        this.passTime = 0f;
        this.angelTime = 0f;
        this.isLock = true;
        this.IslastDir = true;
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

        //已处于不追踪状态，直线飞向屏幕上方
        if (!this.isLock)
        {
            if (this.IslastDir == true)
            {
                Vector2 screenSize = UtilTools.GetScreenSize();
                // Random.Next excludes its upper bound. A bullet right of centre aims at an x from
                // 0 to 59 on the top edge, and one at or left of centre aims at -60 to -1, so it
                // exits upward on its own side.
                int xVariable = bulletObj.transform.localPosition.x > 0f ? random.Next(0,60) : random.Next(-60, 0);
                Vector3 po1 = new Vector3(xVariable, screenSize.y/2,0f);
                offset = (po1 - bulletObj.transform.localPosition).normalized;
                bulletObj.transform.localEulerAngles = new Vector3(0f, 0f, BattleTool.GetAngleByVector3(Vector3.up, offset.normalized));
                this.IslastDir = false;
            }

            bulletObj.transform.localPosition += offset * speed * Time.deltaTime;
            return;
        }

        this.passTime += Time.deltaTime;
        if (this.passTime < 0.2f)
        {
            bulletObj.transform.localPosition += dir * speed * Time.deltaTime;
            return;
        }

        if (target != null && !target.Dead() && target.planeState != PlaneState.GoAway)
        {
            // Writing the target's world position into the shared planeTemp transform and reading
            // its localPosition converts that position into planeTemp's parent space. Keeping the
            // bullet's own z keeps distances and angles in the XY plane.
            BattleManager.getInstance().planeSys.planeTemp.position = target.PlaneObj.transform.position;
            Vector3 targetPosition = new Vector3(BattleManager.getInstance().planeSys.planeTemp.localPosition.x, BattleManager.getInstance().planeSys.planeTemp.localPosition.y, bulletObj.transform.localPosition.z);

            //计算角度
            offset = (targetPosition - bulletObj.transform.localPosition).normalized;
            this.angle = Vector3.Angle(dir, offset);
            // This is the time needed to turn onto the target at angelSpeed: 40 degrees at 400
            // gives 0.1. Below 0.001, which means an angle under 0.4 degrees, the bullet just
            // keeps its heading.
            this._changeTime = angle / angelSpeed;

            //角度和距离很小时，直接对其
            if (UnityEngine.Mathf.Abs(this._changeTime - 0f) < 0.001)
            {
                bulletObj.transform.localPosition += dir * speed * Time.deltaTime;
            }
            else
            {
                //飞过目标了，就不在追踪了
                if (bulletObj.transform.localPosition.y < targetPosition.y && angle > 90f)
                {
                    this.isLock = false;
                }
                // At 90 degrees or more, the heading snaps straight to the target using world
                // positions instead of turning gradually.
                if (angle >= 90f)
                {
                    offset = (target.PlaneObj.transform.position - bulletObj.transform.position).normalized;
                    bulletObj.transform.localEulerAngles = new Vector3(0f, 0f, BattleTool.GetAngleByVector3(Vector3.up, offset.normalized));
                    dir = offset;
                }
                else
                {
                    //球形插值，使当前方向平滑地转向目标方向
                    dir = Vector3.Slerp(dir, offset, angelSpeed * Time.deltaTime / angle).normalized;
                    // Same sign rule as BattleTool.GetAngleByVector3 with Vector3.up: rightward
                    // headings give a negative Z angle.
                    if (dir.x > 0)
                    {
                        bulletObj.transform.localEulerAngles = new Vector3(0f, 0f, -Vector3.Angle(Vector3.up, dir));
                    }
                    else
                    {
                        bulletObj.transform.localEulerAngles = new Vector3(0f, 0f, Vector3.Angle(Vector3.up, dir));
                    }
                }

                bulletObj.transform.localPosition += dir * speed * Time.deltaTime;
            }

            // A bullet with bHurt deals damage on entering the target's GetRealRadius, unless a
            // Guard buff is active, in which case it shows the shield effect instead. A bullet
            // without bHurt only shows the effect, from half the plane's height plus 50 away.
            // Every outcome sets bRecovery.
            if (this.bHurt && Vector2.Distance(bulletObj.transform.localPosition, targetPosition) < target.GetRealRadius())
            {
                if (target.GetBuffValue(BuffType.Guard) > 0f)
                {
                    BattleManager.getInstance().boomEffectSys.PlayBoom(bulletObj.transform.localPosition, "BOSS_baohuzhaoshouji", target.scale);
                    this.bRecovery = true;
                    return;
                }
                
                target.BeAttack(this.hurt,firer.PlaneId, this.bCrit);
                this.bRecovery = true;
            }
            else if (!this.bHurt && Vector2.Distance(bulletObj.transform.localPosition, targetPosition) < target.planeSize.y / 2 + 50)
            {
                BattleManager.getInstance().boomEffectSys.PlayBoom(bulletObj.transform.localPosition, "BOSS_baohuzhaoshouji", target.scale);
                this.bRecovery = true;
            }
        }
        else
        {
            // Damage is recomputed for the new target only while the firer is alive and not going
            // away; otherwise the earlier value is kept.
            target = BattleManager.getInstance().monsterPlaneSys.RandomAPlane();
            if (target != null)
            {
                if (firer != null && !firer.Dead() && firer.planeState != PlaneState.GoAway)
                {
                    this.hurt = firer.GetHurt(target, this.bulletType,out this.bHurt, out this.bCrit);
                }
            }
            else
            {
                this.isLock = false;
            }
        }

    }
}
