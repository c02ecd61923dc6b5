/*
 * Moves Target to the pointer only while the pointer is inside the RectTransform panel, and
 * forwards begin, move and end to delegates that receive this gameObject. Start first shrinks the
 * panel by half of this object's size, adjusted by calibration.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using SLua;

[CustomLuaClass]
public class DragToPoint : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {
	
	// 目标
	public GameObject Target;
	// 目标Panel
	public RectTransform RectTransform;
	public Vector2 calibration = Vector2.zero;

    public delegate void OnDragDelegate(GameObject startObj);

    public OnDragDelegate onBeginDrag;
    public OnDragDelegate onDrag;
    public OnDragDelegate onEndDrag;

    void Start()
    {
        RectTransform rt = base.gameObject.GetComponent<RectTransform>();
        if(rt != null)
        {
            // The shared panel is resized in place. For example, an 800x600 panel with a 100x50
            // object and zero calibration becomes 750x575.
            RectTransform.sizeDelta = RectTransform.sizeDelta - rt.sizeDelta / 2f + calibration;
        }
    }
	
	public void OnBeginDrag(PointerEventData eventData) {
		if(onBeginDrag != null)
        {
            onBeginDrag(gameObject);
        }
    }
	
	public void OnDrag(PointerEventData eventData) {
		// Outside the panel, Target does not move and onDrag is not called.
		if(RectTransformUtility.RectangleContainsScreenPoint(RectTransform, eventData.position, eventData.pressEventCamera))
		{
			Vector3 globalMousePos;
			RectTransformUtility.ScreenPointToWorldPointInRectangle(RectTransform, eventData.position, eventData.pressEventCamera, out globalMousePos);
			Target.transform.position = globalMousePos;

            if(onDrag != null)
            {
                onDrag(gameObject);
            }
		}		
	}
	
	public void OnEndDrag(PointerEventData eventData) {
		if(onEndDrag != null)
        {
            onEndDrag(gameObject);
        }
	}
}
