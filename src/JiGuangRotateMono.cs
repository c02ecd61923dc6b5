/*
 * Sweeps a beam transform back and forth around z and moves a hit effect to where the beam's ray
 * first meets a circle. Init caches the transforms, the circle centre and the beam origin, all in
 * the circle parent's local space. DoRotate sets the sweep range, the leg count and a signed
 * speed. Each frame, Update advances the angle, reverses at each end until loopCount legs are
 * done, casts the ray through RaySphere and shows or hides the hit effect.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using SLua;

[CustomLuaClassAttribute]
public class JiGuangRotateMono : MonoBehaviour
{
    public float circleRadius = 1.0f;
    public Transform tfJiGuang;
    public Transform tfHitEffect;
    public Transform tfCircle;

    private int loopCount;
    private int doneCount;
    private float startAngle;
    private float endAngle;
    private float targetAngle;
    private float speed;

    private float tmpAngle;

    private Vector2 circleCenter = Vector2.one;
    private Vector2 rayPos = Vector2.one;
    private Vector2 rayDirection = Vector2.one;
    private Vector2 rayCollision = Vector2.one;

    private Vector3 tmpDir = Vector3.zero;
    private Vector3 tmpPos = Vector3.zero;

    /// <summary>
    /// Ray-circle test with d a unit direction: b = m·d and c = |m|²−r². When c&gt;0 and b&gt;0,
    /// the origin is outside and points away. A negative discriminant means a miss. t is the nearer
    /// hit, clamped to 0 when the origin is inside. Centre (0,0), r 1, origin (0,-3), d (0,1) gives
    /// b -3, c 8, discr 1, t 2, q (0,-1).
    /// </summary>
    public int RaySphere(Vector2 d, ref Vector2 q)
    {
        Vector2 m = this.rayPos - this.circleCenter;
        float b = Vector2.Dot(m, d);
        float c = Vector2.Dot(m, m) - this.circleRadius * this.circleRadius;
        if (c > 0.0f && b > 0.0f)
        { return 0; }
        float discr = b * b - c;
        if (discr < 0.0f)
        { return 0; }
        float t = -b - Mathf.Sqrt(discr);
        if (t < 0.0f)
        { t = 0; }
        q = rayPos + t * d;
        return 1;
    }

    // Update is called once per frame
    void Update()
    {
        if (tfJiGuang == null || tfHitEffect == null)
        { return; }
        if (loopCount <= 0)
        { return; }

        // tmpDir.z holds the angle last written, so the sweep uses that raw value rather than
        // reading localEulerAngles back.
        tmpAngle = tmpDir.z + speed * Time.deltaTime;

        // Past the target, the angle is clamped to it and speed flips. After an odd leg the next
        // target is startAngle; after an even leg it is endAngle. DoRotate(3,0,90,1) sweeps
        // 0→90→0→90, then loopCount is 0 and Update stops.
        if (speed < 0 && tmpAngle <= targetAngle)
        {
            doneCount++;
            tmpAngle = targetAngle;

            loopCount--;
            speed = -speed;
            targetAngle = doneCount % 2 == 1 ? startAngle : endAngle;
        }
        else if (speed > 0 && tmpAngle >= targetAngle)
        {
            doneCount++;
            tmpAngle = targetAngle;

            loopCount--;
            speed = -speed;
            targetAngle = doneCount % 2 == 1 ? startAngle : endAngle;
        }

        // Subtracting 90 makes a z angle of 0 point the ray down: cos(-90°)=0 and sin(-90°)=-1.
        rayDirection.y = Mathf.Sin(3.1415926f * (tmpAngle - 90) / 180);
        rayDirection.x = Mathf.Cos(3.1415926f * (tmpAngle - 90) / 180);

        if (RaySphere(rayDirection, ref rayCollision) == 1)
        {
            tfHitEffect.gameObject.SetActive(true);
            tmpPos.x = rayCollision.x;
            tmpPos.y = rayCollision.y;
            tmpPos.z = 0;
            // The hit point is in tfCircle.parent's space. It goes to world space, then into the
            // hit effect parent's space.
            tmpPos = tfCircle.parent.TransformPoint(tmpPos);

            tfHitEffect.localPosition = tfHitEffect.parent.InverseTransformPoint(tmpPos);
        }
        else
        {
            tfHitEffect.gameObject.SetActive(false);
        }

        tmpDir.z = tmpAngle;
        tfJiGuang.localEulerAngles = tmpDir;
    }

    public void Init(Transform JiGuang, Transform HitEffect, Transform Circle, float Radius)
    {
        tfJiGuang = JiGuang;
        tfHitEffect = HitEffect;
        tfCircle = Circle;
        circleRadius = Radius;
        circleCenter.x = Circle.localPosition.x;
        // Circle at local (0,5) with Radius 2 gives a centre of (0,3).
        circleCenter.y = Circle.localPosition.y - Radius;

        Vector3 pos = tfCircle.parent.InverseTransformPoint(tfJiGuang.position);
        rayPos.x = pos.x;
        rayPos.y = pos.y;
    }

    public void DoRotate(int loop, float start, float end, float time)
    {
        doneCount = 0;
        loopCount = loop;
        startAngle = start;
        endAngle = end;
        targetAngle = endAngle;
        // Degrees per second, signed. end below start gives a negative speed and a downward sweep.
        // A time of 0 makes the speed infinite.
        speed = (end - start) / time;

        tmpDir.x = 0;
        tmpDir.y = 0;
        tmpDir.z = start;
        tfJiGuang.localEulerAngles = tmpDir;
    }
}
