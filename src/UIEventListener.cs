using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Pointer events of a UI object as delegates: onHover fires when the pointer enters it.
/// </summary>
public class UIEventListener : MonoBehaviour, IPointerEnterHandler
{
    public delegate void VoidDelegate(GameObject go);

    public VoidDelegate onHover;

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null)
        {
            listener = go.AddComponent<UIEventListener>();
        }
        return listener;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (onHover != null)
        {
            onHover(gameObject);
        }
    }
}
