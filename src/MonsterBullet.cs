using UnityEngine;


[SLua.CustomLuaClass]
public class MonsterBullet : Bullet
{
    private bool bTrack = true;
    public BigNumber hurt;
    private bool bHurt;
    private bool bCrit;
    public static MonsterBullet Create(string name, GameObject bulletObj)
    {
        return new MonsterBullet()
        {
            bulletName = name,
            bulletObj = bulletObj,
            bRecovery = false
        };
    }

    public void Init(Plane firer, PlaneType bulletType, float speed, float hurtReduce)
    {
        this.speed = speed;
        this.firer = firer;
        this.target = BattleManager.getInstance().mainPlaneSys.GetMainPlane();
        this.hurt = firer.GetHurt(target, this.bulletType, out this.bHurt, out this.bCrit, hurtReduce);
        this.bRecovery = false;
        // Resets the mode, since a pooled bullet may last have been launched by InitBoss.
        bTrack = true;
    }

    public void InitBoss(Plane firer, PlaneType bulletType, Vector3 targetPosition, float hurtReduce, Sprite sp)
    {
        this.firer = firer;
        this.bulletType = bulletType;

        bTrack = false;
        target = BattleManager.getInstance().mainPlaneSys.GetMainPlane();
        this.hurt = firer.GetHurt(target, this.bulletType, out this.bHurt, out this.bCrit, hurtReduce);
        this.bRecovery = false;

        
        //初始化追踪方向
        dir = targetPosition - bulletObj.transform.localPosition;
        dir = dir.normalized;
        // A null sprite keeps the prefab image. Otherwise the object needs a child named img with
        // a SpriteRenderer.
        if(sp != null)
            bulletObj.transform.FindChild("img").GetComponent<SpriteRenderer>().sprite = sp;
    }

    public override bool CanRecovery()
    {
        return bRecovery;
    }

    public override void onUpdate(float dt)
    {
        if (bRecovery)
        {
            return;
        }

        //超出屏幕，不再追踪
        if (IsOutScreen())
        {
            bRecovery = true;
            return;
        }

        if (bTrack)
        {
            //目标：主角
            target = BattleManager.getInstance().mainPlaneSys.GetMainPlane();
            // Player missing or leaving: recycle at once.
            if (target != null && target.planeState != PlaneState.GoAway)
            {
                Vector3 targetPosition = new Vector3(target.PlaneObj.transform.localPosition.x, target.PlaneObj.transform.localPosition.y, bulletObj.transform.localPosition.y);
                Vector2 bulletPosition = new Vector2(bulletObj.transform.localPosition.x, bulletObj.transform.localPosition.y);

                if (Vector2.Distance(bulletPosition, targetPosition) > target.GetRealRadius())
                {
                    bulletObj.transform.LookAt(target.PlaneObj.transform.position);
                    bulletObj.transform.localPosition = Vector3.MoveTowards(bulletObj.transform.localPosition, target.PlaneObj.transform.localPosition, speed * Time.deltaTime);
                }
                else
                {
                    if (bHurt)
                    {
                        // Guard absorbs the hit: the shield effect plays at the firer's scale,
                        // with no damage and no vibration.
                        if (target.GetBuffValue(BuffType.Guard) > 0f)
                        {
                            BattleManager.getInstance().boomEffectSys.PlayBoom(bulletObj.transform.localPosition, "BOSS_baohuzhaoshouji", firer.scale);
                            bRecovery = true;
                        }
                        else
                        {
                            target.BeHurt(hurt);
                            bRecovery = true;
                            Global.vibrationMethod.VibrateSet(1000);
                        }
                    }
                    else
                    {
                        // A roll with no damage still ends the bullet on contact.
                        bRecovery = true;
                    }
                }
            }
            else
            {
                this.bRecovery = true;
            }
        }
        else
        {
            // Straight shots are recycled as soon as their firer dies.
            if (!firer.Dead())
            {
                target = BattleManager.getInstance().mainPlaneSys.GetMainPlane();
                if (target != null && target.planeState != PlaneState.GoAway)
                {
                    Vector3 targetPosition = new Vector3(target.PlaneObj.transform.localPosition.x, target.PlaneObj.transform.localPosition.y, bulletObj.transform.localPosition.y);
                    Vector2 bulletPosition = new Vector2(bulletObj.transform.localPosition.x, bulletObj.transform.localPosition.y);

                    if (Vector2.Distance(bulletPosition, targetPosition) > target.GetRealRadius())
                    {
                        bulletObj.transform.localPosition = bulletObj.transform.localPosition + dir.normalized*speed*Time.deltaTime;
                    }
                    else
                    {
                        if(!bHurt)
                        {
                            //这里不需要判定免疫，因为免疫导致的是不会产生 bHurt
                            target.BeHurt(this.hurt);
                            this.bRecovery = true;
                            Global.vibrationMethod.VibrateSet(1000);
                        }
                        else
                        {
                            this.bRecovery = true;
                        }
                    }
                }
                else
                {
                    bRecovery = true;
                }
            }
            else
            {
                bRecovery = true;
            }
        }
    }
}
