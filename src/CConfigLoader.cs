/*
 * At Start, a coroutine fetches init/config.php from the server prefix, parses the JSON reply, and
 * copies IS_AD, APP_URL and IMG_URL into the public fields.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;
using I2.Loc.SimpleJSON;

// Reads the promotion settings from the server's config, then marks the config loaded.
public class CConfigLoader : MonoBehaviour
{
    public static CConfigLoader _instance;

    public string _isAd;
    public string _appUrl;
    public string _imgUrl;

    void Awake()
    {
        _instance = this;
    }

    void Start()
    {
        StartCoroutine(LoadConfig());
    }

    IEnumerator LoadConfig()
    {
        UnityWebRequest www = UnityWebRequest.Get(CSystemConstant.WEB_SERVER_URL_PREFIX + "/init/config.php");
        yield return www.Send();
        if (www.isError)
        {
            Debug.LogWarning("config error: " + www.error);
        }
        else
        {
            JSONNode response = JSON.Parse(www.downloadHandler.text);
            _isAd = response["IS_AD"];
            _appUrl = response["APP_URL"];
            _imgUrl = response["IMG_URL"];
        }
        // Set after a failed request as well, so code waiting on the flag carries on with the
        // fields unset.
        CSystemConstant.IS_LOAD_SERVER_CONFIG = true;
        www.Dispose();
    }
}
