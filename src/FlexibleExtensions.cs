using UnityEngine.EventSystems;
using UnityEngine.Events;

/// <summary>
/// Contains extension functions for different things
/// </summary>
public static class FlexibleExtensions
{
	/// <summary>
	/// Adds the trigger to the event trigger. This example allows easy integration of OnDrag event.
	/// </summary>
	/// <param name="eventTrigger">Event trigger.</param>
	/// <param name="action">Action.</param>
	/// <param name="triggerType">Trigger type.</param>
	public static void AddEventTrigger (this EventTrigger eventTrigger, UnityAction<BaseEventData> action, EventTriggerType triggerType)
	{
		// Each call adds a new entry, so registering the same action twice makes it run twice per
		// event.
		EventTrigger.TriggerEvent _event = new EventTrigger.TriggerEvent();
		_event.AddListener(action);
		EventTrigger.Entry _entry = new EventTrigger.Entry() { callback = _event, eventID = triggerType };
		// Entries are appended to the trigger's list, so earlier entries keep firing.
		eventTrigger.triggers.Add(_entry);
	}
}
