/*
 * Brightens a GameObject's UI graphics by scaling their RGB and later puts the saved colours back.
 * Set reuses or adds one HighLightMono on the object and restores any earlier highlight first, so
 * repeated calls do not compound. It then records each graphic's colour before changing it.
 * Reverse restores only through that record, so it does nothing on an object never passed to Set.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 按下高亮：Set把物体(及子物体)上的图形颜色乘以系数提亮，Reverse恢复原来的颜色
/// </summary>
public class HighLightMono : MonoBehaviour
{
    private readonly Dictionary<Graphic, Color> originalColors = new Dictionary<Graphic, Color>();

    public static void Set(GameObject go, float factor, bool includeChildren)
    {
        HighLightMono mono = go.GetComponent<HighLightMono>();
        if (mono == null)
            mono = go.AddComponent<HighLightMono>();
        mono.Restore();

        // The true argument includes inactive children.
        Graphic[] graphics = includeChildren ? go.GetComponentsInChildren<Graphic>(true) : go.GetComponents<Graphic>();
        foreach (Graphic graphic in graphics)
        {
            Color color = graphic.color;
            mono.originalColors[graphic] = color;
            // Alpha is kept. For example, factor 1.2 on (0.5, 0.5, 0.5, 1) gives (0.6, 0.6, 0.6,
            // 1).
            graphic.color = new Color(color.r * factor, color.g * factor, color.b * factor, color.a);
        }
    }

    public static void Reverse(GameObject go, bool includeChildren)
    {
        HighLightMono mono = go.GetComponent<HighLightMono>();
        if (mono != null)
            mono.Restore();
    }

    private void Restore()
    {
        foreach (KeyValuePair<Graphic, Color> pair in originalColors)
        {
            // A graphic destroyed since Set compares equal to null and is skipped.
            if (pair.Key != null)
                pair.Key.color = pair.Value;
        }
        originalColors.Clear();
    }
}
