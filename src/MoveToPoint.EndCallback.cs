/*
 * Invokes MoveEndCallBack if one is assigned; with none it does nothing.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// 移动物体到某个指定坐标
/// </summary>
public partial class MoveToPoint : MonoBehaviour
{
    void OnMoveEndCallBack()
    {
        if (MoveEndCallBack != null)
        {
            MoveEndCallBack();
        }
    }
}
