/*
 * Serializable request payloads for the server connector. CJsonForm is the outer envelope. Its
 * DATA field holds a CDataForm or subclass already serialized to a JSON string, so the payload is
 * JSON nested as text. The subclasses add a login id or purchase fields to VERSION, TEXT and
 * FORCE.
 */
using UnityEngine.Purchasing;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

[System.Serializable]
public class CJsonForm
{
	/// <summary>
	/// Starts as MD5_SEED, so SetHttpForm can hash the JSON and then swap the seed for the hash.
	/// </summary>
	public string MD5;
	public long TIME;
	public int GUID;
	public int TOKEN;
	public string LANG;

	public string CODE;
	public string DATA;

	public string VERSION;
	public string STORE;

	public CJsonForm()
	{
		MD5 = CSystemConstant.MD5_SEED;
		GUID = 0;
		TOKEN = 0;
		VERSION = TrackedBundleVersion.Current.version;
		STORE = "play_free";
	}

	public CJsonForm SetValues(CUserLinkData userData, string code, string data)
	{
		// Ticks of local time, in 100-nanosecond units.
		TIME = System.DateTime.Now.Ticks;
		if (userData == null)
		{
			GUID = 0;
			TOKEN = 0;
		}
		else
		{
			GUID = userData.guid;
			TOKEN = userData.token;
		}
		CODE = code;
		DATA = data;
		return this;
	}
}

[System.Serializable]
public class CDataForm
{
	public int VERSION;
	public string TEXT;
	/// <summary>
	/// Sent as 1 in every form unless it is changed.
	/// </summary>
	public int FORCE = 1;

	public CDataForm()
	{
		VERSION = CSystemConstant.DEFAULT_SAVE_VERSION; 
	}

	public virtual CDataForm SetTEXT(string text)
	{
		TEXT = text;
		return this;
	}
}

[System.Serializable]
public class CDataFormGameCenter : CDataForm
{
	public string GAMECENTER;

	public CDataFormGameCenter(string gameCenterID) : base()
	{
		VERSION = CSystemConstant.DEFAULT_SAVE_VERSION; 
		GAMECENTER = gameCenterID;
	}
}

[System.Serializable]
public class CDataFormGoogle : CDataForm
{
	public string GPLUS;

	public CDataFormGoogle(string googleId) : base()
	{
		VERSION = CSystemConstant.DEFAULT_SAVE_VERSION; 
		GPLUS = googleId;
	}
}


[System.Serializable]
public class CDataFormIApBuy : CDataForm
{
	public int ID;
	public string RECIEPT;
	public string SIG;

    /// <summary>
    /// Calls base() implicitly, so FORCE is 1 here as in the other forms.
    /// </summary>
    public CDataFormIApBuy(int pId, string pReceipt, string pSig)
    {
        VERSION = CSystemConstant.DEFAULT_SAVE_VERSION;
        ID = pId;
        RECIEPT = pReceipt;
        SIG = pSig;
    }
}
