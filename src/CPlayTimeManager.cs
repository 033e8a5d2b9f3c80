/*
 * Counts play time in scaled seconds, starting from the value saved in PlayerPrefs. It writes the
 * total back every SaveInterval (10) seconds and when disabled.
 */
using UnityEngine;

public class CPlayTimeManager : MonoBehaviour
{
    public static CPlayTimeManager instance;
    const string SaveId = "PlayTime";
    const float SaveInterval = 10f;

    float _playTime;
    float _unsavedTime;

    public float PlayTime { get { return _playTime; } }

    void Awake()
    {
        instance = this;
        _playTime = PlayerPrefs.GetFloat(SaveId, 0f);
    }

    void Update()
    {
        _playTime += Time.deltaTime;
        _unsavedTime += Time.deltaTime;
        // Time.deltaTime is scaled, so with a timeScale of 0 the count stops. Saving every 10
        // seconds limits the unsaved part to about that long.
        if (_unsavedTime >= SaveInterval)
            Store();
    }

    void OnDisable()
    {
        Store();
    }

    void Store()
    {
        _unsavedTime = 0f;
        PlayerPrefs.SetFloat(SaveId, _playTime);
    }
}
