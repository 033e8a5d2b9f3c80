// The pause menu and its nested menus, the closers, the small UI parts and the dev UI switch.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scene
{
	static partial void BuildMenus(GameObject root)
	{
		GameObject pause = Find("PauseMenu");
		CPauseMenuCtrl pauseCtrl = Add<CPauseMenuCtrl>(pause);
		Text playTime = MakeText("PausePlayTime", pause);
		// The play-time text is handed to a controller on its own object.
		Add<CPlayTimeCtrl>(playTime.gameObject)._playTimeText = playTime;

		GameObject option = MakePanel("OptionMenu", Canvas);
		MakeMenuOpener("OptionButton", pause, option);
		pauseCtrl._musicToggle = Make<Toggle>("MusicToggle", option);
		// Both listeners drop the toggle's new value and call the matching handler with no
		// argument.
		pauseCtrl._musicToggle.onValueChanged.AddListener(on => pauseCtrl.OnToggleMusicVolume());
		pauseCtrl._sfxToggle = Make<Toggle>("SfxToggle", option);
		pauseCtrl._sfxToggle.onValueChanged.AddListener(on => pauseCtrl.OnToggleSfxVolume());
		Add<CMenuCloser>(MakeButton("OptionClose", option).gameObject);

		// Quitting to the main scene closes the quit menu and, through isCloseParent, the pause menu under it.
		GameObject quit = MakePanel("QuitMenu", Canvas);
		MakeMenuOpener("QuitButton", pause, quit).isCloseParent = true;
		Button toMain = MakeButton("QuitToMain", quit);
		// QuitToMain carries both a CMenuCloser and a click listener. CSceneLoader.instance is
		// read only at click time, not while the scene is built.
		Add<CMenuCloser>(toMain.gameObject);
		toMain.onClick.AddListener(() => CSceneLoader.instance.LoadMainScene());
		Add<CMenuCloser>(MakeButton("QuitCancel", quit).gameObject);

		Button close = MakeButton("PauseClose", pause);
		Add<RectTransform>(close.gameObject);
		// The pause menu's close button gets a RectTransform and CMenuCloserUltimate instead of
		// CMenuCloser.
		Add<CMenuCloserUltimate>(close.gameObject);

		Button cs = MakeButton("CsSiteButton", pause);
		// Add returns the new component, so its method is bound as the click listener in one
		// expression; the share button is wired the same way.
		cs.onClick.AddListener(Add<COpenCsSite>(cs.gameObject).MoveToCSWebSite);
		Button share = MakeButton("PauseShareButton", pause);
		share.onClick.AddListener(Add<CShareButton>(share.gameObject).OnClickButton);
		Text korean = MakeText("KoreanOnlyNotice", pause);
		korean.text = "한국어 공식 카페";
		Add<CEnabledOnlyInKorean>(korean.gameObject);
		Button store = MakeButton("StoreButton", pause);
		CPlatformImageButton platform = Add<CPlatformImageButton>(store.gameObject);
		// The store button's Image is the one MakeButton added.
		platform._uiImage = store.GetComponent<Image>();
		platform._androidImage = MakeSprite("StoreBadgeAndroid");
		platform._iosImage = MakeSprite("StoreBadgeIOS");

		GameObject devUI = Make("DevUIPanel", Canvas);
		MakeText("DevUILabel", devUI).text = "DEV";
		// The controller lives on its own object beside DevUIPanel, not inside it, so deactivating
		// the panel leaves the controller's object active.
		Make<CDevUICtrl>("DevUICtrl", Canvas)._devUI = devUI;
	}
}
