/*
 * Saves the purchase state as JSON in ObscuredPrefs under one key. Load returns a new object (guid
 * 0, isAdOff false, rcoinCount 0) when nothing has been saved.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class CIAPUserData
{
    const string SaveId = "IAPUserData";

    public int guid;
    public bool isAdOff;
    public int rcoinCount;

    public CIAPUserData() { }

    public CIAPUserData(int guid, bool isAdOff, int rcoinCount)
    {
        this.guid = guid;
        this.isAdOff = isAdOff;
        this.rcoinCount = rcoinCount;
    }

    public void Save()
    {
        ObscuredPrefs.SetString(SaveId, JsonUtility.ToJson(this));
    }

    public static CIAPUserData Load()
    {
        string json = ObscuredPrefs.GetString(SaveId, string.Empty);
        return string.IsNullOrEmpty(json) ? new CIAPUserData() : JsonUtility.FromJson<CIAPUserData>(json);
    }
}
