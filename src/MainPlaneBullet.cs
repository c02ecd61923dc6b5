using UnityEngine;


[SLua.CustomLuaClass]
public class MainPlaneBullet : Bullet
{
    private BigNumber hurt;
    private bool bHurt;
    private bool bCrit;

    public static MainPlaneBullet Create(string name, GameObject bulletObj)
    {
        return new MainPlaneBullet()
        {
            bulletName = name,
            bulletObj = bulletObj,
            bRecovery = false
        };
    }

    public void Init(Plane firer, PlaneType bulletType, Plane target)
    {
        this.firer = firer;
        this.bulletType = bulletType;
        this.target = target;
        this.hurt =  firer.GetHurt(target, this.bulletType,out this.bHurt, out this.bCrit);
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

        //主角打出去的子弹比较简单，只管伤害妖怪就得了
        if (target != null && !target.Dead() && target.planeState != PlaneState.GoAway)
        {
            Vector3 targetPosition = new Vector3(target.PlaneObj.transform.localPosition.x, target.PlaneObj.transform.localPosition.y, bulletObj.transform.localPosition.y);
            // Vector2.Distance drops z, so only x and y decide contact.
            Vector2 bulletPosition = new Vector2(bulletObj.transform.localPosition.x, bulletObj.transform.localPosition.y);
            
            if (Vector2.Distance(bulletPosition,targetPosition) > target.planeSize.x / 2 + 20f)
            {
                // LookRotation with forward as its first argument turns only around z, pointing
                // the sprite's up axis toward the target.
                bulletObj.transform.rotation = Quaternion.LookRotation(Vector3.forward, targetPosition - bulletObj.transform.position);
                bulletObj.transform.localPosition = Vector3.MoveTowards(bulletObj.transform.localPosition, targetPosition, speed * dt);
            }
            else
            {
                //目标碰撞，计算碰撞效果
                target.BeAttack(this.hurt,firer.PlaneId, this.bCrit);
                this.bRecovery = true;
            }
        }
        else
        {
            target = BattleManager.getInstance().monsterPlaneSys.RandomAPlane();
            if (target != null)
            {
                // Damage is rerolled against the new target only while the firer is alive and
                // present.
                if (firer != null && !firer.Dead() && firer.planeState != PlaneState.GoAway)
                {
                    this.hurt = firer.GetHurt(target, this.bulletType, out this.bHurt, out this.bCrit);
                }
            }
            else
            {
                this.bRecovery = true;
            }
        }
    }
}
