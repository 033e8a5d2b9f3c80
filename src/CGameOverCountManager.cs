/*
 * Start finds the loaded character's CharacterHealth and subscribes to Died. Each death writes the
 * stored PlayerPrefs count plus one, and GameOverCount reads the stored value back on every
 * access.
 */
using System;
using UnityEngine;
using PlatformerPro;

// Counts the character's deaths.
public class CGameOverCountManager : MonoBehaviour
{
    public static CGameOverCountManager instance;
    const string SaveId = "GameOverCount";

    CharacterHealth _health;

    public int GameOverCount { get { return PlayerPrefs.GetInt(SaveId, 0); } }

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        CharacterLoader loader = CharacterLoader.GetCharacterLoader();
        if (loader != null && loader.character != null)
            _health = loader.character.GetComponent<CharacterHealth>();
        // If no character is loaded at Start, nothing subscribes and deaths are not counted.
        if (_health != null)
            _health.Died += OnDied;
    }

    void OnDestroy()
    {
        if (_health != null)
            _health.Died -= OnDied;
    }

    void OnDied(object sender, EventArgs e)
    {
        PlayerPrefs.SetInt(SaveId, GameOverCount + 1);
    }
}
