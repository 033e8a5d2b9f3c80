using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Start fetches this component with GetComponent, so the attribute makes sure it exists.
/// </summary>
[RequireComponent (typeof(EventTrigger))]
public class FlexibleButtonDraggableObject : MonoBehaviour
{
	public UltimateButton _TargetButton; //The UltimateButton object we wish to modify
	private EventTrigger _eventTrigger; //Our event trigger component
	private float _screenSizeX; //The width of the screen
	private float _screenSizeY; //The height of the screen
	
	public float _moveRate = 120; //The speed at which we move
	protected float _maxPosX = 50; //Clamp max position x
	public float _maxPosY = 75; //Clamp max position y
	
	private void Start ()
	{
		//Get the screen width and height
		_screenSizeX = Screen.width;
		// Screen size is read once, so a later resolution or orientation change is not picked up.
		_screenSizeY = Screen.height;
		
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
		
		//Process Fluid Movement
		float _x_pos = (ped.delta.x * _moveRate) / _screenSizeX;
		// Delta is scaled by rate over screen size: a 10 px drag on a 1200 px wide screen at rate
		// 120 moves spacing by 1.
		float _y_pos = (ped.delta.y * _moveRate) / _screenSizeY;
		
		//Apply position changes depending on anchor
		float _posX = 0;
		
		if (_TargetButton.anchor == UltimateButton.Anchor.BottomLeft)
		{
			_posX = _TargetButton.customSpacing_X + _x_pos;
		}
		else
		{
			// For any anchor but BottomLeft, a rightward drag lowers the X spacing.
			_posX = _TargetButton.customSpacing_X - _x_pos;
		}
			
		float _posY = _TargetButton.customSpacing_Y + _y_pos;
			
		//Clamp position
		_TargetButton.customSpacing_X = Mathf.Clamp (_posX, -_maxPosX, _maxPosX);
		// Limits are symmetric around zero here, so spacing may go negative.
		_TargetButton.customSpacing_Y = Mathf.Clamp (_posY, -_maxPosY, _maxPosY);
		
		//Update
		_TargetButton.UpdatePositioning ();
	}
}
