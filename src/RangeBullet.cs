using UnityEngine;


[SLua.CustomLuaClass]
public class RangeBullet : Bullet
{
    private float rotSpeed = 720f;
    /// <summary>
    /// Hides Bullet.speed. Init sets this field to 180 units per second.
    /// </summary>
    private float speed;
    private BigNumber hurt;
    private bool bHurt;
    private bool bCrit;
    private float pi = 3f;

    public static RangeBullet Create(string name, GameObject bulletObj)
    {
        return new RangeBullet()
        {
            bulletName = name,
            bulletObj = bulletObj,
            bRecovery = false,
        };
    }

    public void Init(Plane firer, PlaneType bulletType, Plane target)
    {
        this.firer = firer;
        this.bulletType = bulletType;
        this.target = target;
        this.hurt = firer.GetHurt(target, this.bulletType, out this.bHurt, out this.bCrit);
        this.bRecovery = false;
        this.speed = 180f;
        this.bulletObj.transform.eulerAngles = Vector3.zero;

        startScale = 0.1f;
        bulletObj.transform.localScale = new Vector3(startScale, startScale, 1f);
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

        // 720° per second, two full turns a second.
        bulletObj.transform.Rotate(bulletObj.transform.forward, Time.deltaTime * rotSpeed);
        if (startScale < 0.7f)
        {
            // Grows 5.4 scale units per second, so 0.1 reaches the 0.7 cap in about 0.11 s.
            startScale += pi * 1.8f * dt; //自己设置的大小变化公式而已
            startScale = startScale >= 0.7f ? 0.7f : startScale;
            bulletObj.transform.localScale = new Vector3(startScale, startScale, 1f);
        }

        if (target != null && !target.Dead() && target.planeState != PlaneState.GoAway)
        {
            Vector3 targetPosition = new Vector3(target.PlaneObj.transform.localPosition.x, target.PlaneObj.transform.localPosition.y, bulletObj.transform.localPosition.y);
            bulletObj.transform.localPosition = Vector3.MoveTowards(bulletObj.transform.localPosition, targetPosition, speed * dt);
            // Contact is tested after this frame's move, within half the target's width.
            if (Vector2.Distance(bulletObj.transform.localPosition, targetPosition) < target.planeSize.x / 2)
            {
                target.BeAttack(this.hurt, firer.PlaneId, this.bCrit);
                this.bRecovery = true;
            }
        }
        else
        {
            // Target lost: pick a random monster. With none, the bullet keeps spinning in place.
            target = BattleManager.getInstance().monsterPlaneSys.RandomAPlane();
            if (target != null)
            {
                if (firer != null && !firer.Dead() && firer.planeState != PlaneState.GoAway)
                {
                    this.hurt = firer.GetHurt(target, this.bulletType, out this.bHurt, out this.bCrit);
                }
            }
        }

    }
}
