using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Start fetches this component with GetComponent, so the attribute makes sure it exists.
/// </summary>
[RequireComponent (typeof(EventTrigger))]
public class FlexibleButtonResizeHandler : MonoBehaviour 
{
	//Target to resize
	public UltimateButton _targetButton;

	//Our event trigger component
	private EventTrigger _eventTrigger;
	
	//Total drag
	private float _totalDragX;
	private float _totalDragY;

	//The reference size of the screen
	private float _referenceSize;

	/// <summary>
	/// Shared by all instances; every size written is kept within 0.1 to 5.
	/// </summary>
	private static float _minSize = 0.1f;
	private static float _maxSize = 5.0f;

	/// <summary>
	/// A per-event delta above this on either axis drops the whole event.
	/// </summary>
	protected float _dragMax = 50.0f;

	//Control position
	public enum ECtrlPosition
	{
		LeftTop,
		RightTop
	}

	public ECtrlPosition _position;

	//Resize as a regular square ?
	public bool _isRegularSquare = true;

	/// <summary>
	/// Reference size is the screen height or width, following scalingAxis, and is read only once.
	/// </summary>
	private void Start ()
	{
		//Our event trigger component
		_eventTrigger = GetComponent <EventTrigger> ();
		
		//Add OnDrag As an Event Listener
		this._eventTrigger.AddEventTrigger (OnDrag, EventTriggerType.Drag);
		// Resetting the totals on release lets each new gesture pick its dominant axis afresh.
		this._eventTrigger.AddEventTrigger (OnPointerUp, EventTriggerType.PointerUp);

		//The reference screen size
		_referenceSize = (_targetButton.scalingAxis == UltimateButton.ScalingAxis.Y) ? Screen.height : Screen.width;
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

		//Use regular square motion
		if (_isRegularSquare)
		{
			ResizeRegularSquare (dragX, dragY);
		}
		else
		{
			//Non regular square
			Resize (dragX, dragY);
		}
	}

	/// <summary>
	/// Resize a regular square
	/// </summary>
	/// <param name="dragX">Drag X.</param>
	/// <param name="dragY">Drag Y.</param>
	private void ResizeRegularSquare (float dragX, float dragY)
	{
		// An oversized event is skipped before the totals change, so it cannot sway the axis
		// choice.
		if (Mathf.Abs (dragX) > _dragMax || Mathf.Abs (dragY) > _dragMax)
		{
			return;
		}
		
		//Update drag
		_totalDragX += dragX;
		// Only the magnitudes of the totals are compared below, so subtracting Y does not change
		// which axis wins.
		_totalDragY -= dragY;
		
		//Resize button
		float _newSize = 0;

		//X Drag is large, better use it as the resize reference
		if (Mathf.Abs (_totalDragX) > Mathf.Abs (_totalDragY))
		{
			if (_position == ECtrlPosition.LeftTop)
			{
				 // Step is delta over reference size times 10: a 36 px drag on a 1080 px reference
				 // changes size by about 0.33. Here a rightward drag shrinks the button.
				 _newSize = _targetButton.buttonSize - ((dragX / _referenceSize) * 10);
			}
			else if (_position == ECtrlPosition.RightTop)
			{
				 _newSize = _targetButton.buttonSize + ((dragX / _referenceSize) * 10);
			}
			else
			{
				_newSize = _targetButton.buttonSize + ((dragX / _referenceSize) * 10);
			}
		}
		//Y drag bigger than X drag, use it as resize reference
		else
		{
			if (_position == ECtrlPosition.LeftTop)
			{
				 // A positive Y delta, which is upward in screen coordinates, grows the button.
				 _newSize = _targetButton.buttonSize + ((dragY / _referenceSize) * 10);
			}
			else if (_position == ECtrlPosition.RightTop)
			{
				 _newSize = _targetButton.buttonSize + ((dragY / _referenceSize) * 10);
			}
			else
			{
				_newSize = _targetButton.buttonSize - ((dragY / _referenceSize) * 10);
			}
		}
		
		//Clamp the size
		_targetButton.buttonSize = Mathf.Clamp (_newSize, _minSize, _maxSize);
		
		//Update
		_targetButton.UpdatePositioning ();
	}

	/// <summary>
	/// Resize a non regular square
	/// </summary>
	/// <param name="dragX">Drag X.</param>
	/// <param name="dragY">Drag Y.</param>
	private void Resize (float dragX, float dragY)
	{
		//Update drag
		_totalDragX += dragX;
		_totalDragY += dragY;

		//Resize button
		_targetButton.buttonSizeX = Mathf.Clamp (_targetButton.buttonSizeX + ((dragX / _referenceSize) * 10), _minSize, _maxSize);
		// Y is subtracted, so an upward drag lowers buttonSizeY while a rightward drag raises
		// buttonSizeX.
		_targetButton.buttonSizeY = Mathf.Clamp (_targetButton.buttonSizeY - ((dragY / _referenceSize) * 10), _minSize, _maxSize);
	
		//Update
		_targetButton.UpdatePositioningXY ();
	}
}
