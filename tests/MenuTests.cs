// Menu stack, popup stack, pause menu and its kept volumes, scene fader, small UI parts.
using System;
using System.Collections.Generic;
using System.Linq;
using I2.Loc;
using PlatformerPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
	static CMenuManager Menus => CMenuManager.instance;
	static bool Paused => TimeManager.Instance.Paused;

	/// <summary>
	/// Closing the option menu returns to the pause menu with the background and pause kept.
	/// Closing the pause menu then empties the stack and unpauses.
	/// </summary>
	[Fact]
	public void PauseThenNestedMenuThenTwoClosesLeaveNothingAndTimeRunning()
	{
		Run("pointer click PauseButton");
		Run("pointer click OptionButton");
		Assert.True(Shown("PauseMenu") && Shown("OptionMenu") && Shown("MenuBG") && Paused);
		Assert.Equal("OptionMenu", Menus.TopMenu.name);
		Run("pointer click OptionClose");
		Assert.Equal("PauseMenu", Menus.TopMenu.name);
		Assert.True(Shown("MenuBG") && Paused);
		Run("pointer click PauseClose");
		Assert.False(Menus.HasOpenedMenu || Shown("PauseMenu") || Shown("MenuBG") || Paused);
		Assert.Null(Menus.TopMenu);
	}

	/// <summary>
	/// While the buttons are disabled, even a direct OnClick on the pause button must not open a
	/// menu. Turning them back on lets the map open.
	/// </summary>
	[Fact]
	public void MainButtonsTurnOffAndOnTogether()
	{
		CMainButtonCtrl.instance.SetInteractable(false);
		Assert.All(new[] { "MapButton", "StatusButton", "PauseButton" }, n => Assert.False(Get<Button>(n).interactable));
		Run("PauseButton OnClick");
		Assert.False(Menus.HasOpenedMenu);
		CMainButtonCtrl.instance.SetInteractable(true);
		Run("pointer click MapButton");
		Assert.Equal("MapMenu", Menus.TopMenu.name);
	}

	/// <summary>
	/// Opening the menu that is already on top only logs a message, so a single CloseMenu then
	/// clears everything and unpauses.
	/// </summary>
	[Fact]
	public void OpeningAnOpenMenuIsRefused()
	{
		Run("PauseButton OnClick");
		Assert.Contains("menu is opened - PauseMenu", Output(() => Run("PauseButton OnClick")));
		Run("MenuManager CloseMenu");
		Assert.False(Menus.HasOpenedMenu || Paused);
	}

	/// <summary>
	/// Opened straight from pause, the quit menu closes the pause menu with it and unpauses. Opened
	/// from the option menu, it closes the option menu and stops at the pause menu, which stays
	/// open and paused.
	/// </summary>
	[Theory]
	[InlineData("QuitButton", null)]
	[InlineData("OptionButton QuitButton", "PauseMenu")]
	public void FlaggedChildClosesParentsUpToAnUnflaggedOne(string openers, string left)
	{
		Run("PauseButton OnClick");
		foreach (string o in openers.Split(' ')) Run(o + " OnClick");
		Run("MenuManager CloseMenu");
		Assert.Equal(left, Menus.TopMenu?.name);
		Assert.False(Shown("QuitMenu") || Shown("OptionMenu"));
		Assert.Equal(left != null, Paused && Shown("MenuBG"));
	}

	/// <summary>
	/// The pointer down on MusicToggle changes the selection in between. Each CloseMenu must
	/// restore what was selected just before that menu opened, not the most recent selection.
	/// </summary>
	[Fact]
	public void ClosingRestoresTheSelectionFromBeforeEachOpen()
	{
		EventSystem.current.SetSelectedGameObject(Scene.Find("PauseButton"));
		Run("PauseButton OnClick");
		EventSystem.current.SetSelectedGameObject(Scene.Find("OptionButton"));
		Run("OptionButton OnClick");
		Run("pointer down MusicToggle");
		Run("MenuManager CloseMenu");
		Assert.Equal("OptionButton", EventSystem.current.currentSelectedGameObject.name);
		Run("MenuManager CloseMenu");
		Assert.Equal("PauseButton", EventSystem.current.currentSelectedGameObject.name);
	}

	/// <summary>
	/// The YesNo popup opens on top of the alert. Each ClosePopup removes only the top popup, and
	/// the shared background goes away once both are closed.
	/// </summary>
	[Fact]
	public void BackKeyClosesStackedPopupsInOrder()
	{
		Run("Alert OpenPopupById CloudLogin");
		Run("YesNo OpenPopupById none CloudSave true");
		Assert.True(Shown("PopupBG") && Shown("AlertPanel") && Shown("YesNoPanel"));
		Assert.Equal(ScriptLocalization.Get("Popup/CloudSave"), Text("YesNoMessage"));
		Run("PopupManager ClosePopup");
		Assert.True(Shown("AlertPanel") && Shown("PopupBG") && !Shown("YesNoPanel"));
		Run("PopupManager ClosePopup");
		Assert.False(Shown("AlertPanel") || Shown("PopupBG") || CPopupManager.instance.HasOpenedPopup);
	}

	/// <summary>
	/// Opened with closeable set to false, the popup stays open when the back key is used. Yes runs
	/// the task exactly once and closes both the panel and the background.
	/// </summary>
	[Fact]
	public void BackKeyLeavesANonCloseablePopupAndYesRunsItsTask()
	{
		int runs = 0;
		CSystemPopupManager.instance.OpenPopupById(() => runs++, "IAP_RCoinLeak", false);
		Run("PopupManager ClosePopup");
		Assert.True(Shown("YesNoPanel") && Shown("PopupBG"));
		Run("pointer click Yes");
		Assert.Equal(1, runs);
		Assert.False(Shown("YesNoPanel") || Shown("PopupBG"));
	}

	[Fact]
	public void MessagePopupShowsTextAndRunsCallbackOnClose()
	{
		bool closed = false;
		CMessagePopup.instance.ShowPopup("Saved", () => closed = true);
		Assert.Equal("Saved", Text("MessageText"));
		Run("pointer click MessageClose");
		Assert.True(closed && !Shown("MessagePanel"));
	}

	/// <summary>
	/// With music at 0 when the menu opens, MusicToggle starts off. The first pair of clicks gives
	/// music 0.5 and sfx 0, and the second pair returns to 0 and 1. After sfx is turned off again,
	/// the rebuilt scene plays at volume 0 and both toggles start off, so the volumes outlast
	/// Scene.Build.
	/// </summary>
	[Fact]
	public void TogglesStartFromSetAndKeepTheVolumes()
	{
		AudioManager audio = AudioManager.Instance;
		audio.MusicVolume = 0;
		Run("PauseButton OnClick");
		Run("OptionButton OnClick");
		Assert.False(Get<Toggle>("MusicToggle").isOn);
		Assert.True(Get<Toggle>("SfxToggle").isOn);
		Run("pointer click MusicToggle");
		Run("pointer click SfxToggle");
		Assert.Equal((0.5f, 0f), (audio.MusicVolume, audio.SfxVolume));
		Run("pointer click MusicToggle");
		Run("pointer click SfxToggle");
		Assert.Equal((0f, 1f), (audio.MusicVolume, audio.SfxVolume));
		Run("pointer click SfxToggle");
		Assert.Contains("Music plays AreaTheme at volume 0" + Environment.NewLine, Output(Scene.Build));
		Run("PauseButton OnClick");
		Run("OptionButton OnClick");
		Assert.False(Get<Toggle>("MusicToggle").isOn || Get<Toggle>("SfxToggle").isOn);
	}

	/// <summary>
	/// 93784 seconds is 26 hours (93600) plus 184 seconds, which is 3 minutes 4 seconds. The hours
	/// keep counting past 24 instead of rolling over into days.
	/// </summary>
	[Fact]
	public void PlayTimeFoldsDaysIntoHours()
	{
		PlayerPrefs.SetFloat("PlayTime", 93784);
		Scene.Build();
		Run("PauseButton OnClick");
		Assert.StartsWith("26 H  03 M  0", Text("PausePlayTime"));
	}

	/// <summary>
	/// A second LoadMainScene call during a load must not start another, so the output holds
	/// exactly one LoadScene line. At half a second the screen is mostly covered and the scene has
	/// not switched yet. By 1.5 seconds the scene is Main, and three seconds later the fader object
	/// is gone.
	/// </summary>
	[Fact]
	public void SceneLoadFadesOutLoadsThenFadesIn()
	{
		string output = Output(() =>
		{
			Run("SceneLoader LoadMainScene");
			Run("SceneLoader LoadMainScene");
			Engine.Run(0.5f);
			Assert.InRange(GUI.drawnColor.a, 0.5f, 1f);
			Assert.NotEqual("Main", SceneManager.GetActiveScene().name);
			Engine.Run(1f);
			Assert.Equal("Main", SceneManager.GetActiveScene().name);
			Engine.Run(3f);
		});
		Assert.Single(output.Split('\n'), l => l.StartsWith("LoadScene: Main"));
		Assert.Null(GameObject.Find("Fader"));
	}

	/// <summary>
	/// Each handler records whether alpha had reached its mark when the event fired, and four
	/// seconds at fadeDamp 3 covers the whole fade. fader == null uses Unity's overloaded equality,
	/// which is true once the object is destroyed.
	/// </summary>
	[Fact]
	public void FaderRaisesItsEventsInOrderThenDestroysItself()
	{
		List<string> events = new List<string>();
		CFader fader = new GameObject("TestFader").AddComponent<CFader>();
		fader.fadeDamp = 3;
		fader.endOfFadeOut += () => events.Add("out " + (fader.alpha >= 1));
		fader.midOfFadeIn += () => events.Add("mid " + (fader.alpha <= 0.75f));
		fader.endOfFadeIn += () => events.Add("in " + (fader.alpha <= 0));
		fader.start = true;
		Engine.Run(4);
		Assert.Equal(new[] { "out True", "mid True", "in True" }, events);
		Assert.True(fader == null);
	}

	[Fact]
	public void SmallPartsOpenSiteShareShowBadgeAndHideDevUI()
	{
		Run("PauseButton OnClick");
		string output = Output(() => { Run("pointer click CsSiteButton"); Run("pointer click PauseShareButton"); });
		Assert.Contains("OpenURL: " + CSystemConstant.WEB_CS_SITE_URL, output);
		// The share text must not be empty, or the Contains check below could pass on the bare
		// "Share: " prefix alone.
		Assert.NotEmpty(ScriptLocalization.Get("Popup/ShareText"));
		Assert.Contains("Share: " + ScriptLocalization.Get("Popup/ShareText"), output);
		Assert.Equal("StoreBadgeAndroid", Get<Image>("StoreButton").sprite.name);
		Assert.False(Shown("DevUIPanel"));
	}

	/// <summary>
	/// 0xAC00 to 0xD7A3 is the Unicode Hangul syllables block, so the title counts as Korean if it
	/// contains any character from that block. The system language is restored in finally so that a
	/// failed assertion does not change later tests.
	/// </summary>
	[Theory]
	[InlineData(SystemLanguage.English, false)]
	[InlineData(SystemLanguage.Korean, true)]
	public void KoreanOnlyObjectAndTextsFollowTheLanguage(SystemLanguage language, bool korean)
	{
		SystemLanguage old = Application.systemLanguage;
		Application.systemLanguage = language;
		try
		{
			Scene.Build();
			Run("PauseButton OnClick");
			Run("Alert OpenCloudLoginAlert");
			Assert.Equal(korean, Shown("KoreanOnlyNotice"));
			Assert.Equal(korean, Text("AlertTitle").Any(c => c >= 0xAC00 && c <= 0xD7A3));
		}
		finally { Application.systemLanguage = old; }
	}
}
