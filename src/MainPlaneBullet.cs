/*
 * Init readies a pooled bullet for a new shot: it stores firer, type and target, takes damage from
 * firer.GetHurt, and clears bRecovery.
 */
using UnityEngine;


[SLua.CustomLuaClass]
public partial class MainPlaneBullet : Bullet
{
    public void Init(Plane firer, PlaneType bulletType, Plane target)
    {
        this.firer = firer;
        this.bulletType = bulletType;
        this.target = target;
        this.hurt =  firer.GetHurt(target, this.bulletType,out this.bHurt, out this.bCrit);
        this.bRecovery = false;
    }
}
