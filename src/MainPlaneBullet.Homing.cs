/*
 * Drives the main plane's homing bullets. Each onUpdate marks the bullet for recovery once it
 * leaves the screen. Once unlocked, the bullet flies straight toward a random point on the top
 * edge. While locked, TerranFlyTrajectory fans it sideways for a quarter second or until
 * SelectPlaneByDistance returns a target. The bullet then chases a target, turning at the rate
 * GetAngelLimit sets, and on contact applies the damage firer.GetHurt computed. A static toggle
 * shared by every instance alternates bullets between the left and right fan.
 */
using System;
using UnityEngine;

public partial class MainPlaneBullet : Bullet
{
    private int Index;

    /// <summary>
    /// Flips sign on every Init, so consecutive bullets fan to opposite sides.
    /// </summary>
    private static int staticLeftRight = 1;

    private int selfLeftRight = 1;

    private BigNumber hurt;

    /// <summary>
    /// Set by GetHurt for the chosen target. When false, the bullet bursts near the target without
    /// dealing damage.
    /// </summary>
    private bool bHurt;

    private bool bCrit;

    private float tmpValueF;
    private float curValue;
    private int RowIndex;
    private bool IsRight;
    private float FlyTime;
    private float SlerpValue;
    private float CurPosition;
    private float OffsetSpeed;
    private float _changeTime;

    /// <summary>
    /// Peak sideways angle in degrees for the opening fan. Init picks it again for each bullet.
    /// </summary>
    private float randomAngle = 45f;

    /// <summary>
    /// Each instance is seeded from a new Guid, so bullets created at the same moment still draw
    /// different exit points.
    /// </summary>
    private System.Random random = new System.Random(Guid.NewGuid().GetHashCode());       //定义随机数

    private float angle;
    private Vector3 offset;

    /// <summary>
    /// True once the opening fan is over and the bullet should chase a target.
    /// </summary>
    private bool IsComplete; //是否飞行到位

    //子弹开始命中敌机跟随
    private Vector3 oldOffset = Vector3.zero;
    private Vector3 newOffset = Vector3.zero;

    /// <summary>
    /// Set when the bullet has reached or passed its target. It counts only together with bHurt.
    /// </summary>
    private bool bCollision = false;

    public static MainPlaneBullet Create(string name, GameObject bulletObj)
    {
        // A new bullet starts locked onto homing and not yet recoverable.
        return new MainPlaneBullet() { bulletName = name, bulletObj = bulletObj, bRecovery = false, passTime = 0f, angelTime = 0f, isLock = true };
    }

    public void Init(Plane firer, float speed, Plane target, PlaneType BulletType, int nIndex)
    {
        this.speed = speed;
        this.firer = firer;
        this.bulletType = BulletType;
        // The target is cleared, and hurt gets the firer's untargeted value until a target is
        // chosen.
        this.target = null;
        hurt = firer.GetHurt();
        bRecovery = false;
        passTime = 0f;
        angelTime = 0f;
        isLock = true;
        bPickExitDir = true;
        this.bCollision = false;
        InitData(this, nIndex);

        staticLeftRight *= -1;
        this.selfLeftRight = staticLeftRight;


        // Range on ints excludes the upper bound, so ran is 1 to 5. Values 3, 4 and 5 (three in
        // five) give a wide angle of 30 to 60, and the rest give 1 to 30.
        int ran = UnityEngine.Random.Range(1, 6);
        if (ran >= 3)
        {
            randomAngle = UnityEngine.Random.Range(30f, 60f);
        }
        else
        {
            randomAngle = UnityEngine.Random.Range(1f, 30f);
        }
    }



    /// <summary>
    /// Sets the Terran bullet facing up, with curValue 0. The transform is set upright and its z is
    /// zeroed.
    /// </summary>
    private static void InitData(MainPlaneBullet bullet, int nIndex)
    {
        if (bullet.bulletType == PlaneType.Terran)
        {
            bullet.curValue = 0;
            bullet.dir = Vector3.up;

            // Inversely proportional to speed: speed 800 gives 0.1 s, speed 400 gives 0.2 s.
            bullet.FlyTime = 0.1f * (800 / bullet.speed);
        }
        bullet.bulletObj.transform.localEulerAngles = new Vector3(0, 0, bullet.curValue);
        bullet.bulletObj.transform.localPosition = new Vector3(bullet.bulletObj.transform.localPosition.x, bullet.bulletObj.transform.localPosition.y, 0);
    }

    /// <summary>
    /// Turn rate in degrees per second: 100 at speed 800, scaled linearly. The time left is
    /// (distance minus FlyTime's travel) / speed, floored at FlyTime plus one frame. If the base
    /// rate cannot cover the angle in that time minus FlyTime, the rate is raised to exactly cover
    /// it. Example: speed 800, FlyTime 0.1, distance 400, angle 60. Time = (400 - 80) / 800 = 0.4,
    /// and 0.3 * 100 = 30 &lt; 60, so the rate becomes 60 / 0.3 = 200.
    /// </summary>
    private float GetAngelLimit()
    {
        float angelSpeed = 30;
        angelSpeed = 100 * (speed / 800f);


        float FlyTime = (Vector2.Distance(target.PlaneObj.transform.localPosition, bulletObj.transform.localPosition) - this.FlyTime * speed) / speed;
        // A target within twice the fly-time distance leaves no time to turn: the turn takes a frame.
        FlyTime = Mathf.Max(FlyTime, this.FlyTime + Time.deltaTime);

        float angle = Vector3.Angle(dir, (target.PlaneObj.transform.localPosition - bulletObj.transform.localPosition).normalized);
        if ((FlyTime - this.FlyTime) * angelSpeed < angle)
        {
            angelSpeed = angle / (FlyTime - this.FlyTime);
        }

        return angelSpeed;
    }

    public override bool CanRecovery()
    {
        return bRecovery;
    }

    /// <summary>
    /// Moves curValue toward targetValue by stepValue. stepType is -1 when it moved down, 1 when it
    /// moved up, 2 when it was clamped onto the target, and 0 when it was already within 0.01.
    /// Example: 10 toward 3 by 5 gives 5 and -1; the next call overshoots, so it clamps to 3 and
    /// gives 2.
    /// </summary>
    void StepValue(ref float curValue, float targetValue, float stepValue, out int stepType)
    {
        tmpValueF = curValue - targetValue;
        stepType = 0;
        if (tmpValueF > 0.01f)
        {
            curValue = curValue - stepValue;
            stepType = -1;
            if (curValue < targetValue)
            {
                curValue = targetValue;
                stepType = 2;
            }
        }
        else if (tmpValueF < -0.01f)
        {
            curValue = curValue + stepValue;
            stepType = 1;
            if (curValue > targetValue)
            {
                curValue = targetValue;
                stepType = 2;
            }
        }
    }

    /// <summary>
    /// Degrees to (sin, cos), so 0 points up and 90 points right. The "f2" round trip rounds each
    /// part to two decimals: 30 gives (0.5, 0.87).
    /// </summary>
    public Vector2 AngleToDir(float mAngle)
    {
        float angle = 0.01745329F * mAngle;
        float dir_x = Convert.ToSingle(Mathf.Sin(angle).ToString("f2"));
        float dir_y = Convert.ToSingle(Mathf.Cos(angle).ToString("f2"));
        return new Vector2(dir_x, dir_y);
    }

    /// <summary>
    /// The unsigned angle is made negative when the vector lies right of self, matching Unity's z
    /// rotation, where turning right is negative. Up against (1, 1, 0) gives -45.
    /// </summary>
    public float GetAngleByDir(Vector3 self, Vector3 vector3)
    {
        float angel = 0f;
        if (vector3.x > self.x)
        {
            angel = -Vector3.Angle(self, vector3);
        }
        else
        {
            angel = Vector3.Angle(self, vector3);
        }

        return angel;
    }

    public override void onUpdate(float dt)
    {
        if (bRecovery == true)
            return;

        if (IsOutScreen() == true)
        {
            bRecovery = true;
            return;
        }

        if (isLock == false)
        {
            // Picked once after unlocking. aimX is 0 to 59 when the bullet is right of centre and
            // -60 to -1 otherwise; the upper bound of Next is exclusive. The y value is half the
            // screen height.
            if (bPickExitDir)
            {
                Vector2 ssize = UtilTools.GetScreenSize();
                int aimX = bulletObj.transform.localPosition.x > 0 ? random.Next(0, 60) : random.Next(-60, 0);
                Vector3 aimPos = new Vector3(aimX, ssize.y / 2, 0);
                offset = (aimPos - bulletObj.transform.localPosition).normalized;
                bulletObj.transform.localEulerAngles = new Vector3(0, 0, BattleTool.GetAngleByVector3(Vector3.up, offset.normalized));
                bPickExitDir = false;
            }
            //往前飞
            bulletObj.transform.localPosition += offset * speed * Time.deltaTime;
            return;
        }



        // Only Terran bullets move through the fan. Other types keep their earlier IsComplete.
        switch (bulletType)
        {
            case PlaneType.Terran:
                IsComplete = TerranFlyTrajectory();
                break;
        }

        if (IsComplete)
        {
            if (target != null && !target.Dead() && target.planeState != PlaneState.GoAway)
            {
                // The target's world position is put on the shared planeTemp transform and read
                // back as a local position, which is then compared with the bullet's local
                // position.
                Utils.Singleton<BattleManager>.getInstance().planeSys.planeTemp.position = target.PlaneObj.transform.position;
                Vector3 planepos = Utils.Singleton<BattleManager>.getInstance().planeSys.planeTemp.localPosition;
                // z is matched so the angle and distance below ignore depth.
                planepos.z = bulletObj.transform.localPosition.z;
                offset = (planepos - bulletObj.transform.localPosition).normalized;

                angle = Vector3.Angle(dir, offset);
                _changeTime = angle / (angelSpeed);

                oldOffset = offset;


                // An angle this small needs no turn, so the bullet keeps flying along dir.
                if (_changeTime < 0.001f)
                {
                    bulletObj.transform.localPosition += dir * speed * Time.deltaTime;
                }
                else
                {
                    // When the target is above and more than 90 degrees off the heading, the
                    // bullet gives up homing and heads for the exit.
                    if (bulletObj.transform.localPosition.y < planepos.y)
                    {
                        if (angle > 90f)
                        {
                            isLock = false;
                        }
                    }

                    // At 180 degrees, or when the target's edge is within one frame's travel, the
                    // heading snaps straight onto the target, using world positions.
                    if (angle >= 180f || (Vector2.Distance(bulletObj.transform.localPosition, planepos) - target.GetRealRadius() < speed * Time.deltaTime))
                    {
                        offset = (target.PlaneObj.transform.position - bulletObj.transform.position).normalized;
                        bulletObj.transform.localEulerAngles = new Vector3(0, 0, BattleTool.GetAngleByVector3(Vector3.up, offset));
                        dir = offset;
                    }
                    else
                    {
                        // Turns a fraction angelSpeed*dt/angle of the way. At 200 deg/s, dt 1/30
                        // and angle 60, that fraction is 0.11. Beyond 90 degrees, the heading is
                        // left as it is this frame.
                        if (angle <= 90f)
                        {
                            dir = Vector3.Slerp(dir, offset, angelSpeed * Time.deltaTime / angle).normalized;
                        }

                        bulletObj.transform.localEulerAngles = new Vector3(0, 0, GetAngleByDir(Vector3.up, dir));
                    }


                    bulletObj.transform.localPosition += dir * speed * Time.deltaTime;
                }


                // A hit means being inside the target's radius, or being within 100 and finding
                // the target now more than 90 degrees off the heading, meaning the bullet has
                // passed it.
                float distance = Vector2.Distance(bulletObj.transform.localPosition, planepos);
                if (distance < target.GetRealRadius())
                {
                    bCollision = true;
                }
                else if (distance < 100f && angle < 90)
                {
                    newOffset = (planepos - bulletObj.transform.localPosition).normalized;
                    float newAngle = Vector3.Angle(dir, newOffset);
                    if (newAngle > 90f)
                    {
                        bCollision = true;
                    }
                }


                if (bHurt && bCollision)
                {
                    // A Guard buff absorbs the hit: only the shield effect plays, and no damage is
                    // dealt.
                    if (target.GetBuffValue(BuffType.Guard) > 0)
                    {
                        Utils.Singleton<BattleManager>.getInstance().boomEffectSys.PlayBoom(bulletObj.transform.localPosition, "BOSS_baohuzhaoshouji", target.scale);
                        bRecovery = true;
                        return;
                    }
                    target.BeAttack(hurt, firer.PlaneId, bCrit);
                    bRecovery = true;
                    return;
                }
                else if (!bHurt && Vector2.Distance(bulletObj.transform.localPosition, planepos) < (target.planeSize.y / 2 + 50))
                {
                    Utils.Singleton<BattleManager>.getInstance().boomEffectSys.PlayBoom(bulletObj.transform.localPosition, "BOSS_baohuzhaoshouji", target.scale);
                    bRecovery = true;
                    return;
                }

            }
            else
            {
                // With no live target, one is asked of AISelectPlane. Finding none unlocks the
                // bullet, so it flies off screen.
                target = Utils.Singleton<BattleManager>.getInstance().monsterPlaneSys.AISelectPlane(bulletObj.transform.localPosition);

                if (target == null || target.Dead() || target.planeState == PlaneState.GoAway)
                {
                    isLock = false;
                    return;
                }

                if (target != null)
                {
                    // On acquiring a target, the turn rate and this target's damage and crit are
                    // computed once.
                    angelSpeed = GetAngelLimit();
                    if (firer != null && !firer.Dead())
                    {
                        hurt = firer.GetHurt(target, bulletType, out bHurt, out bCrit);
                    }
                }
            }

        }

    }


    //伐木机飞行路径
    bool TerranFlyTrajectory()
    {
        // For the first 0.25 s, the bullet fans out while SelectPlaneByDistance is asked, with 60,
        // for a target. A target ends the fan at once.
        passTime += Time.deltaTime;
        if (passTime<0.25f)
        {
            target = Utils.Singleton<BattleManager>.getInstance().monsterPlaneSys.SelectPlaneByDistance(bulletObj.transform.localPosition, 60);

            if (target != null)
            {
                angelSpeed = GetAngelLimit();
                if (firer != null && !firer.Dead())
                {
                    hurt = firer.GetHurt(target, bulletType, out bHurt, out bCrit);
                }

                return true;
            }

            // The angle eases to zero over the fan: randomAngle * (1 - (p/0.25)^2). A randomAngle
            // of 40 at p = 0.125 gives 30.
            float baseAngle = randomAngle - randomAngle * (passTime / 0.25f) * (passTime / 0.25f);

            baseAngle *= selfLeftRight;
            // The clamp keeps the angle on its own side and stops it crossing zero.
            if (selfLeftRight == -1)
                baseAngle = Mathf.Min(baseAngle, 0);
            else
                baseAngle = Mathf.Max(0, baseAngle);

            bulletObj.transform.localEulerAngles = new Vector3(0, 0, baseAngle);
            // This is the up vector rotated by baseAngle. An angle of 30 gives (-0.5, 0.87), to
            // the left, and fan moves run at 1.2 times speed.
            Vector3 vector3 = new Vector3(Mathf.Cos(Mathf.PI * (baseAngle + 90) / 180), Mathf.Sin(Mathf.PI * (baseAngle + 90) / 180), 0);
            bulletObj.transform.localPosition += vector3 * speed * Time.deltaTime * 1.2f;

            return false;
        }
        // After 0.25 s with no target found, this returns true, and onUpdate then looks for a
        // target through AISelectPlane.
        return true;
    }
}
