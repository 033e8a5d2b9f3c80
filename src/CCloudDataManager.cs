/*
 * Each call shows the waiting screen, stores a completion handler on CDXDServerConnector and only
 * then starts the request. Every handler records the server's REGDATE as the last saved time. A
 * successful load replaces the local play data and, when not in the main scene, reloads the game.
 * The panel registered by LoadCloudAtEnableDataPopup is refreshed when the date changes while it
 * is shown.
 */
using System;
using System.Globalization;
using UnityEngine;
using PlatformerPro;

public class CCloudDataManager : MonoBehaviour
{
    public static CCloudDataManager Instance;

    public bool _isSetLastSavedDateTime;
    public DateTime _lastSavedDateTime;

    CPauseDataMenuCtrl _panel;

    void Awake()
    {
        Instance = this;
    }

    public void SaveCloud()
    {
        CDXDServerConnector connector = CDXDServerConnector.instance;
        CSystemWaitingBGCtrl.instance.ShowWaitingBG();
        // The handler is set before Save so that a quick reply still finds it.
        connector._saveHandler = () => SetLastSavedDate(connector._regdate);
        connector.Save(CGameLoader.PlayDataXml);
    }

    public void LoadCloud(bool inMain)
    {
        CDXDServerConnector connector = CDXDServerConnector.instance;
        CSystemWaitingBGCtrl.instance.ShowWaitingBG();
        connector._loadHandler = () =>
        {
            // Cleared first so that the handler runs once per LoadCloud.
            connector._loadHandler = null;
            SetLastSavedDate(connector._regdate);
            if (!CGameLoader.SetPlayDataXml(connector._serverXml))
            {
                CSystemAlertManager.instance.OpenPopupById("CloudLoadFail");
                return;
            }
            CSystemAlertManager.instance.OpenPopupById("CloudLoadSuccess");
            if (!inMain && CGameLoader.instance)
                CGameLoader.instance.LoadGame();
        };
        connector.OnLoad();
    }

    // Asks the server for the last cloud save date only: no waiting screen, no popup, local data untouched.
    public void LoadCloudAtEnableDataPopup(CPauseDataMenuCtrl panel)
    {
        _panel = panel;
        CUserLinkData user = CDXDServerConnector.instance.UserData;
        if (user != null && user.isLink)
            CDXDServerConnector.instance.LoadSavedDate(SetLastSavedDate);
    }

    // REGDATE is "yyyy-MM-dd HH:mm:ss" in UTC.
    void SetLastSavedDate(string regdate)
    {
        // If parsing fails, the flag turns false and _lastSavedDateTime holds DateTime's default
        // value.
        _isSetLastSavedDateTime = DateTime.TryParseExact(regdate, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture,
            DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out _lastSavedDateTime);
        if (_panel && _panel.gameObject.activeInHierarchy)
            _panel.UpdateLastSavedDateText();
    }
}
