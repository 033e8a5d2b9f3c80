using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Start fetches this component with GetComponent, so the attribute makes sure it exists.
/// </summary>
[RequireComponent (typeof(EventTrigger))]
public class FlexibleJoystickResizeHandler : MonoBehaviour 
{
	//Target to resize
	public UltimateJoystick _targetButton;
	
	//Our event trigger component
	private EventTrigger _eventTrigger;
	
	//Total drag
	private float _totalDragX;
	private float _totalDragY;
	
	//The reference size of the screen
	private float _referenceSize;
	
	/// <summary>
	/// Every joystickSize written is kept within 0.1 to 5.
	/// </summary>
	private static float _minSize = 0.1f;
	private static float _maxSize = 5.0f;
	
	/// <summary>
	/// A per-event delta above this on either axis drops the whole event.
	/// </summary>
	protected float _dragMax = 50.0f;

	//Resize as a regular square ?
	public bool _isRegularSquare = true;
	
	private void Start ()
	{
		//Our event trigger component
		_eventTrigger = GetComponent <EventTrigger> ();
		
		//Add OnDrag As an Event Listener
		this._eventTrigger.AddEventTrigger (OnDrag, EventTriggerType.Drag);
		// Resetting the totals on release lets each new gesture pick its dominant axis afresh.
		this._eventTrigger.AddEventTrigger (OnPointerUp, EventTriggerType.PointerUp);
		
		//The reference screen size
		_referenceSize = (_targetButton.scalingAxis == UltimateJoystick.ScalingAxis.Y) ? Screen.height : Screen.width;
	}
	
	/// <summary>
	/// Raises the pointer up event.
	/// </summary>
	/// <param name="data">Data.</param>
	private void OnPointerUp (BaseEventData data)
	{
		_totalDragX = 0;
		_totalDragY = 0;
	}
	
	/// <summary>
	/// OnDrag function receives the drag data and call another function to perform resizing
	/// </summary>
	private void OnDrag (BaseEventData data)
	{
		//Get the pointer data
		PointerEventData ped = (PointerEventData)data;
		
		//Process Fluid Movement
		float dragX = ped.delta.x;
		float dragY = ped.delta.y;
		
		//Resize
		ResizeRegularSquare (dragX, dragY);
	}
	
	/// <summary>
	/// Resize a regular square
	/// </summary>
	/// <param name="dragX">Drag X.</param>
	/// <param name="dragY">Drag Y.</param>
	private void ResizeRegularSquare (float dragX, float dragY)
	{
		// An oversized event is skipped before the totals change.
		if (Mathf.Abs (dragX) > _dragMax || Mathf.Abs (dragY) > _dragMax)
		{
			return;
		}
		
		//Update drag
		_totalDragX += dragX;
		// Only magnitudes of the totals are compared, so the sign here does not affect the axis
		// choice.
		_totalDragY -= dragY;
		
		//Resize button
		float _newSize = 0;
		
		//X Drag is large, better use it as the resize reference
		if (Mathf.Abs (_totalDragX) > Mathf.Abs (_totalDragY))
		{
			// A 36 px drag on a 1080 px reference changes size by about 0.33; rightward grows.
			_newSize = _targetButton.joystickSize + ((dragX / _referenceSize) * 10);
		}
		//Y drag bigger than X drag, use it as resize reference
		else
		{
			// An upward drag, which is positive Y in screen coordinates, grows the joystick.
			_newSize = _targetButton.joystickSize + ((dragY / _referenceSize) * 10);
		}
		
		//Clamp the size
		_targetButton.joystickSize = Mathf.Clamp (_newSize, _minSize, _maxSize);
		
		//Update
		_targetButton.UpdatePositioning ();
	}
}
