// Stand-in for the engine's UnityEngine.EventSystems (no input devices): selection, event triggers, and Deliver, by which the start sends pointer events.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Holds only five of Unity's trigger types, without PointerEnter, Drop, Scroll and the rest,
    /// so the number behind each value differs from Unity's.
    /// </summary>
    public enum EventTriggerType { PointerExit, PointerDown, PointerUp, PointerClick, Drag }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) {}
    }

    public class PointerEventData : BaseEventData
    {
        public Vector2 delta, position;
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) {}
    }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }

    public class EventTrigger : MonoBehaviour
    {
        public class TriggerEvent : UnityEvent<BaseEventData> {}
        public class Entry
        {
            public EventTriggerType eventID = EventTriggerType.PointerClick;
            public TriggerEvent callback = new TriggerEvent();
        }
        public List<Entry> triggers = new List<Entry>();

        internal void Execute(EventTriggerType id, BaseEventData eventData)
        {
            foreach (var e in triggers.ToArray()) if (e.eventID == id) e.callback.Invoke(eventData);
        }
    }

    public class EventSystem : MonoBehaviour
    {
        static EventSystem _current;
        public static EventSystem current
        {
            // Reading current when no EventSystem exists creates a new GameObject holding one,
            // whereas Unity's EventSystem.current then simply gives null.
            get { if (_current == null) _current = new GameObject("EventSystem").AddComponent<EventSystem>(); return _current; }
            set { _current = value; }
        }

        public GameObject currentSelectedGameObject { get; private set; }

        void OnEnable() { if (_current == null) _current = this; }

        /// <summary>
        /// Only stores the object, whereas Unity's SetSelectedGameObject also sends a deselect
        /// event to the old selection and a select event to the new one.
        /// </summary>
        public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }

        // Sends one pointer event as the input module would: to the first object from target up through its parents
        // that has an active handler for it (EventTrigger handles every type), to all its matching components.
        public static void Deliver(GameObject target, EventTriggerType type, Vector2 delta)
        {
            var data = new PointerEventData(current) { delta = delta };
            for (var t = target.transform; t != null; t = t.parent)
            {
                bool handled = false;
                foreach (var c in t.gameObject.GetComponents<MonoBehaviour>())
                    if (c.isActiveAndEnabled) handled |= Send(c, type, data);
                if (handled) return;
            }
        }

        static bool Send(MonoBehaviour c, EventTriggerType type, PointerEventData d)
        {
            if (c is EventTrigger tr) { tr.Execute(type, d); return true; }
            switch (type)
            {
                case EventTriggerType.PointerDown: if (c is IPointerDownHandler a) { a.OnPointerDown(d); return true; } break;
                case EventTriggerType.PointerUp: if (c is IPointerUpHandler b) { b.OnPointerUp(d); return true; } break;
                case EventTriggerType.PointerExit: if (c is IPointerExitHandler e) { e.OnPointerExit(d); return true; } break;
                case EventTriggerType.PointerClick: if (c is IPointerClickHandler k) { k.OnPointerClick(d); return true; } break;
            }
            return false;
        }
    }
}
