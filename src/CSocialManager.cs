using System.Collections;
using UnityEngine;

public class CSocialManager : MonoBehaviour
{
    public static CSocialManager instance;

    bool _signingIn;
    bool _creating;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        Init();
    }

    // Called again from the data panel; a sign-in or an account creation already under way is not repeated,
    // so overlapping calls cannot create two accounts.
    public void Init()
    {
        if (_signingIn || _creating)
            return;
        _signingIn = true;
        Social.localUser.Authenticate(success =>
        {
            _signingIn = false;
            CDXDServerConnector connector = CDXDServerConnector.instance;
            if (success)
                connector._social_Id = Social.localUser.id;

            if (CUserLinkData.isNotValid(connector.UserData))
                StartCoroutine(Create(connector));
            else if (success && !connector.UserData.isLink)
                connector.OnLink();
            else
                connector.LoadIAPShop();
        });
    }

    // Holds off further creations until the account is saved, or for a while when the request failed.
    IEnumerator Create(CDXDServerConnector connector)
    {
        _creating = true;
        connector.OnCreate();
        for (float t = 0f; t < 30f && (connector.UserData == null || connector.UserData.guid == 0); t += Time.unscaledDeltaTime)
            yield return null;
        _creating = false;
    }
}
