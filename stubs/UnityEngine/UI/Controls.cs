// Stand-in for Unity's UI controls and canvases (UnityEngine.UI Selectable, Button, Canvas, CanvasGroup,
// GraphicRaycaster) and UnityEngine.Events' UnityEvent/UnityAction.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>Listeners added at run time are not serialized: Instantiate gives the copy an event of its own.</summary>
    public abstract class UnityEventBase { }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> m_Calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { m_Calls.Add(call); }
        public void Invoke() { foreach (UnityAction a in m_Calls.ToArray()) a(); }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> m_Calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { m_Calls.Add(call); }
        public void Invoke(T0 arg) { foreach (UnityAction<T0> a in m_Calls.ToArray()) a(arg); }
    }
}

namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
        public int sortingOrder;
        public bool overrideSorting;
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha = 1;
    }
}

namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour
    {
    }

    public class Button : Selectable, EventSystems.IPointerClickHandler
    {
        public class ButtonClickedEvent : Events.UnityEvent { }
        ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }

        public virtual void OnPointerClick(EventSystems.PointerEventData eventData)
        {
            // Unlike Unity's Button, which also ignores a click when the button is not
            // interactable, this stub checks only for the left button and isActiveAndEnabled.
            if (eventData.button == EventSystems.PointerEventData.InputButton.Left && isActiveAndEnabled)
                m_OnClick.Invoke();
        }
    }

    public class GraphicRaycaster : Behaviour
    {
    }
}
