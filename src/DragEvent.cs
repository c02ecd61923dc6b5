/*
 * Lets a UI element be dragged by moving a separate preview object, cellShow, while the element
 * itself stays in place, and reports begin, move and drop to delegates that can be assigned from
 * Lua. OnBeginDrag records where the pointer grabbed the element, OnDrag keeps the preview at that
 * same grab offset under the pointer, and OnEndDrag hides the preview and resolves a drop target
 * from the pointer raycast. Start must have run before a drag, because rt is the plane every
 * pointer position is projected onto.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using SLua;

/// <summary>
/// 拖拽事件：例如拖拽墩子放入棋盘
/// </summary>
[CustomLuaClass]
public class DragEvent : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{

    /// <summary>
    /// The parent's RectTransform, which serves as the plane for turning screen points into world
    /// points; it is null when the parent is not a RectTransform.
    /// </summary>
    private RectTransform rt;

    /// <summary>
    /// Offset from the grab point to this object's position. For example, with the object at
    /// (100,50) and a press at (110,40) the offset is (-10,10), so a pointer at (200,200) puts the
    /// preview at (190,210).
    /// </summary>
    private Vector3 offSet;

    public GameObject cellShow;
    public float setAlpha = 0.5f;
    public bool bFindParent = true;

    public delegate void OnDragDelegate(GameObject startObj);
    public delegate void OnDragEndDelegate(GameObject startObj, GameObject endObj);

    public OnDragDelegate onBeginDrag;
    public OnDragDelegate onDrag;
    public OnDragEndDelegate onEndDrag;

    void Start()
    {
        rt = transform.parent as RectTransform;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        Vector3 objPos;
        RectTransformUtility.ScreenPointToWorldPointInRectangle(rt, eventData.position, eventData.pressEventCamera, out objPos);
        offSet = transform.position - objPos;

        if (cellShow != null)
        {
            cellShow.SetActive(true);

            // cellShow must carry a CanvasGroup, so the whole preview fades to setAlpha.
            CanvasGroup group = cellShow.GetComponent<CanvasGroup>();
            group.alpha = setAlpha;
        }

        if (onBeginDrag != null)
        {
            onBeginDrag(gameObject);
        }
    }

    public void OnDrag(PointerEventData eventData)
    {

        Vector3 objPos;
        RectTransformUtility.ScreenPointToWorldPointInRectangle(rt, eventData.position, eventData.pressEventCamera, out objPos);
        if (cellShow != null)
        {
            cellShow.transform.position = objPos + offSet;
        }

        if (onDrag != null)
        {
            onDrag(gameObject);
        }

    }

    public void OnEndDrag(PointerEventData eventData)
    {

        GameObject endObj = null;
        // With bFindParent the drop target is the parent of the object under the pointer, so a hit
        // on a cell's child reports the cell. With nothing under the pointer it is null.
        if (bFindParent && eventData.pointerCurrentRaycast.gameObject != null)
        {
            endObj = eventData.pointerCurrentRaycast.gameObject.transform.parent.gameObject;
        }
        else
        {
            endObj = eventData.pointerCurrentRaycast.gameObject;
        }

        if (cellShow != null)
        {
            // The preview is hidden before onEndDrag runs, so the callback sees it already gone.
            cellShow.SetActive(false);
        }
        if (onEndDrag != null)
        {
            // endObj may be null when the pointer was released over nothing.
            onEndDrag(gameObject, endObj);
        }
    }
}
