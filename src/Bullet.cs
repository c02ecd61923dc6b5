/*
 * Base for pooled bullets: subclasses override onUpdate to move themselves and CanRecovery to tell
 * the pool when it may take them back.
 */
using UnityEngine;


[SLua.CustomLuaClass]
public class Bullet
{
    public string bulletName { get; protected set; }
    public GameObject bulletObj { get; protected set; }

    protected float speed;
    protected PlaneType bulletType;
    protected Plane firer;
    protected Plane target;

    protected float startScale = 1f;
    protected float angelSpeed;
    protected Vector3 dir;
    protected float passTime;
    protected float angelTime;
    protected bool isLock;
    protected bool bPickExitDir;
    protected float scaleSpeed;
    protected bool bRecovery;

    public virtual void onUpdate(float dt)
    {

    }

    public virtual bool CanRecovery()
    {
        return false;
    }

    /// <summary>
    /// Treats localPosition as measured from the screen centre, with a 50-unit margin. On a
    /// 1080-wide screen, x above 590 or below -590 counts as outside.
    /// </summary>
    public bool IsOutScreen()
    {
        Vector2 screenSize = UtilTools.GetScreenSize();
        Vector2 position = bulletObj.transform.localPosition;
        if (position.x > screenSize.x / 2 + 50 || position.x < -screenSize.x / 2 - 50 || position.y < -screenSize.y / 2 - 50 || position.y > screenSize.y / 2 + 50)
            return true;
        return false;

    }


}
