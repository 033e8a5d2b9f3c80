/*
 * Binds two toggles to the music and sound effect volumes of the audio manager. Start shows any
 * volume above zero as on.
 */
using UnityEngine;
using UnityEngine.UI;

public class CPauseMenuCtrl : MonoBehaviour
{
    public Toggle _musicToggle;
    public Toggle _sfxToggle;

    void Start()
    {
        _musicToggle.isOn = PlatformerPro.AudioManager.Instance.MusicVolume > 0.0f;
        _sfxToggle.isOn = PlatformerPro.AudioManager.Instance.SfxVolume > 0.0f;
    }

    public void OnToggleMusicVolume()
    {
        if(_musicToggle.isOn)
        {
            // Turning a toggle back on sets a fixed level, 0.5 for music and 1.0 for sound
            // effects, instead of restoring the earlier level.
            PlatformerPro.AudioManager.Instance.MusicVolume = 0.5f;
        }
        else
        {
            PlatformerPro.AudioManager.Instance.MusicVolume = 0.0f;
        }
    }

    public void OnToggleSfxVolume()
    {
        if(_sfxToggle.isOn)
            PlatformerPro.AudioManager.Instance.SfxVolume = 1.0f;
        else
            PlatformerPro.AudioManager.Instance.SfxVolume = 0.0f;
    }

    
}
