using UnityEngine;
using LitJson;

/// <summary>
/// 移动物体到某个指定坐标
/// </summary>
public class MoveToPoint : MonoBehaviour
{
    /// <summary>
    /// 当物体移动完成时
    /// </summary>
    public delegate void MoveEndDelegate();
    public MoveEndDelegate MoveEndCallBack;
    /// <summary>
    /// 设置需要移动的坐标
    /// </summary>
    /// <param name="_endPos">需要移动到的目标坐标</param>
    /// <param name="_PointPos">_endPos指定的坐标类型：0_localposition,1_position</param>
    /// <param name="_time">移动时间(单位:s)</param>
    /// <param name="_moveEnd">移动完成时的回调</param>
    public void StartToMove(Vector3 _endPos, float _PointPos, float _less, float _time, MoveEndDelegate _moveEnd)
    {
        MoveEndCallBack = _moveEnd;
        if (_PointPos == 0)//localPosition
        {
            iTween.MoveTo(gameObject,
                          iTween.Hash(
                                    "position",
                                    _endPos,
                                    "islocal",
                                    true,
                                    "time",
                                    _time,
                                    "easetype",
                                    "linear",
                                    "oncomplete",
                                    "OnMoveEndCallBack",
                                    "oncompletetarget",
                                    gameObject));
        }
        else if (_PointPos == 1)//position
        {
            iTween.MoveTo(gameObject,
                          iTween.Hash(
                                    "position",
                                    _endPos,
                                    "time",
                                    _time,
                                    "easetype",
                                    "linear",
                                    "oncomplete",
                                    "OnMoveEndCallBack",
                                    "oncompletetarget",
                                    gameObject));
        }
    }

    void OnMoveEndCallBack()
    {
        if (MoveEndCallBack != null)
        {
            MoveEndCallBack();
        }
    }
}
