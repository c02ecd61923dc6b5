/*
 * Fires a homing skill bullet that first flies straight up for FlyTime seconds. It then turns
 * toward a random monster plane at up to angelSpeed degrees per second and damages it on contact.
 * If the target dies or leaves, another random plane is chosen. When none remains, or when the
 * bullet is below its target and more than 90° off course, isLock turns false. From then on it
 * flies to a random point at the top of the screen until it leaves the screen.
 */
using System;
using UnityEngine;

public partial class SkillTerranMainPlaneBullet : Bullet
{
    private int Index;
    private BigNumber hurt;

    private float tmpValueF;
    private float curValue;
    private float AngleLerp;
    private float FlyTime;
    private float SlerpValue;
    private float CurPosition;

    private float _changeTime;
    private float angle;

    private Vector3 offset;

    private bool IsComplete = false; //是否飞行到位

    private int stepType;

    /// <summary>
    /// Seeded from a new GUID's hash so each bullet gets its own sequence for picking its exit
    /// point.
    /// </summary>
    private System.Random random = new System.Random(Guid.NewGuid().GetHashCode());       //定义随机数
    public static SkillTerranMainPlaneBullet Create(string name, GameObject bulletObj)
    {
        return new SkillTerranMainPlaneBullet() { bulletName = name, bulletObj = bulletObj, bRecovery = false, passTime = 0f, angelTime = 0f, isLock = true, bPickExitDir = true };
    }

    public void Init(BigNumber hurt, float speed, int nIndex)
    {
        this.speed = speed;
        this.target = Utils.Singleton<BattleManager>.getInstance().monsterPlaneSys.RandomAPlane();

        this.hurt = BigNumber.Copy(hurt);
        bRecovery = false;
        passTime = 0f;
        angelTime = 0f;
        isLock = true;
        bPickExitDir = true;
        InitData(this, nIndex);
    }
    private static void InitData(SkillTerranMainPlaneBullet bullet, int nIndex)
    {
        bullet.curValue = 0;
        bullet.dir = Vector3.up;
        // The straight-phase time scales inversely with speed, so its distance is FlyTime × speed
        // = 80 units; at speed 800 it lasts 0.1 s.
        bullet.FlyTime = 0.1f * (800 / bullet.speed);
        // angelSpeed is set only here, so retargeting in onUpdate keeps this rate.
        bullet.angelSpeed = GetAngelLimit(bullet);

        bullet.bulletObj.transform.localEulerAngles = new Vector3(0, 0, bullet.curValue);
    }

    public override bool CanRecovery()
    {
        return bRecovery;
    }
    private static float GetAngelLimit(SkillTerranMainPlaneBullet bullet)
    {
        // The base turn rate grows with speed: 100°/s at speed 800 and 50°/s at 400.
        float angelSpeed = 100 * (bullet.speed / 800f);

        if (bullet.target == null || bullet.target.Dead() || bullet.target.planeState == PlaneState.GoAway)
        {
            bullet.target = Utils.Singleton<BattleManager>.getInstance().monsterPlaneSys.RandomAPlane();
        }

        if (bullet.target == null)
            return angelSpeed;

        float FlyTime = (Vector2.Distance(bullet.target.PlaneObj.transform.localPosition, bullet.bulletObj.transform.localPosition) - bullet.FlyTime * bullet.speed) / bullet.speed;
        // A target within twice the straight flight leaves no time to turn: the turn takes a frame.
        FlyTime = Mathf.Max(FlyTime, bullet.FlyTime + Time.deltaTime);
        float angle = Vector3.Angle(bullet.dir, (bullet.target.PlaneObj.transform.localPosition - bullet.bulletObj.transform.localPosition).normalized);
        // For example, at speed 800 with the target 400 units away and 60° off: the remaining time
        // is (400 − 80)/800 = 0.4 s and the turn budget is 0.4 − 0.1 = 0.3 s. The base rate covers
        // only 30° in that time, so the rate becomes 60/0.3 = 200°/s.
        if ((FlyTime - bullet.FlyTime) * angelSpeed < angle)
        {

            angelSpeed = angle / (FlyTime - bullet.FlyTime);
        }
        return angelSpeed;
    }

    /// <summary>
    /// Steps curValue toward targetValue by stepValue and clamps at the target. stepType is 0
    /// within 0.01, −1 or 1 for a step down or up, and 2 when the clamp applied; for example,
    /// stepping 5 toward 4.5 by 1 gives 4.5 with type 2.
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

    public Vector2 AngleToDir(float mAngle)
    {
        // Converts degrees to radians. x is the sine and y the cosine, so 0° points up and 90°
        // points right, each rounded to two decimals; for example, 30° gives (0.5, 0.87).
        float angle = 0.01745329F * mAngle;
        float dir_x = Convert.ToSingle(Mathf.Sin(angle).ToString("f2"));
        float dir_y = Convert.ToSingle(Mathf.Cos(angle).ToString("f2"));
        return new Vector2(dir_x, dir_y);
    }

    public float GetAngleByDir(Vector3 self, Vector3 vector3)
    {
        float angel = 0f;
        // Vector3.Angle is unsigned. A direction to the right of self gets a negative angle, which
        // as a z rotation turns the sprite clockwise toward it.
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
            // The exit point is picked once: x lies within 60 units on the bullet's side of the
            // centre, and y sits at half the screen height.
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




        IsComplete = TerranFlyTrajectory();

        if (IsComplete)
        {
            if (target != null && !target.Dead() && target.planeState != PlaneState.GoAway)
            {

                // Assigning the world position to planeTemp and reading its localPosition gives
                // the target in planeTemp's local space. Keeping the bullet's own z leaves offset
                // with no z component.
                Utils.Singleton<BattleManager>.getInstance().planeSys.planeTemp.position = target.PlaneObj.transform.position;
                Vector3 planepos = new Vector3(Utils.Singleton<BattleManager>.getInstance().planeSys.planeTemp.localPosition.x, Utils.Singleton<BattleManager>.getInstance().planeSys.planeTemp.localPosition.y, bulletObj.transform.localPosition.z);

                offset = (planepos - bulletObj.transform.localPosition).normalized;

                angle = Vector3.Angle(dir, offset);
                // _changeTime is how long the full turn would take at angelSpeed. Under a
                // millisecond, the bullet counts as aligned and flies straight on.
                _changeTime = angle / (angelSpeed);

                if (_changeTime < 0.001f)
                {
                    bulletObj.transform.localPosition += dir * speed * Time.deltaTime;
                }
                else
                {
                    // This frame's move still happens, and isLock false switches onUpdate to the
                    // exit flight from the next frame.
                    if (bulletObj.transform.localPosition.y < planepos.y)
                    {
                        if (angle > 90f)
                        {
                            isLock = false;
                        }
                    }

                    // At 180°, or when this frame's step would reach the target's edge, dir snaps
                    // straight at it using world positions.
                    if (angle >= 180f || (Vector2.Distance(bulletObj.transform.localPosition, planepos) - target.GetRealRadius() < speed * Time.deltaTime))
                    {
                        offset = (target.PlaneObj.transform.position - bulletObj.transform.position).normalized;
                        bulletObj.transform.localEulerAngles = new Vector3(0, 0, BattleTool.GetAngleByVector3(Vector3.up, offset.normalized));
                        dir = offset.normalized;
                    }
                    else
                    {
                        // The Slerp fraction turns dir by angelSpeed × deltaTime degrees: 60° off
                        // at 200°/s over 0.02 s turns about 4°. Slerp clamps the fraction at 1.
                        dir = Vector3.Slerp(dir, offset, angelSpeed * Time.deltaTime / angle).normalized;
                        bulletObj.transform.localEulerAngles = new Vector3(0, 0, GetAngleByDir(Vector3.up, dir));
                    }
                    bulletObj.transform.localPosition += dir * speed * Time.deltaTime;
                }

                if (Vector2.Distance(bulletObj.transform.localPosition, planepos) < target.GetRealRadius())
                {
                    target.BeAttack(hurt, 0, true);
                    bRecovery = true;
                    return;
                }

            }
            else
            {
                // With no live target, another is drawn each frame; if none are left, the bullet
                // switches to the exit flight.
                target = Utils.Singleton<BattleManager>.getInstance().monsterPlaneSys.RandomAPlane();
                if (target == null)
                {
                    isLock = false;
                }
            }
        }

    }

    //伐木机飞行路径
    bool TerranFlyTrajectory()
    {

        passTime += Time.deltaTime;

        // Returns false during the straight phase, after moving along dir, and true from then on.
        if (passTime < FlyTime)
        {
            bulletObj.transform.localPosition += dir * speed * Time.deltaTime;
            return false;
        }
        return true;

    }
}
