using UnityEngine;


[SLua.CustomLuaClass]
public class SkillTerranMainPlaneBullet : Bullet
{

    public static SkillTerranMainPlaneBullet Create(string name, GameObject bulletObj)
    {
        return new SkillTerranMainPlaneBullet()
        {
            bulletName = name,
            bulletObj = bulletObj,
            bRecovery = false
        };
    }

    public void Init(Plane firer, PlaneType bulletType)
    {
        this.firer = firer;
        this.bulletType = bulletType;
        this.bRecovery = false;

    }

    public override bool CanRecovery()
    {
        return this.bRecovery;
    }
}
