/*
 * Stores the server account's GUID and TOKEN, and whether it is linked to a social login, as JSON
 * in ObscuredPrefs under a fixed key. Load returns null when nothing is stored. Save refuses data
 * with a zero guid or token, and otherwise also makes the saved object the connector's current
 * UserData.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class CUserLinkData
{
    public int guid;
    public int token;

    public bool isLink;

    public CUserLinkData()
    {

    }
    /// <summary>
    /// TryParse leaves a value at 0 when the text is not an integer, e.g. "abc" gives 0, so
    /// isNotValid then rejects the data.
    /// </summary>
    public CUserLinkData( string pGuid, string pToken )
    {
        int.TryParse(pGuid, out guid);
        int.TryParse(pToken, out token);
    }

    public static bool isNotValid(CUserLinkData data)
    {
        if (data == null) 
        {
            Debug.LogWarning ("UserLingData is null");
            return true;
        }
        if (data.guid == 0)
        {
            Debug.LogWarning ("guid is zero");
            return true;
        }
        if (data.token == 0)
        {
            Debug.LogWarning ("token is zero");
            return true;
        }

        return false;
    }

    protected static string SaveId
    {
        get
        {
            return "TelsaVio.DxDungeon.UserLinkData";
        }
    }

    // Convert to a JSON String
    protected string ToJson()
    {
        return JsonUtility.ToJson(this);
    }

    //Create an instance from a JSON String
    protected static CUserLinkData FromJson(string json)
    {
        return JsonUtility.FromJson<CUserLinkData>(json);
    }

    public static CUserLinkData Load()
    {
        //json형식으로변환된 데이터가 키값(SaveId)으로 로드되었다고 가정하자. 
        string json = ObscuredPrefs.GetString(SaveId, string.Empty);

        //만약저장된데이터가없다면? null을, 아니면 로드한 데이터를 리턴. 
        return string.IsNullOrEmpty(json) ? null : CUserLinkData.FromJson(json);
    }

    public void Save()
    {
        if (isNotValid (this))
            return;

        //json형식으로 저장.
        ObscuredPrefs.SetString(SaveId, this.ToJson());

		// Needs the connector instance to exist when Save runs.
		CDXDServerConnector.instance.UserData = this;
    }
}
