/*
 * Fills a pause data panel each time it is enabled: save and game-over counts, play and clear
 * times, the last cloud save date and the linked account id. It also sets whether the cloud
 * buttons can be used, based on local and cloud state. The cloud save handler and the main-menu
 * load handler ask for confirmation through CSystemPopupManager and run the request only on yes.
 * Without a linked account they show a login alert instead. The isLoading flag, which is cleared
 * on disable, keeps repeated taps from stacking prompts while a popup or the waiting background is
 * still active.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class CPauseDataMenuCtrl : MonoBehaviour
{
    #region fields
    public Text _totalSave;
    public Text _gameOver;
    public Text _playTimeText;
    public Text _clearTimeText;
    public Text _telsavioGuidText;
    public Text _lastSavedDateText;
    public Button _cloudSaveButton;
    public Button _cloudLoadButton;
    #endregion

    #region methods

    void UpdateGUIDText()
    {
        CUserLinkData userLinkData = CDXDServerConnector.instance.UserData;
        // A missing user record and a guid of 0 both count as unlinked, so the label shows the
        // fixed text instead of an id.
        if (userLinkData != null && userLinkData.guid != 0)
        {
            _telsavioGuidText.text = userLinkData.guid.ToString();
        }
        else
        {
            _telsavioGuidText.text = "NOT LINK";
        }
    }

    /// <summary>
    /// Blocks repeated cloud save or load prompts while a prompt is open or its request is under way.
    /// </summary>
    private bool isLoading = false;
    void OnEnable()
    {
        _totalSave.text = CTotalSaveCountManager.instance.SaveCount.ToString();
        _gameOver.text = CGameOverCountManager.instance.GameOverCount.ToString();

        if (CPlayTimeManager.instance)
        {
            TimeSpan timeSpan = TimeSpan.FromSeconds(CPlayTimeManager.instance.PlayTime);
            // Hours include whole days so that long sessions do not wrap: 90061 seconds is 1 day
            // 1:01:01, shown as 25 H 01 M 01 S.
            _playTimeText.text = string.Format("{0:D2} H   {1:D2} M   {2:D2} S", (timeSpan.Days * 24) + timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
        }
        if (CClearTimeManager.instance)
        {
            // A clear time of exactly zero is written as fixed zeros instead of being formatted.
            if (CClearTimeManager.instance.ClearTime == 0.0f)
            {
                _clearTimeText.text = string.Format("00 H   00 M   00 S");
            }
            else
            {
                TimeSpan timeSpan = TimeSpan.FromSeconds(CClearTimeManager.instance.ClearTime);
                _clearTimeText.text = string.Format("{0:D2} H   {1:D2} M   {2:D2} S", (timeSpan.Days * 24) + timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
            }
        }

        // Cloud save can be clicked only when local play data exists, and its state is set only if
        // both the loader and the button are present.
        if (PlatformerPro.CGameLoader.instance && _cloudSaveButton != null)
        {
            _cloudSaveButton.interactable = PlatformerPro.CGameLoader.instance.HasPlayData();
        }

        if (CSocialManager.instance) CSocialManager.instance.Init();

        CCloudDataManager.Instance.LoadCloudAtEnableDataPopup(this);

        UpdateLastSavedDateText();
        UpdateGUIDText();
    }

    public void UpdateLastSavedDateText()
    {
        // Cloud load is enabled only once a last saved date has been set, and that date is
        // converted to local time for display.
        if (CCloudDataManager.Instance._isSetLastSavedDateTime)
        {
            _lastSavedDateText.text = GetText("Popup/LastSaveDate") + CCloudDataManager.Instance._lastSavedDateTime.ToLocalTime().ToString();
            _cloudLoadButton.interactable = true;
        }
        else
        {
            _lastSavedDateText.text = GetText("Popup/LastSaveDate") + GetText("Popup/NoSaveHistory");
            _cloudLoadButton.interactable = false;
        }

    }

    /// <summary>
    /// Looks up a localization key. A missing entry logs an error and gives a dash, so the label
    /// never receives null.
    /// </summary>
    protected string GetText(string src)
    {
        string translation = I2.Loc.ScriptLocalization.Get(src);
        if (translation == null)
        {
            Debug.LogError("text is null. QuestType =[" + src + "]");
            return "-";
        }
        return translation;
    }

    void OnDisable()
    {
        // Clearing the flag on disable lets the next opening of the panel start unblocked.
        isLoading = false;
    }

    public void OnCloudSave()
    {
        // A prompt that was closed, or a request that has ended, no longer blocks the next one.
        isLoading = isLoading && (CSystemPopupManager.instance._panel.activeSelf || CSystemWaitingBGCtrl.instance._waitingBGOBJ.activeSelf);
        // Either a repeated tap while loading, missing user data or a missing link leads to the login alert.
        if (CDXDServerConnector.instance.UserData != null && CDXDServerConnector.instance.UserData.isLink && !isLoading)
        {
            // Set before the prompt opens. The next call clears it again only after both the popup
            // panel and the waiting background are inactive.
            isLoading = true;
            // SaveCloud runs only inside the yes callback, so nothing is sent until the user
            // confirms.
            CSystemPopupManager.instance.OpenPopupById(new CSystemPopupManager.YesButtonTask(() =>
            {
                CCloudDataManager.Instance.SaveCloud();
            }),
            "CloudSave",
            true);
        }
        else
        {
            CSystemAlertManager.instance.OpenCloudLoginAlert();
        }
    }

    public void OnCloudLoad_InMain()
    {
        // A prompt that was closed, or a request that has ended, no longer blocks the next one.
        isLoading = isLoading && (CSystemPopupManager.instance._panel.activeSelf || CSystemWaitingBGCtrl.instance._waitingBGOBJ.activeSelf);
        if (CDXDServerConnector.instance.UserData != null && CDXDServerConnector.instance.UserData.isLink && !isLoading)
        {
            isLoading = true;
            CSystemPopupManager.instance.OpenPopupById(new CSystemPopupManager.YesButtonTask(() =>
            {
                // Passes true here, while OnCloudLoad_InGame passes false for the same request.
                CCloudDataManager.Instance.LoadCloud(true);
            }),
            "CloudLoad",
             true);
        }
        else
        {
            CSystemAlertManager.instance.OpenCloudLoginAlert();
        }
    }

    /// <summary>
    /// Unlike the main-menu version, this one has no isLoading guard, so each tap while linked
    /// opens a new prompt.
    /// </summary>
    public void OnCloudLoad_InGame()
    {
        if (CDXDServerConnector.instance.UserData != null && CDXDServerConnector.instance.UserData.isLink)
        {
            CSystemPopupManager.instance.OpenPopupById(new CSystemPopupManager.YesButtonTask(() =>
            {
                CCloudDataManager.Instance.LoadCloud(false);
            }),
            "CloudLoad",
             true);
        }
        else
        {
            CSystemAlertManager.instance.OpenCloudLoginAlert();
        }
    }

    

    #endregion
}
