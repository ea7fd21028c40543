// Stand-in for the Unity engine: the event system types (EventSystem, PointerEventData, RaycastResult,
// the pointer handler interfaces). Pointer events are not dispatched by the engine; callers raise them.
using System.Collections.Generic;

namespace UnityEngine.EventSystems {
    public abstract class UIBehaviour : MonoBehaviour {
    }

    public class EventSystem : UIBehaviour {
        static EventSystem s_Current;

        // A usable instance, made on first use (and again after Engine.Reset).
        public static EventSystem current {
            get {
                if (s_Current == null) s_Current = Engine.NewSceneComponent<EventSystem>("EventSystem");
                return s_Current;
            }
        }
    }

    public abstract class AbstractEventData {
    }

    public class BaseEventData : AbstractEventData {
        public BaseEventData(EventSystem eventSystem) {
        }
    }

    public class PointerEventData : BaseEventData {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) {
        }

        public Vector2 position { get; set; }
        public Vector2 pressPosition { get; set; }
        public Vector2 delta { get; set; }
    }

    public struct RaycastResult {
        public GameObject gameObject { get; set; }
        public BaseRaycaster module;
        public int index;
    }

    public abstract class BaseRaycaster : UIBehaviour {
        public abstract void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList);
    }

    public interface IEventSystemHandler {
    }

    public interface IPointerClickHandler : IEventSystemHandler {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IBeginDragHandler : IEventSystemHandler {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler : IEventSystemHandler {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler : IEventSystemHandler {
        void OnEndDrag(PointerEventData eventData);
    }
}
