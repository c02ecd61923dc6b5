/*
 * Damages the live planes that monsterPlaneSys finds in a rectangle: first at delayTime, then at a
 * fixed interval, until durationTime has passed and hurtTimes hits have landed. One Init overload
 * uses a single damage value for every hit, the other a per-hit array indexed by hit count;
 * bDifferentHurt records which one was used. onUpdate drives the timing and calls Attack, and
 * CanRecovery reports when the bullet is done.
 */
using UnityEngine;

public partial class RangeBullet : Bullet
{

    private BigNumber hurt;
    private BigNumber[] differentHurt;
    private bool bDifferentHurt = false;
    private Vector2 range;
    private Rect bulletRect;
    private float durationTime;      //伤害持续时间
    private float delayTime;    //首次攻击时间
    private int hurtTimes;    //伤害次数
    private float everyHurtTime;    //每次攻击间隔时间

    private float curTime;
    private float curDurationTime;

    private bool bFirstFire;    //是否进行首次攻击

    private bool allEnemy;

    private int currHurtTimes = 0;   //当前攻击次数

    public static RangeBullet Create(string name, GameObject bulletObj)
    {
        return new RangeBullet()
        {
            bulletName = name,
            bulletObj = bulletObj,
            curTime = 0,
            curDurationTime = 0f,
            bFirstFire = false,
            bRecovery = false
        };
    }

    public void Init(BigNumber hurt,
        bool allEnemy,Vector2 range, Vector2 originPos, float delayTime, float durationTime, int hurtTimes)
    {
        this.hurt = hurt;
        this.range = range;
        this.delayTime = delayTime;
        this.durationTime = durationTime;
        this.hurtTimes = hurtTimes;
        // The first hit lands at delayTime and the other hurtTimes − 1 hits share the remaining
        // time. For example, delay 0.5, duration 2.5 and five hits give a 0.5 s interval, with
        // hits near 0.5, 1.0, 1.5, 2.0 and 2.5.
        everyHurtTime = (durationTime - delayTime) / (hurtTimes - 1);
        curTime = 0;
        curDurationTime = 0;
        currHurtTimes = 0;

        // A Rect's x and y are its minimum corner, so the area is centred on originPos.x and
        // reaches up from originPos.y. For example, origin (100, 50) with range (200, 300) spans x
        // 0–200 and y 50–350.
        bulletRect = new Rect(originPos.x - range.x / 2, originPos.y, range.x, range.y);

        bFirstFire = false;
        this.allEnemy = allEnemy;
        bRecovery = false;

        bDifferentHurt = false;
    }
    public void Init(BigNumber[] differentHurt,
        bool allEnemy, Vector2 range, Vector2 originPos, float delayTime, float durationTime, int hurtTimes)
    {
        this.differentHurt = differentHurt;
        this.range = range;
        this.delayTime = delayTime;
        this.durationTime = durationTime;
        this.hurtTimes = hurtTimes;
        everyHurtTime = (durationTime - delayTime) / (hurtTimes - 1);
        curTime = 0;
        curDurationTime = 0;
        currHurtTimes = 0;

        bulletRect = new Rect(originPos.x - range.x / 2, originPos.y, range.x, range.y);

        bFirstFire = false;
        this.allEnemy = allEnemy;
        bRecovery = false;

        bDifferentHurt = true;
    }

    public override bool CanRecovery()
    {

        return bRecovery;

    }

    public override void onUpdate(float dt)
    {
        if (bRecovery == true)
            return;

        curTime += dt;

        if (curTime >= delayTime)
        {
            if (!bFirstFire)
            {
                currHurtTimes++;
                Debug.Log("bFirstFire "+ currHurtTimes + " / "+ hurtTimes);
                Attack();
                bFirstFire = true;
            }
            // The frame of the first hit already counts toward the next interval, and resetting to
            // zero drops any excess over everyHurtTime.
            curDurationTime += dt;
            if (curDurationTime >= everyHurtTime)
            {
                currHurtTimes++;
                Debug.Log("everyHurtTime " + currHurtTimes + " / " + hurtTimes);
                Attack();

                curDurationTime = 0f;
            }

            // Both conditions must hold: hits keep coming at the interval until the later of the
            // two is met, so the count can exceed hurtTimes.
            if (curTime >= durationTime && currHurtTimes >= hurtTimes)
            {
                currHurtTimes = 0;
                bRecovery = true;
            }
        }

    }

    private void Attack()
    {
        var list = Utils.Singleton<BattleManager>.getInstance().monsterPlaneSys.GetPlaneInRect(bulletRect, allEnemy);
        for (var index = 0; index < list.Count; index++)
        {
            Plane plane = list[index];

            if (plane != null && !plane.Dead())
            {
                if (!bDifferentHurt)
                    plane.BeAttack(hurt, 0, true);
                else
                {
                    // currHurtTimes is incremented before Attack, so hit n uses
                    // differentHurt[n−1]. Hits beyond the array's length deal no damage.
                    if(differentHurt.Length >= currHurtTimes)
                        plane.BeAttack(differentHurt[currHurtTimes-1], 0, true);
                }

            }
        }
    }

}
