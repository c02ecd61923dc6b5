using UnityEngine;

/// <summary>
/// 以一定速度移动
/// </summary>
public class MoveBySpeed : MonoBehaviour {
    public float speed = -1;//移动速度
    public Vector3 direction = new Vector3(-1, 0, 0);//移动方向
    public Vector3 startPos = new Vector3(0, 0, 0);//初始坐标
    public float lengthToRestar = -10f;//超出这个移动长度则重置回初始坐标
    private bool bPause = false;//是否停止移动
    private bool bSpeedSmoothly = false;//变速的时候是否平滑移动
    private float startTime;
    private float startSpeed;
    private float endSpeed;
    private float totalTime;
    public float acceleration;//加速度
    private float dis;//x坐标值的差
    private float curTime = 0;

    /// <summary>
    /// 获取运动速度
    /// </summary>
    /// <returns></returns>
    public float GetSpeed() {
        return speed;
    }
    /// <summary>
    /// 停止运动
    /// </summary>
    /// <param name="_bPause"></param>
    public void SetPause(bool _bPause) {
        bPause = _bPause;
    }
    /// <summary>
    /// 设置运动速度
    /// </summary>
    /// <param name="_speed"></param>
    public void SetSpeed(float _speed) {
        bSpeedSmoothly = false;
        speed = _speed;
    }
    /// <summary>
    /// 平滑地调整速度(类似加速度效果)
    /// </summary>
    /// <param name="_speed">速度</param>
    /// <param name="_totalTime">多长时间达到?s到底速度</param>
    public void SetSpeedSmoothly(float _speed,float _totalTime)
    {
        startSpeed = speed;
        endSpeed = _speed;
        totalTime = _totalTime - curTime;
        startTime = 0;
        dis = 25;
        acceleration = (endSpeed - startSpeed) * 2 / totalTime;
        bSpeedSmoothly = true;
    }

    void FixedUpdate()
    {
        //平滑地改变速度
        if (bSpeedSmoothly) {
            startTime += Time.deltaTime;
            speed = startSpeed + (endSpeed - startSpeed) * Mathf.Pow((startTime / totalTime), 3);
            if (startTime >= totalTime) {
                bSpeedSmoothly = false;
                speed = endSpeed;
                startTime = 0;
                startSpeed = speed;
            }
        }
    }

    /// <summary>
    /// 移动物体
    /// </summary>
    void Update () {
        if (!bPause) {
            curTime += Time.deltaTime;
            if (lengthToRestar != 0 && dis >= Mathf.Abs(lengthToRestar))
            {
                gameObject.transform.localPosition = startPos;
                dis = 0.0f;
            }
            gameObject.transform.localPosition += speed * direction * Time.deltaTime;
            dis += Mathf.Abs(speed * direction.x) * Time.deltaTime;
        }
    }    
}
