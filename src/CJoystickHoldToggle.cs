/*
 * Mirrors the joystick hold setting in a UI toggle. Start turns the toggle on when the config
 * already holds and otherwise leaves it as authored. OnChanged writes the toggle state back to the
 * config.
 */
using UnityEngine;

using UnityEngine.UI;

public class CJoystickHoldToggle : MonoBehaviour {
    public CJoystickConfig _joystickConfig;
    public Toggle _toggle;

    /// <summary>
    /// An editor reset fills the toggle from this object.
    /// </summary>
    void Reset() {
        _toggle = GetComponent<Toggle>();
    }

    void Start() {
        if(_joystickConfig == null) {
            Debug.LogError("CJoystickConfig is null");
        }

        if (_joystickConfig.IsHoldJoystick) {
            _toggle.isOn = true;
        }
    }

    public void OnChanged() {
        if (_toggle.isOn) {
            _joystickConfig.IsHoldJoystick = true;
        }
        else {
            _joystickConfig.IsHoldJoystick = false;
        }
    }
}
