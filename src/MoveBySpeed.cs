/*
 * Moves the object in local space along direction at speed units per second. When lengthToRestar
 * is nonzero, it wraps back to startPos after that distance. SetPause stops the motion, and
 * SetSpeedSmoothly ramps the speed linearly toward a target. Start places the object at startPos.
 */
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using SLua;

using UI.Controller;

[CustomLuaClass]
public partial class MoveBySpeed : MonoBehaviour
{
    public Vector3 direction = Vector3.right;
    public float speed;
    public float lengthToRestar;
    public Vector3 startPos = Vector3.zero;// 初始位置
    private bool isPause;

    private float totalMoved;
    private float tmpStep;

    private float changeStep;
    private float finalSpeed;
    private bool bChangeSmoothly;

    // Use this for initialization
    void Start()
    {
        transform.localPosition = startPos;
    }

    // Update is called once per frame
    void Update()
    {
        // GetSpeed clamps negatives to 0, so under 0.001 the object holds still unless a ramp is armed.
        if (isPause || (!bChangeSmoothly && GetSpeed() < 0.001))
        { return; }

        if (bChangeSmoothly)
        {
            if (finalSpeed > speed)
            {
                // changeStep is signed, and Min/Max stop the ramp at finalSpeed. From speed 2,
                // SetSpeedSmoothly(6,2) adds 2 per second and ends after 2 s.
                speed = Mathf.Min(finalSpeed, speed + changeStep * Time.deltaTime);
                if (speed >= finalSpeed)
                { bChangeSmoothly = false; }
            }
            else
            {
                speed = Mathf.Max(finalSpeed, speed + changeStep * Time.deltaTime);
                if (speed <= finalSpeed)
                { bChangeSmoothly = false; }
            }
        }

        tmpStep = GetSpeed() * Time.deltaTime;
        // A lengthToRestar of 0 turns wrapping off.
        if (lengthToRestar != 0)
        {
            totalMoved += tmpStep;
            // The overshoot carries over. With length 10, totalMoved 9.5 and a step of 1,
            // totalMoved becomes 0.5, the object resets to startPos and then moves 0.5.
            if (totalMoved > lengthToRestar)
            {
                totalMoved -= lengthToRestar;
                tmpStep = totalMoved;
                transform.localPosition = startPos;
            }
        }
        transform.localPosition = transform.localPosition + tmpStep * direction;
    }

    public float GetSpeed()
    {
        return speed < 0 ? 0 : speed;
    }

    public void SetPause(bool bSwitch)
    {
    	isPause = bSwitch;
    }

    public void SetSpeed(float newSpeed)
    {
    	speed = newSpeed;
    }

    public void SetSpeedSmoothly(float newSpeed, float time)
    {
        bChangeSmoothly = true;
        finalSpeed = newSpeed;
        // A time of 0 makes the step infinite, so Min/Max land on newSpeed in the next frame when
        // it differs from speed.
        changeStep = (newSpeed - speed) / time;
    }
}
