/*
 * Stores the joystick hold option in PlayerPrefs as 1 or 0; it is off by default.
 */
using UnityEngine;

public class CJoystickConfig : MonoBehaviour
{
    const string SaveId = "JoystickHold";

    public bool IsHoldJoystick
    {
        get { return PlayerPrefs.GetInt(SaveId, 0) == 1; }
        set { PlayerPrefs.SetInt(SaveId, value ? 1 : 0); }
    }
}
