/*
 * Init readies a pooled bullet: it stores firer and type and clears bRecovery.
 */
using UnityEngine;


[SLua.CustomLuaClass]
public partial class SkillTerranMainPlaneBullet : Bullet
{

    public void Init(Plane firer, PlaneType bulletType)
    {
        this.firer = firer;
        this.bulletType = bulletType;
        this.bRecovery = false;

    }
}
