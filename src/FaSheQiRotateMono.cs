/*
 * Sweeps an emitter back and forth between two angles a set number of times and, every fireSpeed
 * frames, fires three bullets 120 degrees apart. Each shot casts a ray from the fire point against
 * a circle. On a hit it aims at the contact point and carries the damage; on a miss it aims at a
 * point 1200 units along the ray with zero damage. Init must run before DoRotate, since it fixes
 * the fire point, the circle and the damage; DoRotate starts the sweep, and Update advances it.
 * Target points are moved into planeTemp's parent space by setting planeTemp's world position and
 * reading back its local position.
 */
using UnityEngine;
using SLua;

[CustomLuaClass]
public class FaSheQiRotateMono : MonoBehaviour
{
    public float circleRadius = 1.0f;           //圆半径

    public string sBulletName;          //子弹特效名字
    public string sHitName;             //击中目标特效名字

    public Transform tfCircle;          //充当圆形的节点

    /// <summary>
    /// The centre is Circle's local position lowered by the radius, so the Circle transform marks
    /// the top of the circle.
    /// </summary>
    Vector2 circleCenter = Vector2.one;           //墩子充当的圆形中心
    /// <summary>
    /// The fire point, expressed in the local space of the circle's parent.
    /// </summary>
    Vector2 rayPos = Vector2.one;                //发射器位置
    Vector2 rayDirection = Vector2.one;          //射线方向
    Vector2 rayCollision = Vector2.one;          //相交点


    /// <summary>
    /// z holds the current sweep angle in degrees; x and y stay zero.
    /// </summary>
    Vector3 tmpDir = Vector3.zero;          //小飞镖只到y轴方向射线
    Vector3 tmpPos = Vector3.zero;

    float bulletMoveSpeed = 500;
    float bulletScaleSpeed = 500;
    int fireSpeed = 2;  //间隔帧

    int hurt = 0;      //伤害

    Transform tfFirePos;     //发射点

    /// <summary>
    /// Legs of the sweep still to run; the sweep stops when this reaches 0.
    /// </summary>
    int loopCount = 0;  //剩余几次旋转

    int doneCount = 0;      //已经进行的

    float startAngle = 0;
    float endAngle = 0;
    float targetAngle = 0;

    float speed = 0;

    float tmpAngle = 0;

    #region 射线求交测试
    /// <summary>
    /// Ray-circle test from rayPos along the unit vector d. It returns 0 when the ray starts
    /// outside the circle and points away from it, or when the discriminant is negative. Otherwise
    /// q is the nearest hit, clamped to rayPos when the ray starts inside. Example: centre (0,0),
    /// r=1, origin (0,-3), d=(0,1) gives v=-3, c=8, d2=1, distance 2, so q=(0,-1).
    /// </summary>
    public int RaySphere(Vector2 d, ref Vector2 q)
    {
        Vector2 pc = (rayPos - circleCenter);
        float v = Vector2.Dot(pc, d);

        float c = Vector2.Dot(pc, pc) - circleRadius * circleRadius;

        if (c > 0.0f && v > 0.0f)
        {
            return 0;
        }

        float d2 = v * v - c;
        if (d2 < 0.0f)
        {
            return 0;
        }

        //交点
        float distance = -v - Mathf.Sqrt(d2);
        if (distance < 0)
        {
            distance = 0;
        }

        q = rayPos + distance * d;
        return 1;
    }
    #endregion

    #region 射击相关
    int frameCount = 0;

    void FireBulletByAngle(float fAngle)
    {
        // Turns degrees into a unit vector, where 0 points along +x and 90 along +y.
        rayDirection.y = Mathf.Sin(Mathf.PI * fAngle / 180.0f);
        rayDirection.x = Mathf.Cos(Mathf.PI * fAngle / 180.0f);

        if (RaySphere(rayDirection, ref rayCollision) == 1)
        {
            tmpPos.x = rayCollision.x;
            tmpPos.y = rayCollision.y;
            tmpPos.z = 0;
            // The hit point goes from the circle parent's space to world space, then through
            // planeTemp into bullet space.
            tmpPos = tfCircle.parent.TransformPoint(tmpPos);
            Utils.Singleton<BattleManager>.getInstance().planeSys.planeTemp.position = tmpPos;
            tmpPos = Utils.Singleton<BattleManager>.getInstance().planeSys.planeTemp.localPosition;
            rayCollision.x = tmpPos.x;
            rayCollision.y = tmpPos.y;

            //命中碰撞点
            FireBullet(tfFirePos.position, rayCollision, hurt);
        }
        else
        {
            //命中最高点
            Utils.Singleton<BattleManager>.getInstance().planeSys.planeTemp.position = tfCircle.parent.TransformPoint(rayDirection * 1200 + rayPos);
            FireBullet(tfFirePos.position, Utils.Singleton<BattleManager>.getInstance().planeSys.planeTemp.localPosition, 0);
        }
    }

    //射击
    void FireBullet(Vector3 firePos, Vector2 finalPos, int iHurt)
    {
        // When no bullet comes back, the shot is skipped.
        MonsterBullet bulletTemplate = Utils.Singleton<BattleManager>.getInstance().bulletSys.GetAnMonsterBullet(sBulletName);
        if (bulletTemplate != null)
        {
            bulletTemplate.Init(iHurt, firePos, finalPos, bulletMoveSpeed);
            bulletTemplate.SetScaleAction(1f, bulletScaleSpeed);
            Utils.Singleton<BattleManager>.getInstance().bulletSys.AddBullet(bulletTemplate);
            bulletTemplate.bulletObj.SetActive(true);
            bulletTemplate.bulletObj.transform.position = firePos;
            bulletTemplate.bulletObj.transform.localScale = Vector3.one;
        }
    }
    #endregion

    void Update()
    {
        if (loopCount <= 0)
        {
            return;
        }
        // The angle advances per frame, not per second. With start 0, end 60 and time 2, the speed
        // is 30, so each step is 1.5 degrees and 60 is reached after 40 frames.
        tmpAngle = tmpDir.z + speed * 0.05f;
        //大于等于最终角判断方向
        if (speed < 0 && tmpAngle <= targetAngle)
        {
            doneCount++;
            tmpAngle = targetAngle;
            loopCount--;

            //修改方向
            speed = -speed;
            targetAngle = (doneCount % 2 == 1) ? startAngle : endAngle;
        }
        else if (speed > 0 && tmpAngle >= targetAngle)
        {
            doneCount++;
            tmpAngle = targetAngle;
            loopCount--;

            //修改方向
            speed = -speed;
            targetAngle = (doneCount % 2 == 1) ? startAngle : endAngle;
        }

        frameCount++;
        //三个射击器
        if (frameCount >= fireSpeed)
        {
            // The three shots are spread 120 degrees apart around the current angle.
            FireBulletByAngle(tmpAngle + 90);
            FireBulletByAngle(tmpAngle - 30);
            FireBulletByAngle(tmpAngle - 150);
            frameCount = 0;
        }

        tmpDir.z = tmpAngle;
    }

    public void Init(int Hurt, string bulletEffectName, string hitEffectName, Transform FirePos, Transform Circle, float Radius)
    {
        hurt = Hurt;
        sBulletName = bulletEffectName;
        sHitName = hitEffectName;
        tfFirePos = FirePos;
        tfCircle = Circle;
        circleRadius = Radius;

        circleCenter.x = Circle.localPosition.x;
        circleCenter.y = Circle.localPosition.y - Radius;

        Vector3 pos = tfCircle.parent.InverseTransformPoint(tfFirePos.position);
        rayPos.x = pos.x;
        rayPos.y = pos.y;
    }

    /// <summary>
    /// 开始顺逆时针往返转圈
    /// </summary>
    public void DoRotate(int loop, float start, float end, float time, float fBulletMoveSpeed, float fBulletScaleSpeed)
    {
        doneCount = 0;
        loopCount = loop;

        startAngle = start;
        endAngle = end;

        targetAngle = endAngle;

        // Speed is negative when end is less than start, and the Update branches handle either
        // sign.
        speed = (end - start) / time;

        tmpDir.x = 0;
        tmpDir.y = 0;
        tmpDir.z = start;
        bulletMoveSpeed = fBulletMoveSpeed;
        bulletScaleSpeed = fBulletScaleSpeed;
    }
}
