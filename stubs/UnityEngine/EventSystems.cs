// Stand-in for the Unity engine's input events (UnityEngine.EventSystems): the event data that
// handlers receive and the EventTrigger component's entries. No input arrives here.
using System.Collections.Generic;

namespace UnityEngine.EventSystems {
    public partial class BaseEventData { }
    public partial class PointerEventData : BaseEventData {
        public Vector2 position { get; set; }
    }

    public enum EventTriggerType { PointerEnter = 0, PointerExit = 1, PointerDown = 2, PointerUp = 3, PointerClick = 4, Drag = 5, Drop = 6, Scroll = 7, UpdateSelected = 8, Select = 9, Deselect = 10, Move = 11, InitializePotentialDrag = 12, BeginDrag = 13, EndDrag = 14, Submit = 15, Cancel = 16 }

    // Keeps the callbacks registered per event type.
    public partial class EventTrigger : MonoBehaviour {
        public partial class TriggerEvent : Events.UnityEvent<BaseEventData> { }
        public partial class Entry {
            public EventTriggerType eventID = EventTriggerType.PointerClick;
            public TriggerEvent callback = new TriggerEvent();
        }
        public List<Entry> triggers { get; set; } = new List<Entry>();
    }
}
