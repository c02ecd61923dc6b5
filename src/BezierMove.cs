/*
 * Moves its GameObject along a quadratic Bezier curve for a set time after a delay, in world or
 * local space, optionally turning to face the way it moves. ResetData must come first: it builds
 * or reuses the curve, zeroes the clock and places the object at the start, but leaves it stopped.
 * StartMove then lets Update advance it each frame. When the curve parameter reaches 1, the move
 * stops and OnComplete fires once with the values from SetComplete.
 */
using UnityEngine;
using SLua;

/// <summary>
/// 沿二次贝塞尔曲线移动：ResetData设置起点、控制点、终点、用时和延迟，StartMove开始，
/// 到达终点时回调OnComplete(带SetComplete设置的参数)
/// </summary>
[CustomLuaClass]
public class BezierMove : MonoBehaviour
{
    public delegate void MoveOverCallback(GameObject gameObject, int iParam, string sParam);
    public MoveOverCallback OnComplete;

    public bool isWord = false;         //true:世界坐标 false:本地坐标
    public bool isRotate = false;       //是否朝向移动方向
    public float defaultAngle = 0;      //朝向移动方向时再加的角度

    private MyBezier bezier;
    private float moveTime;
    private float delayTime;
    private float usedTime;
    private bool bMove;
    private int iParam;
    private string sParam;

    public void ResetData(Vector3 startPos, Vector3 controlPos, Vector3 endPos, float time, float delay)
    {
        if (bezier == null)
            bezier = new MyBezier(startPos, controlPos, endPos);
        else
            bezier.Reset(startPos, controlPos, endPos);
        moveTime = time;
        delayTime = delay;
        usedTime = 0;
        // Resetting a moving object also stops it, so StartMove is needed again.
        bMove = false;
        SetPosition(startPos);
    }

    public void SetComplete(int iParam, string sParam)
    {
        this.iParam = iParam;
        this.sParam = sParam;
    }

    public void StartMove()
    {
        // Before any ResetData there is no curve, so the move stays off.
        bMove = bezier != null;
    }

    public void PauseMove()
    {
        bMove = false;
    }

    void Update()
    {
        if (!bMove)
            return;
        // Time spent paused is not counted, because this line runs only while bMove is set.
        usedTime += Time.deltaTime;
        if (usedTime < delayTime)
            return;

        // A moveTime of zero or less jumps straight to the end. For example, delay 0.5, time 2 and
        // 1.5 s elapsed give t = (1.5 - 0.5) / 2 = 0.5.
        float t = moveTime > 0 ? Mathf.Clamp01((usedTime - delayTime) / moveTime) : 1;
        Vector3 point;
        bezier.GetPointAtTime(t, out point);
        if (isRotate)
        {
            // The heading is the step from the current position to the new point, measured in the
            // same space the position is set in. A zero step keeps the last angle.
            Vector3 dir = point - (isWord ? transform.position : transform.localPosition);
            if (dir.sqrMagnitude > 0)
                transform.localEulerAngles = new Vector3(0, 0, Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg + defaultAngle);
        }
        SetPosition(point);

        if (t >= 1)
        {
            bMove = false;
            if (OnComplete != null)
                OnComplete(gameObject, iParam, sParam);
        }
    }

    private void SetPosition(Vector3 pos)
    {
        if (isWord)
            transform.position = pos;
        else
            transform.localPosition = pos;
    }
}
