/*
 * Controls the player's main plane: its stats, how often it fires, and how much damage each shot
 * does. UpdatePlaneBaseData loads the stats and zeroes the cooldown. onUpdate then counts that
 * cooldown down, but only while the plane is Fighting. FireBullet launches a pooled bullet at a
 * random monster once the cooldown reaches zero, and then starts the cooldown again. GetHurt works
 * out the damage of a hit, including critical hits. It keeps the result in a static cache shared
 * by all MainPlane instances, so it only recalculates when the multiplier or the base attack
 * changes.
 */
using System;
using UnityEngine;
using Utils;

[SLua.CustomLuaClass]
public class MainPlane : Plane
{
    private int level = 0;		                //等级
    private Transform allFirePos = null;        //发射总部位	从下到上排列		
    private BigNumber baseAttack = null;        //基础攻击力
    private float baseCritPro = 0;
    private float baseCrit = 0;
    private float baseBulletSpeed = 0;
    private float baseAttackSpeed = 0;
    /// <summary>
    /// Shared constants. GetHurt returns bignumber_0 itself on a blocked hit, so callers get the
    /// same instance every time.
    /// </summary>
    private static BigNumber bignumber_0 = BigNumber.New("0");
    private static BigNumber bignumber_10000 = BigNumber.New("10000");
    /// <summary> 发射一次之后的冷却时间 </summary>
    private float fireCostTime = 10.0f;
    private bool bPauseFire = false;
    /// <summary>
    /// Sub-plane bonus to attack speed. ResetFireSpeed divides the base cooldown by one plus this
    /// value.
    /// </summary>
    public float additionAttackSpeedPro = 0.0f;     // 子飞机增幅
    /// <summary>
    /// Damage cache shared by every MainPlane, because it is static.
    /// </summary>
    private static MainPlaneHurtData hurtData;

    public MainPlane()
    {
        // Each new MainPlane replaces the shared cache with a fresh one set to zero.
        hurtData = new MainPlaneHurtData();
        hurtData.bigResult = BigNumber.New("0");
        hurtData.bigBase = BigNumber.New("0");
    }


    public void UpdatePlaneBaseData(int planeId, GameObject planeObj, int level, BulletType bulletType, string bulletName, 
        BigNumber baseAttack, float baseCritPro, float baseCrit, float baseBulletSpeed, float baseAttackSpeed, Transform ftFirePos)
    {
        this.planeId = planeId;
        _obj = planeObj;
        this.level = level;
        this.bulletFlyType = bulletType;
        this.bulletName = bulletName;
        this.baseAttack = baseAttack;
        this.baseCritPro = baseCritPro;
        this.baseCrit = baseCrit;
        this.baseBulletSpeed = baseBulletSpeed;
        this.baseAttackSpeed = baseAttackSpeed;
        firePos = ftFirePos;

        this.bPatrolComplete = true;
        // A zero cooldown lets the first FireBullet call after loading fire straight away.
        this.fireCostTime = 0.0f;
    }

    public int GetPlaneId()
    {
        return planeId;
    }

    public Vector3 GetFirePos() {
        return firePos.position;
    }

    public BigNumber GetBaseAttack() {
        return baseAttack;
    }

    public void SetPauseFire(bool bSwitch)
    {
        bPauseFire = bSwitch;
    }

    public bool GetPauseFire()
    {
        return bPauseFire;
    }

    //发射子弹 - 主飞机				
    public void FireBullet()
    {
        // The checks run in order: pause, then cooldown, then a target. If any of them fails,
        // nothing is spent and the cooldown is not restarted.
        if (bPauseFire == true)
            return;
        if (fireCostTime > 0.0f)		//冷却中
            return;
        PlaneType bulletType = PlaneType.Terran;
        Plane target = Singleton<BattleManager>.getInstance().monsterPlaneSys.RandomAPlane();
        if (target == null)
            return;

        UtilTools.PlaySoundEffect("Sounds/battle/mainplaneTerran");
        // Moves the temporary transform to the muzzle's world position, then hands its
        // localPosition to PlayBoom, so the effect is placed in that transform's parent space.
        Singleton<BattleManager>.getInstance().planeSys.planeEffectTemp.position = firePos.position;
        Singleton<BattleManager>.getInstance().boomEffectSys.PlayBoom(
            Singleton<BattleManager>.getInstance().planeSys.planeEffectTemp.localPosition, "zhuijikaihuo", 1);

        float realSpeed = baseBulletSpeed;

        MainPlaneBullet bullet = Singleton<BattleManager>.getInstance().bulletSys.GetAnMainPlaneBullet(bulletName);

        if (bullet != null) {
            bullet.bulletObj.SetActive (true);
            // Assigning to a Vector2 drops z. The next step also forces the bullet's local z to
            // zero.
            Vector2 startPos = firePos.position;
            bullet.bulletObj.transform.position = startPos;

            bullet.bulletObj.transform.localPosition = new Vector3 (bullet.bulletObj.transform.localPosition.x,
                bullet.bulletObj.transform.localPosition.y, 0);

			bullet.Init(this,
                realSpeed, target, bulletType, 1);

            Singleton<BattleManager>.getInstance().bulletSys.AddBullet(bullet);
        }
        // The cooldown restarts whenever a target was found, even if the pool returned no bullet.
        this.ResetFireSpeed();
    }

    public override BigNumber GetHurt(Plane enemy, PlaneType bulletType, out bool isHurt, out bool isCrit)
    {
        MainPlaneHurtData pHurtData = hurtData;
        bool bHurtChange = false;
        isCrit = false;

        // If the enemy has any Guard buff, the hit is blocked: the zero constant is returned and
        // isHurt is false.
        if (enemy.GetBuffValue (BuffType.Guard) > 0) {
            isHurt = false;
        } else {
            isHurt = true;
        }

        if (isHurt == true) {
            float rate = baseCritPro;
            // NextDouble gives a value in [0, 1). A crit happens when that value is at or below
            // baseCritPro, so 0.2 gives about a 20% chance.
            float nowRate = (float)(new System.Random (Guid.NewGuid ().GetHashCode ())).NextDouble ();
            float multi = 1;
            if (nowRate <= rate)			//暴击
            {
                multi = baseCrit;
                isCrit = true;
            }

            // The multiplier is stored as an integer in ten-thousandths, with rounding. For
            // example, a baseCrit of 1.5 gives 15000, and a normal hit gives 10000.
            int multiBig = Mathf.FloorToInt (multi * 10000f + 0.5f);
            // The cached result is reused only when both the multiplier and the base attack match
            // what produced it.
            if (pHurtData.A != multiBig || pHurtData.bigBase.Compare (baseAttack) != 0) {
                bHurtChange = true;
            }

            if (bHurtChange == true) {
                pHurtData.A = multiBig;
                pHurtData.bigBase = BigNumber.Copy (baseAttack);
                // Copies the base, applies Mut with the integer multiplier, then Des by 10000.
                // With a base of 200 and a multiplier of 15000, this gives 300.
                pHurtData.bigResult = BigNumber.Copy (pHurtData.bigBase);
                pHurtData.bigResult.Mut (pHurtData.A.ToString ());
                pHurtData.bigResult.Des (bignumber_10000, false);
            }
            // Returns the cache's own BigNumber. A later call with a different multiplier
            // overwrites that same object.
            return pHurtData.bigResult;
        }
        return bignumber_0;
    }

    public override BigNumber GetHurt()
    {
        // Returns the stored baseAttack reference itself, not a copy.
        return baseAttack;
    }

    private void ResetFireSpeed() {
        // For example, a baseAttackSpeed of 1.0 with an additionAttackSpeedPro of 0.25 gives a
        // cooldown of 0.8.
        fireCostTime = baseAttackSpeed / (1 + additionAttackSpeedPro);
    }

    public float GetBulletSpeed()
    {
        return baseBulletSpeed;
    }

    public void SetPlaneState(PlaneState state)
    {
        if (planeState == state)
            return;
        planeState = state;
    }


    public override void onUpdate(float dt)
    {
        // The cooldown only counts down while the plane is Fighting. In any other state, it stays
        // where it is and FireBullet stays blocked.
        if (planeState != PlaneState.Fighting)
            return;
        fireCostTime -= dt;
    }
}
