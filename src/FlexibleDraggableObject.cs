using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Start fetches this component with GetComponent, so the attribute makes sure it exists.
/// </summary>
[RequireComponent (typeof(EventTrigger))]
public class FlexibleDraggableObject : MonoBehaviour
{
	/// <summary>
	/// Moved by the raw pixel delta along its own rotated axes, since Translate defaults to local
	/// space.
	/// </summary>
	public GameObject Target; //The GameObject we wish to move
	private EventTrigger _eventTrigger; //Our event trigger component
	
	private void Start ()
	{
		//Event Trigger
		_eventTrigger = GetComponent <EventTrigger> ();
			
		//Add OnDrag As an Event Listener
		this._eventTrigger.AddEventTrigger (OnDrag, EventTriggerType.Drag);
	}
	
	/// <summary>
	/// Trigger the object to update its position
	/// </summary>
	/// <param name="data">Data.</param>
	private void OnDrag (BaseEventData data)
	{
		//Get the pointer data
		PointerEventData ped = (PointerEventData)data;
			
		//Move the target object
		Target.transform.Translate (ped.delta);
	}
}
