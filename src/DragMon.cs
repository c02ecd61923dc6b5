/*
 * Tells a tap apart from a drag by how far the pointer has moved vertically since the drag began.
 * A left press fires onPress and clears valid, and each OnDrag sets valid by comparing the
 * vertical travel with offSet_Y. On release, a left-button OnPointerUp fires onUp only when valid
 * is false, and OnEndDrag fires onEndDrag only when it is true.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using SLua;

/// <summary>
/// 拖拽事件：例如拖拽墩子放入棋盘
/// </summary>
[CustomLuaClass]
public class DragMon : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerUpHandler, IPointerDownHandler
{
    /// <summary>
    /// Cleared on press and set by the last OnDrag. It decides whether the release counts as a tap
    /// (onUp) or as a drag end (onEndDrag).
    /// </summary>
    private bool valid = false;
    /// <summary>
    /// Vertical threshold in screen units. With the default of -1 and a drag that began at y=300,
    /// y=299.5 gives -0.5 and counts as valid, while y=298 gives -2 and does not.
    /// </summary>
    public float offSet_Y = -1;

    /// <summary>
    /// 开始拖动的坐标
    /// </summary>
    Vector2 mBeginDrag_Position = Vector2.zero;

    /// <summary>
    /// 结束拖动的坐标
    /// </summary>
    Vector2 mEndDrag_Position = Vector2.zero;

    public delegate void OnDragDelegate(GameObject startObj);

    public OnDragDelegate onBeginDrag;
    public OnDragDelegate onDrag;
    public OnDragDelegate onEndDrag;
    public OnDragDelegate onUp;
    public OnDragDelegate onPress;

    public void OnBeginDrag(PointerEventData eventData)
    {
        // This is the reference point for every later OnDrag comparison.
        mBeginDrag_Position = eventData.position;

        if (onBeginDrag != null)
        {
            onBeginDrag(gameObject);
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (eventData.position.y - mBeginDrag_Position.y > offSet_Y)
        {
            if (onDrag != null)
            {
                onDrag(gameObject);
            }

            this.valid = true;
        }
        else
        {
            // Moving back past the threshold cancels validity, so only the last OnDrag decides.
            this.valid = false;
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {

        mEndDrag_Position = eventData.position;

        // onEndDrag fires only when onUp is also assigned and the drag is valid.
        if (onEndDrag != null && onUp != null && this.valid)
        {

            onEndDrag(gameObject);

        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (onUp != null && eventData.button == PointerEventData.InputButton.Left && !this.valid)
        {
            onUp(gameObject);
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {

        if (onPress != null && eventData.button == PointerEventData.InputButton.Left)
        {
            onPress(gameObject);
        }
        // The flag is reset after onPress, so every press starts out as a tap.
        this.valid = false;
    }
}
