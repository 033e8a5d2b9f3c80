/*
 * Ties a platform and its child animators to the shared generator's state. On Start it matches the
 * generator's current isActivate state for the loaded character and then registers itself through
 * AddElectronics. With no generator instance it does nothing.
 */
using UnityEngine;
using PlatformerPro;

public class CElectronics : MonoBehaviour
{
    public Platform _platform;
    public Animator[] _animators;

    void Reset()
    {
        _platform = GetComponent<Platform>();
        _animators = GetComponentsInChildren<Animator>();
    }

    void Start()
    {
        if ( CGenerator.instance != null )
        {
            if (CGenerator.instance.isActivate)
            {
                ActivePlatform(CharacterLoader.GetCharacterLoader().character);
            }
            else
            {
                DeactivatePlatform(CharacterLoader.GetCharacterLoader().character);
            }

            CGenerator.instance.AddElectronics(this);
        }
    }


    /// <summary>
    /// A missing platform is skipped, so an object with only animators can still be switched.
    /// Enabling the animators lets their animations run; DeactivatePlatform disables them, which
    /// freezes them.
    /// </summary>
    public void ActivePlatform(Character character)
    {
        if (_platform)
        {
            _platform.Activate(character);
        }

        // animate
        if ( _animators != null && _animators.Length > 0 )
        {
            for ( int i = 0  ; i < _animators.Length ; i++ )
            {
                _animators[i].enabled = true;
            }
        }
    }

    public void DeactivatePlatform(Character character)
    {
        if (_platform)
        {
            _platform.Deactivate(character);
        }

        // animate
        if (_animators != null && _animators.Length > 0)
        {
            for (int i = 0; i < _animators.Length; i++)
            {
                _animators[i].enabled = false;
            }
        }
    }
}
