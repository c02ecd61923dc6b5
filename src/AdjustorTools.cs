/*
 * Gives the 720x1280 design aspect, 0.5625, and the current screen's width-to-height ratio for
 * screen fitting.
 */
using UnityEngine;

/// <summary>
/// 屏幕适配：当前屏幕宽高比和设计宽高比
/// </summary>
public static class AdjustorTools
{
    // 设计分辨率 720x1280
    public static float initialAspect = 720f / 1280f;

    public static float screenAspect
    {
        // The float cast avoids integer division. 720 / 1280 in ints would be 0.
        get { return (float)Screen.width / Screen.height; }
    }
}
