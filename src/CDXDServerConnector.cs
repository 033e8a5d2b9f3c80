/*
 * Sends game requests to the server and routes each answer to its own handler. Each request
 * serializes the shared CJsonForm, signed and base64 encoded by SetHttpForm, into a two-field
 * form. That form and the JSON form are shared fields, so in every method that sends the form,
 * SetValues and the StartCoroutine that reads it run back to back. Account creation and linking
 * store GUID and TOKEN through CUserLinkData and then request the shop list, whose answer fills
 * the IAP shop and the stored ad-off and coin state. Cloud save and load pass their results on
 * through _saveHandler and _loadHandler.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PlatformerPro;
using UnityEngine.Networking;
using UnityEngine.Purchasing;
using I2.Loc.SimpleJSON;

using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Singleton that wraps every request to the game server. Each request coroutine keeps its own
/// UnityWebRequest, so overlapping requests never read each other's answers.
/// </summary>
public class CDXDServerConnector : MonoBehaviour
{
	/// <summary>
	/// Set by the first Awake; later copies destroy their GameObject, so other classes reach the
	/// single connector through this field.
	/// </summary>
	public static CDXDServerConnector instance;

	public CIAPShop _iapShop;

	/// <summary>
	/// Shared request envelope. Each send method overwrites its CODE, DATA, GUID and TOKEN through
	/// SetValues just before it starts its request.
	/// </summary>
	CJsonForm _jsonForm;
	/// <summary>
	/// Reused by the save, load, log, shop and coin requests; SetTEXT overwrites TEXT each time and
	/// returns this same object for JsonUtility.
	/// </summary>
	CDataForm _dataForm;
	CUserLinkData _userData;
	CIAPUserData _userIAPData;

	/// <summary>
	/// Holds exactly the keys a and b, added in Awake and refilled by SetHttpForm: a is the GUID
	/// and b the encoded payload.
	/// </summary>
	Dictionary<string, string> _requestForm;

	/// <summary>
	/// A request coroutine calls one of these once, with the response body or with the error text.
	/// </summary>
	private delegate void HttpResponseHandler(DownloadHandler downloadHandler);
	private delegate void HttpResponseErrorHandler(string error);
	/// <summary>
	/// The receipt and coin variants also carry the product and the caller's callbacks through the
	/// request to the handler.
	/// </summary>
	private delegate void HttpReceiptResponseHandler(DownloadHandler downloadHandler, Product p, System.Action<Product> confirmMethod);
    private delegate void HttpUserRcoinResponseHandler(DownloadHandler downloadHandler, System.Action confirmMethod, System.Action errorMethod);

	/// <summary>
	/// Loaded lazily from prefs. While nothing is saved the field stays null, so each later read
	/// tries the load again; CUserLinkData.Save assigns it.
	/// </summary>
	public CUserLinkData UserData {
		get {
			if (_userData == null) {
				_userData = CUserLinkData.Load();
			}
			return _userData;
		}
		set { _userData = value; }
	}

	private void Awake()
	{
		// Only the first instance builds the forms; LANG is set once here from the system
		// language.
		if (instance == null) {

			instance = this;

			_jsonForm =  new CJsonForm();
			_jsonForm.LANG = Application.systemLanguage.ToString();

			_dataForm =  new CDataForm();

			_requestForm = new Dictionary<string, string>();
			_requestForm.Add("a", string.Empty);
			_requestForm.Add("b", string.Empty);


		} else {
			// A duplicate destroys its whole GameObject, not only this component.
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// Signs and encodes the shared JSON form. The JSON is hashed while its MD5 field still holds
	/// MD5_SEED. Every occurrence of the seed text is then replaced by the lowercase hash, and the
	/// result is base64 encoded into field b.
	/// </summary>
	private void SetHttpForm()
	{
		string jsonString = JsonUtility.ToJson (_jsonForm);

		string md5String = Assets.USecurity.Md5.ComputeHash(jsonString).ToLower();

		string targetString = jsonString.Replace(CSystemConstant.MD5_SEED, md5String);

		string base64String = Assets.USecurity.Base64.Encode(targetString);

		_requestForm ["a"] = _jsonForm.GUID.ToString();
		_requestForm ["b"] = base64String;
	}

	/// <summary>
	/// StartCoroutine runs this up to its first yield at once, so the form is built from the
	/// _jsonForm state set just before the call. Exactly one of handler or errorHandler runs, and
	/// then the request is disposed.
	/// </summary>
	IEnumerator CreateRequest(string webServiceUrl, bool usePOST, HttpResponseHandler handler, HttpResponseErrorHandler errorHandler, bool useForm = true ) {


		// A local request: another request started in the meantime cannot replace it.
		UnityWebRequest www = CommonHttpRequest (webServiceUrl, usePOST, useForm);

		yield return www.Send ();

		if( www.isError ) {
			errorHandler( www.error );
		} else {
			handler( www.downloadHandler );
		}
		www.Dispose ();
	}

	/// <summary>
	/// Builds the request without sending it. With useForm, SetHttpForm refreshes a and b. POST
	/// sends that dictionary as a form body, while GET appends each pair as key=escaped value, e.g.
	/// ?a=&lt;GUID&gt;&amp;b=&lt;payload&gt;&amp;. Without a form, GET uses the bare URL and POST
	/// gets a null form.
	/// </summary>
	private UnityWebRequest CommonHttpRequest(string webServiceUrl, bool usePOST, bool useForm)
	{
		UnityWebRequest www;
		Dictionary<string, string> tempForm = null;

		if (useForm) {
			SetHttpForm();
			tempForm = _requestForm;
		}

		if (usePOST) {
			www = UnityWebRequest.Post ( CSystemConstant.WEB_SERVER_URL_PREFIX + webServiceUrl, tempForm);

		} else {

			// The & after the last pair stays in the query.
			string getRequestSuffix = "?";

			if (tempForm != null && tempForm.Count != 0)
			{
				foreach (KeyValuePair<string, string> entry in tempForm)
				{
					getRequestSuffix += entry.Key + "=" + WWW.EscapeURL( entry.Value ) + "&";
				}

				www = UnityWebRequest.Get ( CSystemConstant.WEB_SERVER_URL_PREFIX + webServiceUrl + getRequestSuffix);

			} else {

				www = UnityWebRequest.Get ( CSystemConstant.WEB_SERVER_URL_PREFIX + webServiceUrl );
			}
		}
		return www;
	}

	private void HanderDefaultError(string error)
	{
		Debug.Log (error);
	}





	/// <summary>
	/// Fetches the config without the signed form; the handler only logs GG_VERSION and TIME.
	/// </summary>
	public void OnConfig() {
		StartCoroutine(CreateRequest ("/init/config.php", false, HandlerConfig, HanderDefaultError, false));
	}

	private void HandlerConfig(DownloadHandler downloadHandler) {
		JSONClass response = JSON.Parse (downloadHandler.text).AsObject as JSONClass;

		Debug.Log ("GG_VERSION = " + response ["GG_VERSION"]);
		Debug.Log ("TIME = " + response ["TIME"]);
	}

	/// <summary>
	/// Requests a new account, with GPLUS filled in when a social id is known. SetValues gets null
	/// user data here, so GUID and TOKEN are sent as 0.
	/// </summary>
	public void OnCreate() {

		string webServiceUrl = "/game/create.php";

		CDataForm tempDataForm;

		if (string.IsNullOrEmpty (_social_Id)) {
			
			// 구글 로그인을 하지 않고,
			tempDataForm = new  CDataForm ();

		} else {
			// 구글 로그인을 하였고,
			tempDataForm = new  CDataFormGoogle (_social_Id);
		}

		_jsonForm.SetValues (null, webServiceUrl, JsonUtility.ToJson (tempDataForm));
		StartCoroutine(CreateRequest (webServiceUrl, false, HandlerCreate, HanderDefaultError));
	}

	/// <summary>
	/// On RESULT 1, DATA is a JSON string that is parsed a second time, and its GUID and TOKEN
	/// become the saved link data. LoadIAPShop runs afterwards in either case and uses UserData,
	/// which Save replaces only when both values are nonzero.
	/// </summary>
	private void HandlerCreate(DownloadHandler downloadHandler) {

		JSONClass response = JSON.Parse (downloadHandler.text).AsObject as JSONClass;

		string RESULT = response ["RESULT"];
		string DATA = response ["DATA"];

		if (RESULT == "1") {

			JSONClass data = JSON.Parse (DATA).AsObject as JSONClass;

			string GUID = data ["GUID"];
			string TOKEN = data ["TOKEN"];

			Debug.Log ("GUID = " + GUID);
			Debug.Log ("TOKEN received");

			CUserLinkData savedUserData = new CUserLinkData (GUID, TOKEN);

			// gg 로그인이 되어있을 경우
			if (!string.IsNullOrEmpty (_social_Id)) {
				savedUserData.isLink = true;
			}
			savedUserData.Save ();

			LoadIAPShop();

		}
	}

	/// <summary>
	/// Links the stored account to the social id; nothing is sent without valid link data or a
	/// social id.
	/// </summary>
	public void OnLink() {

		string webServiceUrl = "/game/link.php";

		if (CUserLinkData.isNotValid (UserData)) {
			return;
		}

		if (string.IsNullOrEmpty (_social_Id)) {
			Debug.LogWarning ("googldId is null or empty");
			return;
		}

		CDataFormGoogle tempDataForm = new CDataFormGoogle (_social_Id);

		_jsonForm.SetValues (UserData, webServiceUrl, JsonUtility.ToJson (tempDataForm));
		StartCoroutine(CreateRequest (webServiceUrl, true, HandlerLink, HanderDefaultError));
	}

	/// <summary>
	/// RESULT 1 carries an account. If its GUID differs from the stored one, the returned GUID and
	/// TOKEN replace the local account. The shop list reloads whatever the result.
	/// </summary>
	private void HandlerLink(DownloadHandler downloadHandler)
	{
		Debug.Log ("HandlerLink response received");

		JSONClass response = JSON.Parse (downloadHandler.text).AsObject as JSONClass;

		string RESULT = response ["RESULT"];
		string DATA = response ["DATA"];

		// 이미 연동된 사람일 경우
		if (RESULT == "1") {

			JSONClass data = JSON.Parse (DATA).AsObject as JSONClass;

			string GUID = data ["GUID"];
			string TOKEN = data ["TOKEN"];

			Debug.Log ("Link Success GUID = " + GUID);
			Debug.Log ("Link Success TOKEN received");

			CUserLinkData curUserData = UserData; 

			// GUID가 서로 다를 경우
			if (GUID != curUserData.guid.ToString ()) {
				curUserData = new CUserLinkData ( GUID, TOKEN );
			}
			curUserData.isLink = true;
			curUserData.Save ();
		}

		LoadIAPShop ();
	}

	// ###################################
	// ###################################
	// ###################################
	// SAVE
	// ###################################
	// ###################################
	// ###################################

	public void Save(string localSaveXml) {

		// Uploads the local save XML by POST; nothing is sent without valid link data.
		if (CUserLinkData.isNotValid (UserData)) {
			return;
		}

		string webServiceUrl = "/game/save.php";
		_jsonForm.SetValues (UserData, webServiceUrl, JsonUtility.ToJson (_dataForm.SetTEXT (localSaveXml)));
		StartCoroutine(CreateRequest (webServiceUrl, true, HandlerSave, HanderSaveError));
	}

    /// <summary>
    /// When set, _social_Id makes OnCreate use CDataFormGoogle and allows OnLink to run.
    /// </summary>
    [HideInInspector]
    public string _social_Id;
    /// <summary>
    /// TEXT from the last successful load; HandlerSave clears it.
    /// </summary>
    [HideInInspector]
    public string _serverXml;

    /// <summary>
    /// REGDATE from the last successful save or load.
    /// </summary>
    public string _regdate;

    public delegate void ResponseHandler();

    /// <summary>
    /// Optional callbacks, run after a successful load or save has stored its fields.
    /// </summary>
    public ResponseHandler _loadHandler;
    public ResponseHandler _saveHandler;

	private void HandlerSave(DownloadHandler downloadHandler) {
		

		JSONClass response = JSON.Parse (downloadHandler.text).AsObject as JSONClass;

		// Cleared before RESULT is checked, so after any save response the last loaded text is
		// gone, even when the save failed.
		_serverXml = null;

		string RESULT = response ["RESULT"];

		if (RESULT == "1") {

			string DATA = response ["DATA"];

			JSONClass data = JSON.Parse (DATA).AsObject as JSONClass;

			// Stored before _saveHandler runs, so the callback can read it.
			_regdate = data ["REGDATE"];

            if (_saveHandler != null)
            {
                _saveHandler.Invoke();
            }

			CSystemAlertManager.instance.OpenPopupById("CloudSaveSuccess");

			Debug.Log ("Save Success");
		} else {

			CSystemAlertManager.instance.OpenPopupById("CloudSaveFail");

			Debug.Log ("Save Fail");
		}

		// Hidden on both RESULT branches; HanderSaveError hides it too.
		CSystemWaitingBGCtrl.instance.HideWaitingBG ();
	}

	private void HanderSaveError(string error)
	{
		CSystemAlertManager.instance.OpenPopupById("CloudSaveFail");
		CSystemWaitingBGCtrl.instance.HideWaitingBG ();
		Debug.Log (error);
	}

	// ###################################
	// ###################################
	// ###################################
	// LOAD
	// ###################################
	// ###################################
	// ###################################


	public void OnLoad() {

		// Loads the cloud save, sending an empty TEXT; nothing is sent without valid link data.
		if (CUserLinkData.isNotValid (UserData)) {
			return;
		}

		string webServiceUrl = "/game/load.php";

		// Sent as GET, so the signed form travels in the query string.
		_jsonForm.SetValues (UserData, webServiceUrl, JsonUtility.ToJson (_dataForm.SetTEXT (string.Empty)));
		StartCoroutine(CreateRequest(webServiceUrl, false, HandlerLoad, HanderLoadError));
	}

	/// <summary>
	/// The same load request for the last cloud save date only: no waiting screen and no popup.
	/// regdateHandler gets REGDATE, or null when there is no cloud save.
	/// </summary>
	public void LoadSavedDate(System.Action<string> regdateHandler) {
		// Unlike OnLoad, this does not check link data first, and SetValues sends GUID and TOKEN 0
		// when UserData is null.
		string webServiceUrl = "/game/load.php";
		_jsonForm.SetValues (UserData, webServiceUrl, JsonUtility.ToJson (_dataForm.SetTEXT (string.Empty)));
		StartCoroutine(CreateRequest(webServiceUrl, false, downloadHandler => {
			JSONNode response = JSON.Parse(downloadHandler.text);
			// A RESULT other than 1 yields null. On a network error HanderDefaultError only logs,
			// and regdateHandler is not called.
			regdateHandler((string)response["RESULT"] == "1" ? (string)JSON.Parse(response["DATA"])["REGDATE"] : null);
		}, HanderDefaultError));
	}

	private void HandlerLoad(DownloadHandler downloadHandler) {

		// StartCoroutine runs AsyncHandlerLoad up to its first yield at once, so its text read
		// happens before CreateRequest disposes the request.
		StartCoroutine (AsyncHandlerLoad (downloadHandler));
	}

    IEnumerator AsyncHandlerLoad(DownloadHandler downloadHandler)
    {
        // Defers parsing by one frame; the text is read first, as the request is disposed meanwhile.
        string text = downloadHandler.text;
        yield return true;

        JSONClass response = JSON.Parse(text).AsObject as JSONClass;

        string RESULT = response["RESULT"];
        string DATA = response["DATA"];

        if (RESULT == "1")
        {

            JSONClass data = JSON.Parse(DATA).AsObject as JSONClass;
            // Both fields are stored before _loadHandler runs, so the callback can read them from
            // the connector.
            _serverXml = data["TEXT"];
            _regdate = data["REGDATE"];

            if (_loadHandler != null)
            {
                _loadHandler.Invoke();
            }
        }
        else
        {
           
            CSystemAlertManager.instance.OpenPopupById("CloudLoadFail");

            Debug.Log("Load Fail");
        }

        // Hidden on both RESULT branches; HanderLoadError hides it too.
        CSystemWaitingBGCtrl.instance.HideWaitingBG();
    }

	private void HanderLoadError(string error)
	{
		CSystemAlertManager.instance.OpenPopupById("CloudLoadFail");
		CSystemWaitingBGCtrl.instance.HideWaitingBG ();
		Debug.Log (error);
	}

	/// <summary>
	/// Posts the XML as a log entry; the reply is parsed and not used.
	/// </summary>
	public void SaveLog(string localXml) {
		if (CUserLinkData.isNotValid (UserData)) {
			return;
		}

		string webServiceUrl = "/game/save_log.php";

		_jsonForm.SetValues (UserData, webServiceUrl, JsonUtility.ToJson (_dataForm.SetTEXT(localXml)));
		StartCoroutine(CreateRequest(webServiceUrl, true, HandlerSaveLog, HanderDefaultError));
	}

	private void HandlerSaveLog(DownloadHandler downloadHandler) {
		JSONClass response = JSON.Parse (downloadHandler.text).AsObject as JSONClass;
	}

	/// <summary>
	/// Does not check link data; with null UserData the form carries GUID and TOKEN 0.
	/// </summary>
	public void LoadIAPShop() {
		string webServiceUrl = "/game/shop_list.php";

		_jsonForm.SetValues (UserData, webServiceUrl, JsonUtility.ToJson (_dataForm.SetTEXT(string.Empty)));
		StartCoroutine(CreateRequest (webServiceUrl, true, HandlerLoadIAPShop, HanderDefaultError));
	}

	/// <summary>
	/// DATA and its ITEM field are both JSON strings that are parsed again. ITEM entries are read
	/// by position, one CIAPServerProduct per entry in order. The array goes to _iapShop, and then
	/// the AD_OFF and HEART values in DATA update the stored IAP data.
	/// </summary>
	private void HandlerLoadIAPShop(DownloadHandler downloadHandler) {

		Debug.Log ("================ HandlerLoadIAPShop.text = " + downloadHandler.text);

		JSONClass response = JSON.Parse (downloadHandler.text).AsObject as JSONClass;
		string RESULT = response ["RESULT"];
		string DATA = response ["DATA"];

		if (RESULT == "1") {
		
			JSONClass data = JSON.Parse (DATA).AsObject as JSONClass;

			Debug.Log ("HEART = " + data ["HEART"]);

			Debug.Log ("AD_OFF = " + data ["AD_OFF"]);

			JSONClass item = JSON.Parse (data ["ITEM"]).AsObject as JSONClass;

			CIAPServerProduct[] serverProducts = new CIAPServerProduct[item.Count];

			for (int i = 0; i < item.Count; i++) {
				serverProducts [i] = new CIAPServerProduct ();
				serverProducts [i].ID 	= item[i]["ID"].AsInt;
				serverProducts [i].GCODE_FREE 	= item[i]["GCODE_FREE"];
				serverProducts [i].ICODE 	= item[i]["ICODE"];
				serverProducts [i].ICODE_FREE 	= item[i]["ICODE_FREE"];
				serverProducts [i].AD 	= item[i]["AD"];
				serverProducts [i].HEART 	= item[i]["HEART"].AsInt;
				serverProducts [i].HOT 	= item[i]["HOT"].AsInt;
                serverProducts[i].SALE = item[i]["SALE"].AsInt;
                serverProducts[i].HEART_BONUS = item[i]["HEART_BONUS"].AsInt;
			}

			_iapShop.SetServerProducts (serverProducts);

			UpdateIApUserData (data);
		}
	}

	/// <summary>
	/// Loaded lazily; UpdateIApUserData replaces it with the latest server values.
	/// </summary>
	public CIAPUserData UserIAPData {
		get {
			if (_userIAPData == null) {
				_userIAPData = CIAPUserData.Load ();
			}
			return _userIAPData;
		}
	}

    /// <summary>
    /// True when ads are off globally or the user has ad removal. After an ad-off purchase
    /// UpdateIApUserData clears USING_AD, so this stays true.
    /// </summary>
    public bool UserAdOff
    {
        get
        {
            if (!CSystemConstant.USING_AD || UserIAPData.isAdOff)
            {
                return true;
            }
            return false;
        }
    }

	/// <summary>
	/// Same flow as CreateRequest but always POST with the signed form; the product and the confirm
	/// callback are passed on to the handler.
	/// </summary>
	IEnumerator CreateReceiptRequest(string webServiceUrl, HttpReceiptResponseHandler handler, HttpResponseErrorHandler errorHandler, Product p, System.Action<Product> confirm ) {

		UnityWebRequest www = CommonHttpRequest ( webServiceUrl, true, true );

		yield return www.Send ();

		if( www.isError ) {
			errorHandler( www.error );
		} else {
			handler (www.downloadHandler, p, confirm );
		}
		www.Dispose ();
	}

	/// <summary>
	/// Sends the store receipt, the signature and the server product id to buy.php; confirmMethod
	/// gets the product only after the server accepts it.
	/// </summary>
	public void IApValidateReceipt(int serverId, string receipt, string sig, Product p, System.Action<Product> confirmMethod) {

		string webServiceUrl = "/game/buy.php";

		_jsonForm.SetValues (UserData, webServiceUrl, JsonUtility.ToJson ( new CDataFormIApBuy(serverId, receipt, sig) ));
        StartCoroutine(CreateReceiptRequest(webServiceUrl, HandlerIApValidateReceipt, HanderIAPNetworkError, p, confirmMethod));
	}

    // IAP 결과
	private void HandlerIApValidateReceipt(DownloadHandler downloadHandler, Product p, System.Action<Product> confirmMethod)
	{

		// DATA is parsed before RESULT is checked because both branches read it. On success the
		// IAP data is updated and the product confirmed. On failure the localized buy error is
		// shown with the server NO code appended, e.g. "\n(3)". The waiting screen is hidden in
		// both cases.
		JSONClass response = JSON.Parse (downloadHandler.text).AsObject as JSONClass;

		string RESULT = response ["RESULT"];
		string DATA = response ["DATA"];

		JSONClass data = JSON.Parse (DATA).AsObject as JSONClass;

		if (RESULT == "1") {

			UpdateIApUserData(data);

            confirmMethod(p);

		} else {
			int code = data ["NO"].AsInt;
            string defaultMsg = I2.Loc.ScriptLocalization.Get("Popup/IAP_BuyError");
			CSystemAlertManager.instance.OpenPopup(null, defaultMsg + "\n(" + code + ")");
		}

		CSystemWaitingBGCtrl.instance.HideWaitingBG ();
	}

	/// <summary>
	/// Builds new IAP data from AD_OFF (1 means removed) and HEART under the current GUID, saves it
	/// and replaces the cache. The ad shutdown branch runs only on the first update that sees
	/// ad-off while ads are still on, since it clears USING_AD.
	/// </summary>
	private void UpdateIApUserData(JSONClass responseData) 
	{
		int AD_OFF = responseData ["AD_OFF"].AsInt;
		int HEART = responseData ["HEART"].AsInt;

		CIAPUserData newUserIAPData = new CIAPUserData (UserData.guid, AD_OFF == 1, HEART);
		newUserIAPData.Save ();
		_userIAPData = newUserIAPData;

        // 대화창에서 유저 보유량 갱신
        if (CDieDialog.instance != null)
        {
            CDieDialog.instance.UpdateCoinCount();
        }

        // 광고 끄기 구매 상품 리턴
        if (CSystemConstant.USING_AD && newUserIAPData.isAdOff)
        {
            // 전체 비활성화
            CSystemConstant.USING_AD = false;
            if (CAdHazardManager.instance != null)
            {
                CAdHazardManager.instance.StopAllAds();
            }

            if (CIAPMainUICtrl.instance != null)
            {
                CIAPMainUICtrl.instance.ShowShopButton(newUserIAPData.isAdOff);
            }

            if ( CIAPShopUICtrl.instance != null)
            {
                CIAPShopUICtrl.instance.HideAdProduct();
            }
        }
	}

    /// <summary>
    /// Requests the resurrection coin use; confirmMethod runs on success and errorMethod on every
    /// failure path.
    /// </summary>
    public void IAPUseRCoin(System.Action confirmMethod, System.Action errorMethod) {

        string webServiceUrl = "/game/resurrection.php";

        _jsonForm.SetValues(UserData, webServiceUrl, JsonUtility.ToJson(_dataForm.SetTEXT(string.Empty)));

        StartCoroutine(CreateIAPUseCoinRequest(webServiceUrl, HandlerIAPUseRCoin, HanderIAPNetworkError, confirmMethod, errorMethod));
    }

    /// <summary>
    /// On a network error, errorMethod runs before the shared IAP error handler, which shows the
    /// popup and hides the waiting screen.
    /// </summary>
    IEnumerator CreateIAPUseCoinRequest(string webServiceUrl, HttpUserRcoinResponseHandler handler, HttpResponseErrorHandler errorHandler, System.Action confirm, System.Action errorMethod)
    {
        UnityWebRequest www = CommonHttpRequest(webServiceUrl, true, true);

        yield return www.Send();

        if (www.isError)
        {
            errorMethod();
            errorHandler(www.error);
        }
        else
        {
            handler(www.downloadHandler, confirm, errorMethod);
        }
        www.Dispose();
    }

    private void HandlerIAPUseRCoin(DownloadHandler downloadHandler, System.Action confirmMethod, System.Action errorMethod)
    {
        // Success needs the outer RESULT 1 and also an inner DATA RESULT of 1; the inner HEART
        // then becomes the stored coin count.
        JSONClass response = JSON.Parse(downloadHandler.text).AsObject as JSONClass;

        string RESULT = response["RESULT"];
        string DATA = response["DATA"];

        if (RESULT == "1")
        {
            JSONClass data = JSON.Parse(DATA).AsObject as JSONClass;
            int newState = data["RESULT"].AsInt;
            int newStateHeart = data["HEART"].AsInt;

            if (newState == 1)
            {
                UserIAPData.rcoinCount = newStateHeart;
                UserIAPData.Save();

                // 대화창에서 유저 보유량 갱신
                if (CDieDialog.instance != null)
                {
                    CDieDialog.instance.UpdateCoinCount();
                }

                confirmMethod();
            }
            else
            {
                errorMethod();
                CSystemAlertManager.instance.OpenPopupById("IAP_NetworkError");
            }

        }
        else
        {
            // An outer RESULT other than "1" fails the same way, so the caller can try again.
            errorMethod();
            CSystemAlertManager.instance.OpenPopupById("IAP_NetworkError");
        }
        // The waiting screen is hidden on every path.
        CSystemWaitingBGCtrl.instance.HideWaitingBG();
    }


    /**********************************
    **********************************
    * ERROR LOG 
    **********************************
    **********************************/
    public void SendErrorLog( string message )
    {
        // Posts the message to the debug endpoint; the reply is ignored and errors are only
        // logged, with no popup.
        string webServiceUrl = "/game/debug.php";

        _jsonForm.SetValues(UserData, webServiceUrl, JsonUtility.ToJson(_dataForm.SetTEXT( message )));
        StartCoroutine(CreateRequest(webServiceUrl, true, HandlerSendErrorLog, HanderNoAction));
    }

    private void HandlerSendErrorLog(DownloadHandler downloadHandler)
    {

    }

    /**********************************
     **********************************
     * DEFAULT ERROR HANDLER 
     **********************************
     **********************************/

    private void HanderNoAction(string error)
    {
        Debug.Log(error);
    }

    /// <summary>
    /// Used by the receipt and coin requests, so those flows hide the waiting screen even when the
    /// network fails.
    /// </summary>
    private void HanderIAPNetworkError(string error)
    {
        CSystemAlertManager.instance.OpenPopupById("IAP_NetworkError");
        Debug.Log(error);
        CSystemWaitingBGCtrl.instance.HideWaitingBG();
    }
}
