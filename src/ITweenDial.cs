/*
 * Spins this transform when ItemIndex is assigned. The setter stores the index and starts a
 * DOTween sequence that waits 0.1 s, then adds a z rotation over 9 seconds shaped by the curve.
 */
using DG.Tweening;
using UnityEngine;

public class ITweenDial : MonoBehaviour
{
    private int itemIndex;
    public int ItemIndex
    {
        get { return itemIndex; }
        set
        {
            itemIndex = value;
            StartRotate();
        }
    }

    public AnimationCurve curve;

    void StartRotate()
    {
        var seq = DOTween.Sequence();
        seq.AppendInterval(0.1f);
        // Index 1 adds 2521 degrees, and each further index adds 60 more, so index 3 gives
        // 60*2+2521 = 2641.
        Vector3 vec = new Vector3(0, 0, 60 * (ItemIndex - 1) + 2521);
        // Append returns the sequence, so SetEase applies the curve to the whole sequence,
        // interval included.
        seq.Append(transform.DORotate(vec, 9, RotateMode.LocalAxisAdd)).SetEase(curve);
        seq.Play();
    }

    //调用动画方法
    private void AnimationStart()
    {
        Debug.LogError("开始调用");
    }

    //调用动画方法
    private void AnimationEnd()
    {
        Debug.LogError("结束调用");
    }
}
