/*
 * While bSpeedSmoothly is set, eases speed from startSpeed to endSpeed over totalTime seconds on a
 * cubic curve, then pins it at endSpeed and clears the flag.
 */
using UnityEngine;

/// <summary>
/// 以一定速度移动
/// </summary>
public partial class MoveBySpeed : MonoBehaviour {
    private bool bPause = false;//是否停止移动
    private bool bSpeedSmoothly = false;//变速的时候是否平滑移动
    private float startTime;
    private float startSpeed;
    private float endSpeed;
    private float totalTime;
    public float acceleration;//加速度
    private float dis;//x坐标值的差
    private float curTime = 0;

    void FixedUpdate()
    {
        //平滑地改变速度
        if (bSpeedSmoothly) {
            startTime += Time.deltaTime;
            // For example, going from 0 to 10 over 2 s gives 10 × (1/2)³ = 1.25 at 1 s, so most of
            // the change comes late.
            speed = startSpeed + (endSpeed - startSpeed) * Mathf.Pow((startTime / totalTime), 3);
            if (startTime >= totalTime) {
                bSpeedSmoothly = false;
                speed = endSpeed;
                startTime = 0;
                startSpeed = speed;
            }
        }
    }
}
