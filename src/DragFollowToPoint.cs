/*
 * Makes Target follow the pointer while this element is dragged, projecting the pointer onto the
 * RectTransform panel's plane. Before the projection, the pointer is clamped so that a rect the
 * size of this object, centred on it, stays inside the screen. With mouseInRect set, drag events
 * outside the panel are ignored. Each delegate receives this gameObject.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using SLua;

/// <summary>
/// 拖动回调 -- 跟随到点
/// </summary>
[CustomLuaClass]
public class DragFollowToPoint : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{

    // 目标
    public GameObject Target;
    // 目标Panel
    public RectTransform RectTransform;
    //鼠标是否需要在区域内手柄才移动
    public bool mouseInRect = false;

    public delegate void OnDragDelegate(GameObject startObj);

    public OnDragDelegate onBeginDrag;
    public OnDragDelegate onDrag;
    public OnDragDelegate onEndDrag;

    /// <summary>
    /// This object's own RectTransform; its half-size drives the clamping, and when it is null no
    /// clamping happens.
    /// </summary>
    private RectTransform Rect_Target;

    void Start()
    {
        Rect_Target = base.gameObject.GetComponent<RectTransform>();
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (onBeginDrag != null)
        {
            onBeginDrag(gameObject);
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (mouseInRect)
        {
            // Outside the panel the event is dropped: Target keeps its last position and onDrag is
            // not called.
            if (RectTransformUtility.RectangleContainsScreenPoint(RectTransform, eventData.position, eventData.pressEventCamera))
            {

            }
            else
            {
                return;
            }
        }

        Vector3 globalMousePos;
        // A copy is taken so that clamping never alters eventData.
        Vector3 eventPos = eventData.position;

        if (Rect_Target != null)
        {
            // Each axis is clamped on both sides. With a width of 100 and a screen 800 wide, x=30
            // becomes 50 and x=780 becomes 750.
            if (eventData.position.x - Rect_Target.rect.width / 2f <= 0)
            {
                eventPos.x = Rect_Target.rect.width / 2f;

            }
            if (eventData.position.x + Rect_Target.rect.width / 2f >= Screen.width)
            {
                eventPos.x = Screen.width - Rect_Target.rect.width / 2f;
            }
            if (eventData.position.y - Rect_Target.rect.height / 2f <= 0)
            {
                eventPos.y = Rect_Target.rect.height / 2f;
            }
            if (eventData.position.y + Rect_Target.rect.height / 2f >= Screen.height)
            {
                eventPos.y = Screen.height - Rect_Target.rect.height / 2f;
            }
        }

        // Target moves, not this object, so the handle and the moved object can differ.
        RectTransformUtility.ScreenPointToWorldPointInRectangle(RectTransform, eventPos, eventData.pressEventCamera, out globalMousePos);
        Target.transform.position = globalMousePos;

        if (onDrag != null)
        {
            onDrag(gameObject);
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (onEndDrag != null)
        {
            onEndDrag(gameObject);
        }
    }
}
