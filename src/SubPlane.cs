/*
 * Runs an escort aircraft that, while Fighting, counts down a fire timer and launches a pooled
 * bullet at a random monster plane when it expires. It also patrols between points around an
 * origin. Create sets the base stats and arms the first timer, and onUpdate drives firing and
 * movement. GetHurt rolls the target's Guard and a crit chance, then scales base attack by a
 * fixed-point modifier cached in dataSubPlaneHurt1.
 */
using System;
using UnityEngine;

[SLua.CustomLuaClass]
public class SubPlane : Plane
{
    //增加子飞机伤害数据
    public SubPlaneHurtData dataSubPlaneHurt1;

    /// <summary>
    /// Sets bPatrolComplete so the first Fighting update picks a patrol target. ResetFireSpeed is
    /// called after the stats are assigned so the first delay uses them.
    /// </summary>
    public static SubPlane Create(int id, PlaneType type, PlaneType restrain, BulletType bulletType, string bulletName, BigNumber attack, float bulletSpeed, float attackSpeed, float penetrate
        , float critPro, float crit, GameObject planeObj, Transform firePos, Vector2 originPos, float patrolRadius, float patrolSpeed)
    {
        SubPlane result = new SubPlane();
        result.planeId = id;
        result.planeType = type;
        result._obj = planeObj;
        result.bulletName = bulletName;
        result.bulletFlyType = bulletType;
        result.baseAttack = BigNumber.Copy(attack);
        result.baseBulletSpeed = bulletSpeed;
        result.baseAttackSpeed = attackSpeed;
        result.baseCritPro = critPro;
        result.baseCrit = crit;
        result.firePos = firePos;
        result.bPatrolComplete = true;
        result.originPos = originPos;
        result.patrolRadius = patrolRadius;
        result.patrolSpeed = patrolSpeed;

        result.ResetFireSpeed();
        return result;
    }

    /**
     * 设置移动初始位置
     */
    public void UpdateOriginPosPos(Vector3 pos)
    {
        originPos =pos;
        // Forcing a new patrol target makes the next update aim around the new origin instead of
        // finishing the old path.
        bPatrolComplete = true;
    }

    public SubPlane()
    {
        // Starts the cache at modifier 0 and attack 0, so the first real hit recomputes the
        // result.
        dataSubPlaneHurt1 = new SubPlaneHurtData();
        dataSubPlaneHurt1.bigResult = BigNumber.New("0");
        dataSubPlaneHurt1.bigBase = BigNumber.New("0");
        dataSubPlaneHurt1.A = 0;
    }

    public Vector3 GetFirePos()
    {
        return firePos.transform.position;
    }

    private BigNumber baseAttack;
    public BigNumber BaseAttack
    {
        get { return baseAttack; }
        set { baseAttack = value; }
    }
    private float fireCostTime;
    private float baseBulletSpeed;
    private float baseAttackSpeed;
    private float baseCritPro;
    private float baseCrit;

    public float additionAttackSpeedPro { get; set; }
    private void ResetFireSpeed()
    {
        // Interval between shots: baseAttackSpeed 2 with additionAttackSpeedPro 0.25 gives 2 /
        // 1.25 = 1.6 in the units of dt. A bonus set later takes effect only at the next reset.
        fireCostTime = baseAttackSpeed / (1 + additionAttackSpeedPro);
    }

    public void FireBullet()
    {
        var enemy = Utils.Singleton<BattleManager>.getInstance().monsterPlaneSys.RandomAPlane();
        // Returning before ResetFireSpeed leaves the timer at or below zero, so onUpdate retries
        // firing every frame until a target and a pooled bullet exist.
        if (enemy == null)
        {
            return;
        }

        var bullet = Utils.Singleton<BattleManager>.getInstance().bulletSys.GetAnBulletObject(bulletName);
        if (bullet == null)
        {
            return;
        }
        //装备攻击音效
        UtilTools.PlaySoundEffect("Sounds/battle/subplaneattack");
        bullet.bulletObj.transform.position = firePos.position;
        //清掉拖尾
        var trail = bullet.bulletObj.GetComponentInChildren<TrailRenderer>();
        if (trail != null)
        {
            trail.Clear();
        }
        //开火特效
        Utils.Singleton<BattleManager>.getInstance().boomEffectSys.PlayBoom(bullet.bulletObj.transform.localPosition, "liaojikaihuo");
        float speed = this.baseBulletSpeed;
        // The pooled object for bulletName must be the subclass matching bulletFlyType, since each
        // as result is used directly. Any other bullet type is fetched but never launched.
        switch (this.bulletFlyType)
        {
            case BulletType.Line:
                {
                    LineBullet bu = bullet as LineBullet;
                    bu.Init(this, this.planeType, speed, enemy);
                    Utils.Singleton<BattleManager>.getInstance().bulletSys.AddBullet(bu);
                    bu.bulletObj.SetActive(true);
                }
                break;
            case BulletType.Follow:
                {
                    FollowBullet bu = bullet as FollowBullet;
                    bu.Init(this, this.planeType, speed, enemy);
                    Utils.Singleton<BattleManager>.getInstance().bulletSys.AddBullet(bu);
                    bu.bulletObj.SetActive(true);
                }
                break;
        }

        // Resets to the full interval rather than adding to the leftover, so an overshoot such as
        // -0.03 is dropped.
        ResetFireSpeed();
    }
    public override BigNumber GetHurt(Plane enemy, PlaneType bulletType, out bool isHurt, out bool isCrit)
    {
        SubPlaneHurtData dataConfig = dataSubPlaneHurt1;
        bool bChanged = false;
        isCrit = false;
        // Guard acts as a block probability: a fresh random number in [0, 1) at or below it blocks
        // the hit, so 0.3 blocks about 30% of hits.
        float guard = enemy.GetBuffValue(BuffType.Guard);
        if (guard > 0)
        {
            float num = (float)new System.Random(Guid.NewGuid().GetHashCode()).NextDouble();
            if (num <= guard)
            {
                isHurt = false;
            }
            else
            {
                isHurt = true;
            }
        }
        else
        {
            isHurt = true;
        }
        if (isHurt)
        {
            //1是无暴击
            float num = (float)new System.Random(Guid.NewGuid().GetHashCode()).NextDouble();
            float realCrit = 1f;
            if (num <= this.baseCritPro)
            {
                realCrit = this.baseCrit;
                isCrit = true;
            }
            // Converts the multiplier to fixed point with rounding: no crit gives 10000, and a
            // baseCrit of 1.5 gives 15000.
            long modifyInt = Mathf.FloorToInt(realCrit * 10000f + 0.5f);
            if (dataConfig.A != modifyInt )
            {
                bChanged = true;
            }
            if (dataConfig.bigBase.Compare(this.baseAttack) != 0)
            {
                bChanged = true;
            }

            // Rebuilds bigBase times A divided by 10000, so attack 200 with A 15000 gives 300.
            // Otherwise the previous result is returned as it is.
            if (bChanged)
            {
                dataConfig.A = modifyInt;
                dataConfig.bigBase = BigNumber.Copy(this.baseAttack);
                //遇到难以排查的bug,自己也不知道哪里改了基础攻击导致攻击自动增长
                dataConfig.bigResult = BigNumber.Copy(dataConfig.bigBase);
                dataConfig.bigResult.Mut(dataConfig.A.ToString());
                dataConfig.bigResult.Des(bignumber_10000, false);
            }
            return dataConfig.bigResult;
        }
        return bignumber_0;
    }
    //实际造成的伤害
    public override BigNumber GetHurt()
    {
        return this.baseAttack;
    }

    private static BigNumber bignumber_0 = BigNumber.New("0");
    private static BigNumber bignumber_10000 = BigNumber.New("10000");

    /// <summary>
    /// Ticks only in Fighting. A frame that picks a new patrol target returns before moving. Firing
    /// is checked before that return, so it is not delayed.
    /// </summary>
    public override void onUpdate(float dt)
    {
        if (this.planeState != PlaneState.Fighting)
        {
            return;
        }
        this.fireCostTime -= dt;
        //开火
        if (this.fireCostTime <= 0)
        {
            FireBullet();
        }
        //移动
        if (bPatrolComplete)
        {
            Vector2 targetPoint = PatrolPoint();
            this.curPatrolPoint = originPos + targetPoint;
            bPatrolComplete = false;
            return;
        }

        _obj.transform.localPosition = Vector3.MoveTowards(_obj.transform.localPosition, this.curPatrolPoint, patrolSpeed * dt);

        // Arriving within 1 unit counts as reached, which makes the next update choose a fresh
        // point around originPos.
        if (Vector2.Distance(_obj.transform.localPosition, this.curPatrolPoint) < 1f)
        {
            bPatrolComplete = true;
        }
    }
}
