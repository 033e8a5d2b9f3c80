/*
 * Counts saves in PlayerPrefs under "TotalSaveCount". The count starts at 0, and each AddSaveCount
 * reads it and stores one more.
 */
using UnityEngine;

public class CTotalSaveCountManager : MonoBehaviour
{
    public static CTotalSaveCountManager instance;
    const string SaveId = "TotalSaveCount";

    public int SaveCount { get { return PlayerPrefs.GetInt(SaveId, 0); } }

    void Awake()
    {
        instance = this;
    }

    public void AddSaveCount()
    {
        PlayerPrefs.SetInt(SaveId, SaveCount + 1);
    }
}
