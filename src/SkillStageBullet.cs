using UnityEngine;


[SLua.CustomLuaClass]
public partial class SkillStageBullet : Bullet
{
    /// <summary>
    /// Hides Bullet.dir. Only Init sets it, to turn the bullet; onUpdate flies to targetPos.
    /// </summary>
    public Vector3 dir;
    private BigNumber hurt;
    private bool bHurt;
    private bool bCrit;
    public void Init(Plane firer, PlaneType bulletType,Vector3 dir, float speed)
    {
        this.speed = speed;
        this.firer = firer;
        this.bulletType = bulletType;
        this.hurt = firer.GetHurt(null, this.bulletType, out this.bHurt, out this.bCrit);
        this.bRecovery = false;
        this.dir = dir;

        this.bulletObj.transform.localEulerAngles = new Vector3(0f, 0f, BattleTool.GetAngleByVector3(Vector3.up, dir));

        this.passTime = 0f;
    }
}
