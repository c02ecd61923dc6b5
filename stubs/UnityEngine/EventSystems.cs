// Stand-in for Unity's event system (UnityEngine.EventSystems) and RectTransformUtility. RaycastAll hit-tests
// the RectTransforms of active raycast-target Graphics under a screen point; delivering pointer events is
// the host's part. With no camera (an overlay canvas) a screen point is the same point in world space.
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
    public interface ISubmitHandler : IEventSystemHandler { void OnSubmit(BaseEventData eventData); }

    public class BaseEventData
    {
        /// <summary>
        /// The event system passed in is dropped in this stub, whereas Unity's BaseEventData keeps
        /// it.
        /// </summary>
        public BaseEventData(EventSystem eventSystem) { }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
        public float distance;
        public int depth;
        public Vector3 worldPosition;
        public Vector2 screenPosition;
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left = 0, Right = 1, Middle = 2 }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

        public Vector2 position;
        public Vector2 pressPosition;
        public Vector2 delta;
        public InputButton button;
        public bool dragging;
        public RaycastResult pointerCurrentRaycast;
        public Camera pressEventCamera;
    }

    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; set; }

        void OnEnable() { current = this; }

        void OnDisable() { if (current == this) current = null; }

        // Topmost first: later in the hierarchy is drawn over earlier.
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            // Unlike Unity, which asks each registered raycaster, this walks every root object's
            // hierarchy and hit-tests only Graphics, and it leaves distance at 0.
            raycastResults.Clear();
            int depth = 0;
            foreach (GameObject go in Engine.AllGameObjects())
            {
                if (go.transform.parent != null) continue;
                Collect(go.transform, eventData.position, raycastResults, ref depth);
            }
            raycastResults.Sort((a, b) => b.depth.CompareTo(a.depth));
        }

        static void Collect(Transform t, Vector2 point, List<RaycastResult> results, ref int depth)
        {
            if (!t.gameObject.activeInHierarchy) return;
            depth++;
            Graphic g = t.GetComponent<Graphic>();
            if (g != null && g.enabled && g.raycastTarget && RectTransformUtility.RectangleContainsScreenPoint(g.rectTransform, point, null))
                results.Add(new RaycastResult { gameObject = t.gameObject, depth = depth, screenPosition = point, worldPosition = point });
            foreach (Transform c in t) Collect(c, point, results, ref depth);
        }
    }
}

namespace UnityEngine
{
    public static class RectTransformUtility
    {
        static Vector3 ScreenToWorld(Vector2 screenPoint, Camera cam)
        {
            return cam == null ? new Vector3(screenPoint.x, screenPoint.y, 0) : cam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, 0));
        }

        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            return rect.rect.Contains((Vector2)rect.InverseTransformPoint(ScreenToWorld(screenPoint, cam)));
        }

        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            Vector3 local = rect.InverseTransformPoint(ScreenToWorld(screenPoint, cam));
            local.z = 0;
            worldPoint = rect.TransformPoint(local);
            // Always true in this stub; Unity returns false when the screen ray misses the
            // rectangle's plane.
            return true;
        }
    }
}
