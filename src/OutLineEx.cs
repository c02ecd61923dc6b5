/*
 * OutlineColor reads and writes the inherited effectColor directly, with no state of its own.
 */
using UnityEngine;

/// <summary>
/// 描边：在OutlineColor下画出八个方向的偏移副本
/// </summary>
public class OutLineEx : Outline8
{
    public Color OutlineColor
    {
        get { return effectColor; }
        set { effectColor = value; }
    }
}
