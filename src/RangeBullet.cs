/*
 * Init readies a pooled bullet: it takes damage from firer.GetHurt, sets speed to 180, zeroes the
 * world rotation and shrinks x and y scale to 0.1. The speed field declared here hides
 * Bullet.speed.
 */
using UnityEngine;


[SLua.CustomLuaClass]
public partial class RangeBullet : Bullet
{
    private float rotSpeed = 720f;
    private float speed;
    private bool bHurt;
    private bool bCrit;
    private float pi = 3f;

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
}
