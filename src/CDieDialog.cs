/*
 * Drives the game-over dialog for one CDieEventHandler. ShowDieDialog drops in the game-over image
 * with a bounce that ignores time scale, and the panel only opens when that animation completes.
 * The panel offers loading the last save, returning to the main scene, reviving after a rewarded
 * ad, or reviving with a coin. Every action shares isLoadingScene so a second tap does nothing.
 * The flag is cleared on each show and on a network error.
 */
using UnityEngine;
using System.Collections;
using PlatformerPro;
using UnityEngine.UI;
using I2.Loc;
using System.Collections.Generic;

public class CDieDialog : MonoBehaviour
{
    private const string TIP_CATEGOTY_NAME = "Tip"; 

    public static CDieDialog instance;

	public GameObject _dialogPanel;

	protected CDieEventHandler _dieEventHandler;

    public GameObject _image_gameover;

    public GameObject _AdButton;
    public Button _LoadButton;
    public Text _tipText;
    public Text _coinCount;
	public GameObject _shopButtonObj;

	private bool isLoadingScene;

    protected CAdAdapter _adAdapter;

    protected List<string> _tipTermList;

	// Use this for initialization
	void Awake()
	{
		instance = this;
	}
	
	void Start()
	{
		// Stays disabled until ShowDieDialog checks whether there is saved play data.
		_LoadButton.interactable = false;

        _adAdapter = CAdAdapterSelector.Instance.SelectAdType(CAdAdapterSelector.AdAdapterType.REWARD);

        // Tip terms are fetched once and reused for every later death.
        if(_tipTermList == null)
            _tipTermList = LocalizationManager.GetTermsList(TIP_CATEGOTY_NAME);
	}

	public void HideDidDialog()
    {
        _dialogPanel.SetActive(false);

        _image_gameover.SetActive(false);
    }

    public void ShowDieDialog(CDieEventHandler handler)
    {
        // Clears the guard left set by the previous death so the buttons respond again.
        isLoadingScene = false;

        SetTipText();

        _LoadButton.interactable = PlatformerPro.CGameLoader.instance.HasPlayData();

		_dieEventHandler = handler;

        _image_gameover.SetActive(true);

        Vector3 destinationPosition = new Vector3(_image_gameover.transform.position.x, _image_gameover.transform.position.y + 100f, 0f);

        // MoveFrom starts the image 100 units higher and drops it back to its current position.
        // ignoretimescale keeps it moving while time is slowed.
        iTween.MoveFrom(_image_gameover, iTween.Hash("position", destinationPosition,
                                                     "easeType", "easeOutBounce",
                                                     "ignoretimescale", true,
                                                     "time", 1.0f, 
                                                     "oncomplete", "OnCompleteGameOverAnimation",
                                                     "oncompletetarget", gameObject));

        UpdateCoinCount();

        // While any boss lock is enabled, the ad-revive and shop buttons are hidden.
        if (CBossLock.EnableCount > 0)
        {
            _AdButton.SetActive(false);
			_shopButtonObj.SetActive(false);
		}
        else
        {
            StartCoroutine(WaitAdReady());
            _AdButton.SetActive(true);
			_shopButtonObj.SetActive(true);
        }
    }

    void SetTipText()
    {
        if (_tipTermList == null)
            return;

        int index = Random.Range(0, _tipTermList.Count);
        string term = I2.Loc.ScriptLocalization.Get(_tipTermList[index]);
        // An empty localization result keeps the previous tip instead of blanking the text.
        if (!string.IsNullOrEmpty(term))
        {
            _tipText.text = term;
        }
    }
    
    /// <summary>
    /// Keeps the ad button disabled and polls the adapter every 0.3 seconds until an ad is ready.
    /// </summary>
    IEnumerator WaitAdReady()
    {
        _AdButton.GetComponent<Button>().interactable = false;

        while(!_adAdapter.isReady())
        {
            yield return new WaitForSeconds(0.3f);
        }

        _AdButton.GetComponent<Button>().interactable = true;
    }

    void OnCompleteGameOverAnimation()
    {
		_dialogPanel.SetActive(true);
    }

    public void OnLoadFromSavePoint()
	{
        if(!isLoadingScene)
        {
            // Time scale is restored before leaving, since the death sequence slows time.
            Time.timeScale = 1f;
            CGameLoader.instance.LoadGameWhenDie();
            isLoadingScene = true;
        }			
	}

	public void OnGoToMain()
	{
        if (!isLoadingScene)
        {
            Time.timeScale = 1f;
            CSceneLoader.instance.LoadMainScene();
            isLoadingScene = true;
        }
	}

	public void OnPlayAdAndRevive()
	{
        if (!isLoadingScene)
        {
            Time.timeScale = 1f;

            // The callback is assigned before ShowAd so the revive runs when the ad completes.
            _adAdapter.OnCompleteAd = RevieCharacter;
            _adAdapter.ShowAd();

            isLoadingScene = true;
        }
	}

    public void RevieCharacter()
    {
        Time.timeScale = 1f;
        _dieEventHandler.ReviveCharacter();
    }

    public void OnUseCoinAndRevive()
    {
        if (!isLoadingScene)
        {
            if (CDXDServerConnector.instance.UserIAPData.rcoinCount > 0)
            {
                // Spends one coin on the server, passing RevieCharacter and NetworkError as the
                // two callbacks.
                CDXDServerConnector.instance.IAPUseRCoin(RevieCharacter, NetworkError);

                isLoadingScene = true;
            }
            else
            {
                // With no coins, a popup offers the in-app purchase menu instead. The guard stays
                // clear, so the player can try again after buying.
                CSystemPopupManager.YesButtonTask task = (() => {
                    CIAPShopUICtrl.instance.OpenIapMenu();
                });

                CSystemPopupManager.instance.OpenPopupById(task, "IAP_RCoinLeak", false);
            }
        }
    }

	public void NetworkError()
	{
        // Reopens the dialog's buttons so the player can retry after the login alert.
        isLoadingScene = false;
        CSystemAlertManager.instance.OpenCloudLoginAlert();
	}

    public void UpdateCoinCount()
    {
        _coinCount.text = CDXDServerConnector.instance.UserIAPData.rcoinCount.ToString();
    }
}
