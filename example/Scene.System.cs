// The scene's shared objects: server connector, managers, the canvas with its menus and popups, the ads.
using PlatformerPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static partial class Scene
{
	/// <summary>
	/// Set in BuildSystem. The other builders parent their panels to it, so BuildSystem has to run
	/// before them.
	/// </summary>
	public static GameObject Canvas;

	public static Text MakeText(string name, GameObject parent)
	{
		return Make<Text>(name, parent);
	}

	/// <summary>
	/// Each button also gets an Image, which other builders read back, as the store button does.
	/// </summary>
	public static Button MakeButton(string name, GameObject parent)
	{
		Button button = Make<Button>(name, parent);
		Add<Image>(button.gameObject);
		return button;
	}

	/// <summary>
	/// Panels start inactive, so every menu and popup made this way is hidden until something opens
	/// it.
	/// </summary>
	public static GameObject MakePanel(string name, GameObject parent)
	{
		GameObject panel = Make(name, parent);
		Add<RectTransform>(panel);
		panel.SetActive(false);
		return panel;
	}

	// A button that opens a menu panel through the menu manager.
	public static CMenuOpener MakeMenuOpener(string name, GameObject parent, GameObject menu)
	{
		// The opener sits on a new button under the parent and keeps the panel in _menuObj.
		CMenuOpener opener = Add<CMenuOpener>(MakeButton(name, parent).gameObject);
		opener._menuObj = menu;
		return opener;
	}

	static partial void BuildSystem(GameObject root)
	{
		Make<EventSystem>("EventSystem", root);
		GameObject server = Make("Server", root);
		// The IAP shop lives on the same Server object and is linked to the connector; BuildShop
		// looks it up there by the Server name.
		Add<CDXDServerConnector>(server)._iapShop = Add<CIAPShop>(server);
		Make<CSocialManager>("Social", root);
		Make<CCloudDataManager>("Cloud", root);
		Make<CGameLoader>("GameLoader", root);
		GameObject counters = Make("Counters", root);
		Add<CTotalSaveCountManager>(counters);
		Add<CGameOverCountManager>(counters);
		Add<CPlayTimeManager>(counters);
		Add<CClearTimeManager>(counters);
		Make<TimeManager>("TimeManager", root);
		Make<AudioManager>("AudioManager", root);
		Make<LevelManager>("LevelManager", root);
		MusicPlayer music = Make<MusicPlayer>("Music", root);
		music.areaMusic = new AudioClip { name = "AreaTheme" };
		Make<CSceneLoader>("SceneLoader", root);
		Make<COneSourceSfxManager>("Sfx", root);
		Make<CAchievementManager>("Achievements", root);

		Canvas = Make("Canvas", root);
		Add<RectTransform>(Canvas);
		GameObject mainUI = Make("MainUI", Canvas);
		GameObject controller = Make("Controller", Canvas);
		// The common UI reference points at the Controller object, which BuildControls later
		// fills.
		Make<CCommonUIReference>("CommonUI", root)._controllerUI = controller;

		CMenuManager menus = Make<CMenuManager>("MenuManager", root);
		// The menu and popup managers each get their own background panel on the canvas, inactive
		// like every panel.
		menus._menuBackGround = MakePanel("MenuBG", Canvas);
		CMainButtonCtrl mainButtons = Make<CMainButtonCtrl>("MainButtons", mainUI);
		// Each main button opens its own panel; MapMenu, StatusMenu and PauseMenu are the names
		// other builders look up.
		mainButtons._mapButton = MakeMenuOpener("MapButton", mainUI, MakePanel("MapMenu", Canvas));
		mainButtons._statusButton = MakeMenuOpener("StatusButton", mainUI, MakePanel("StatusMenu", Canvas));
		mainButtons._pauseButton = MakeMenuOpener("PauseButton", mainUI, MakePanel("PauseMenu", Canvas));

		CPopupManager popups = Make<CPopupManager>("PopupManager", root);
		popups._popupBackGround = MakePanel("PopupBG", Canvas);
		// The alert and yes-no popups share one layout of panel, title and message, differing only
		// in one OK button against Yes and No buttons.
		CSystemAlertManager alert = Make<CSystemAlertManager>("Alert", root);
		alert._panel = MakePanel("AlertPanel", Canvas);
		alert._title = MakeText("AlertTitle", alert._panel);
		alert._message = MakeText("AlertMessage", alert._panel);
		alert._okButton = MakeButton("AlertOK", alert._panel);
		CSystemPopupManager yesNo = Make<CSystemPopupManager>("YesNo", root);
		yesNo._panel = MakePanel("YesNoPanel", Canvas);
		yesNo._title = MakeText("YesNoTitle", yesNo._panel);
		yesNo._message = MakeText("YesNoMessage", yesNo._panel);
		yesNo._yesButton = MakeButton("Yes", yesNo._panel);
		yesNo._noButton = MakeButton("No", yesNo._panel);
		// The message popup has no title, only its text and a close button.
		CMessagePopup message = Make<CMessagePopup>("MessagePopup", root);
		message._panel = MakePanel("MessagePanel", Canvas);
		message._message = MakeText("MessageText", message._panel);
		message._closeButton = MakeButton("MessageClose", message._panel);
		Make<CSystemWaitingBGCtrl>("Waiting", root)._waitingBGOBJ = MakePanel("WaitingBG", Canvas);

		GameObject ads = Make("Ads", root);
		CAdAdapterSelector selector = Add<CAdAdapterSelector>(ads);
		// Each ad adapter has its ready text in MainUI, not in the Ads object.
		selector._rewardAdAdapter = Make<CRewardAdAdapter>("RewardAd", ads);
		selector._rewardAdAdapter._rewardAdReadyText = MakeText("RewardAdText", mainUI);
		selector._skippableAdAdapter = Make<CSkippableAdAdapter>("SkippableAd", ads);
		selector._skippableAdAdapter._interstitialAdReadyText = MakeText("SkippableAdText", mainUI);
		Make<CAdHazardManager>("AdHazard", ads);
	}
}
