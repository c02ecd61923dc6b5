/*
 * Handles dragging of a UI element. While dragged, it moves a separate cellShow object after the
 * pointer, keeping the offset from the grab point. It reports begin, drag and end to the assigned
 * delegates, always passing this gameObject. Pointer positions are projected onto the plane of the
 * parent RectTransform found in Start. A Button on the same object rotates it 90 degrees per
 * click, except while a drag is in progress.
 */
using UnityEngine.SocialPlatforms;
using LuaInterface;

/// <summary>
/// https://docs.unity3d.com/ScriptReference/EventSystems.IBeginDragHandler.html
/// 继承的接口需要添加事件解析器 EventTrigger,并且有个摄像机相关参数压根没传,
/// 不知道什么原因
/// </summary>

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Image = UnityEngine.UI.Image;

public class MapDragEvent : MonoBehaviour,
    IBeginDragHandler, IDragHandler, IEndDragHandler
{
    private RectTransform rt;
    /// <summary>
    /// World-space gap between this object and the pointer at drag start. It is added to cellShow
    /// each drag frame, so cellShow keeps that same gap from the pointer.
    /// </summary>
    private Vector3 offSet;

    public GameObject cellShow;
    public float setAlpha = 1;

    //true:向上找一格,false直接获取
    public bool bFindParent = true;

    private Button clickBtn;

    //用于拖动后松开手停止旋转
    private bool isDragging = false;

    // 开始拖拽时执行的函数
    public OnDragDelegate onBeginDrag;
    // 拖拽中执行的函数
    public OnDragDelegate onDrag;
    // 拖拽结束执行的函数
    public OnDragEndDelegate onEndDrag;

    // Use this for initialization
    void Start()
    {
        // The parent's rect is the plane used to turn screen points into world points.
        rt = transform.parent as RectTransform;
        clickBtn = GetComponent<Button>();

        if (clickBtn)
        {
            // Each click adds 90 degrees around z. The isDragging check skips clicks that arrive
            // while a drag is in progress.
            clickBtn.onClick.AddListener(delegate()
            {
                if (isDragging)
                {
                    return;
                }

                Vector3 vRotate = transform.localEulerAngles;

                transform.localEulerAngles = new Vector3(vRotate.x,
                    vRotate.y, vRotate.z + 90);
            });
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        isDragging = true;
        //返回父物体鼠标的位置  
        Vector3 globalMousePos;
        // For a Screen Space Overlay canvas, pressEventCamera is null and the screen point is used
        // directly.
        RectTransformUtility.ScreenPointToWorldPointInRectangle(rt, eventData.position,
            eventData.pressEventCamera, out globalMousePos);

        offSet = transform.position - globalMousePos;

        if (cellShow != null)
        {
            cellShow.SetActive(true);
            //设置半透明
            cellShow.GetComponent<CanvasGroup>().alpha = setAlpha;
        }

        if (onBeginDrag != null)
            onBeginDrag(gameObject);
    }

    public void OnDrag(PointerEventData eventData)
    {
        Vector3 globalMousePos;
        RectTransformUtility.ScreenPointToWorldPointInRectangle(rt, eventData.position,
            eventData.pressEventCamera, out globalMousePos);

        // Only cellShow moves during the drag; this object stays where it is.
        if (cellShow != null)
            cellShow.transform.position = globalMousePos + offSet;

        if (onDrag != null)
            onDrag(gameObject);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        isDragging = false;

        GameObject endObj = null;

        // With nothing under the pointer the drop target is null.
        if (bFindParent && eventData.pointerCurrentRaycast.gameObject != null)
        {
            // Takes one level up from the raycast hit, so a hit on a child graphic reports that
            // child's parent as the drop target.
            endObj = eventData.pointerCurrentRaycast.gameObject.transform.parent.gameObject;
        }
        else
        {
            endObj = eventData.pointerCurrentRaycast.gameObject;
        }

        // 在监控方法delegate里面调用监控回调方法
        if (onEndDrag != null)
            onEndDrag(gameObject, endObj);
    }

    // 这里写在MapDragEvent里不是特别合适，但暂时没有找到其他合适的放置位置。  
    // 声明监控函数的参数必须和此Delegate一样，开始拖拽事件传拖拽的对象作为参数,UI拖拽连线事件中传的对象有些错误，因为方便测试注册的回调函数中直接做了修改  
    public delegate void OnDragDelegate(GameObject startObj);
    public delegate void OnDragEndDelegate(GameObject startObj, GameObject endObj);
}
