/*
 * AddElectronics only records an electronics object. Switch stores the new state and calls
 * ActivePlatform or DeactivatePlatform on each recorded one, passing the loaded character.
 */
using System.Collections.Generic;
using UnityEngine;
using PlatformerPro;

// The area's power switch: the electronics that registered follow its state.
public class CGenerator : MonoBehaviour {
    public static CGenerator instance;
    public bool isActivate;
    protected List<CElectronics> _electronics = new List<CElectronics>();

    void Awake() {
        instance = this;
    }

    public void AddElectronics(CElectronics electronics) {
        _electronics.Add(electronics);
    }

    public void Switch(bool on) {
        isActivate = on;
        Character character = CharacterLoader.GetCharacterLoader().character;
        foreach (var e in _electronics) {
            // Destroyed electronics fail Unity's bool check and are skipped.
            if (!e) continue;
            if (on) e.ActivePlatform(character);
            else e.DeactivatePlatform(character);
        }
    }
}
