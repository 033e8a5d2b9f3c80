using UnityEngine;

// The play time at the game's clear; 0 until then.
public class CClearTimeManager : MonoBehaviour
{
    public static CClearTimeManager instance;

    public float ClearTime { get { return PlayerPrefs.GetFloat("ClearTime", 0f); } }

    void Awake()
    {
        instance = this;
    }
}
