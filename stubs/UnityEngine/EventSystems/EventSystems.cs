// Stand-in for Unity's EventSystems types src uses (UIBehaviour, EventSystem, event data, EventTrigger,
// handler interfaces), written for this project. Nothing dispatches events: tests call the handlers.
namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Event-system types without behaviour; pointer data holds only values callers assign.
    /// </summary>
    public abstract class UIBehaviour : MonoBehaviour { }

    public class EventSystem : UIBehaviour { }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

        public int pointerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 pressPosition { get; set; }
        public Vector2 delta { get; set; }
        public GameObject pointerEnter { get; set; }
        public GameObject pointerPress { get; set; }
        /// <summary>
        /// Get-only here, so it stays null; Unity's has a setter.
        /// </summary>
        public GameObject rawPointerPress { get; }
        public GameObject pointerDrag { get; set; }
    }

    public class EventTrigger : MonoBehaviour { }

    public interface IEventSystemHandler { }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
}
