// Account, data panel, cloud save and load with their failures, config and logs reaching the stand-in server.
using System;
using PlatformerPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CloudTests : SceneTest
{
	internal static CDXDServerConnector Server => CDXDServerConnector.instance;
	internal static string Term(string id) => CSystemAlertManager.Term("Popup/" + id);

	/// <summary>
	/// Saves at A2_Save1 first so the data panel has one local save to count and cloud save is
	/// enabled. It then opens the panel through the pause menu and waits half a second for it to
	/// fill.
	/// </summary>
	internal static void SaveAndOpenData()
	{
		Run("GameLoader Save A2_Save1");
		Run("PauseButton OnClick");
		Run("DataButton OnClick");
		Wait(0.5f);
	}

	/// <summary>
	/// Clicks a panel button, accepts the YesNo confirmation, then waits long enough for the server
	/// round trip.
	/// </summary>
	static void Confirm(string button, float seconds)
	{
		Run("pointer click " + button);
		Run("pointer click Yes");
		Wait(seconds);
	}

	[Fact]
	public void DataPanelShowsCountsAndGuidAndEnablesButtonsByTheData()
	{
		SaveAndOpenData();
		Assert.Equal("1", Text("TotalSaveText"));
		Assert.Equal("0", Text("GameOverText"));
		Assert.Equal("00 H   00 M   00 S", Text("ClearTimeText"));
		Assert.Equal(Server.UserData.guid.ToString(), Text("GuidText"));
		Assert.EndsWith(Term("NoSaveHistory"), Text("LastSavedText"));
		Assert.True(Get<Button>("CloudSaveButton").interactable);
		Assert.False(Get<Button>("CloudLoadButton").interactable);
	}

	/// <summary>
	/// After the cloud save, seven arrows are used and a new local save is made at A2_Save3. The
	/// cloud load must bring back the A2_Save1 save point, 10 arrows and the hero's position at
	/// that save sign.
	/// </summary>
	[Fact]
	public void CloudSaveThenLocalChangeThenCloudLoadBringsTheSavedDataBack()
	{
		SaveAndOpenData();
		Confirm("CloudSaveButton", 1);
		Assert.Equal(Term("CloudSaveSuccess"), Text("AlertMessage"));
		Assert.True(Get<Button>("CloudLoadButton").interactable);
		Run("Alert Close");
		Run("Hero ConsumeItem Arrow 7");
		Run("GameLoader Save A2_Save3");
		Confirm("CloudLoadButton", 3);
		Assert.Equal(Term("CloudLoadSuccess"), Text("AlertMessage"));
		Assert.Contains("<SavePoint>A2_Save1</SavePoint>", CGameLoader.PlayDataXml);
		Assert.Equal(10, Scene.Hero.GetComponent<ItemManager>().ItemCount("Arrow"));
		Assert.Equal(Scene.Find("Area2_Prison-A2_Save1").transform.position, Scene.Hero.transform.position);
	}

	// Unreachable server (save and load), and a load when the server holds no save.
	[Theory]
	[InlineData("http://127.0.0.1:1", "OnCloudSave", "CloudSaveFail")]
	[InlineData("http://127.0.0.1:1", "OnCloudLoad_InGame", "CloudLoadFail")]
	[InlineData(null, "OnCloudLoad_InGame", "CloudLoadFail")]
	public void FailedCloudRequestShowsTheFailurePopupAndHidesTheWaitingScreen(string url, string method, string popup)
	{
		// Port 1 on the loopback address refuses connections, and the null case leaves the server
		// URL as it was. The panel method is called directly and Yes is pressed through the popup
		// manager. The waiting screen must be up before the one-second wait and hidden after it,
		// and the local play data must not change.
		Run("GameLoader Save A2_Save1");
		string xml = CGameLoader.PlayDataXml;
		if (url != null) CSystemConstant.WEB_SERVER_URL_PREFIX = url;
		Run("DataPanel " + method);
		Get<CSystemPopupManager>("YesNo").OnYes();
		Assert.True(Scene.Find("WaitingBG").activeSelf);
		Wait(1);
		Assert.False(Scene.Find("WaitingBG").activeSelf);
		Assert.Equal(Term(popup), Text("AlertMessage"));
		Assert.Equal(xml, CGameLoader.PlayDataXml);
	}

	[Fact]
	public void ConfigSaveLogAndErrorLogReachTheServer()
	{
		string output = Output(() =>
		{
			Run("Server OnConfig");
			Run("Server SaveLog reached-A2");
			Run("Server SendErrorLog crash-in-dialog");
			Wait(1);
		});
		// Spaces on both sides make the pattern match the whole guid, not a longer number that
		// happens to contain it.
		string guid = " " + Server.UserData.guid + " ";
		Assert.Contains("GG_VERSION = 1", output);
		Assert.Matches("save_log.php: .*" + guid + "reached-A2", output);
		Assert.Matches("debug.php: .*" + guid + "crash-in-dialog", output);
	}

	/// <summary>
	/// Starts a save and a shop load back to back without waiting between them. Both must finish:
	/// the shop load sets _regdate and the save still shows its success alert.
	/// </summary>
	[Fact]
	public void OverlappingRequestsEachGetTheirOwnAnswer()
	{
		Run("GameLoader Save A2_Save1");
		Server.Save(CGameLoader.PlayDataXml);
		Server.LoadIAPShop();
		Wait(1);
		Assert.NotNull(Server._regdate);
		Assert.Equal(Term("CloudSaveSuccess"), Text("AlertMessage"));
	}
}

public class CloudSignedOutTests : SceneTest
{
	public CloudSignedOutTests() : base("") {}

	[Fact]
	public void AccountIsCreatedOnceAndReusedOnTheNextRun()
	{
		// Takes the account made by the first build. The rebuild must reuse the same guid and
		// token instead of creating a new account.
		CUserLinkData user = CloudTests.Server.UserData;
		Assert.False(CUserLinkData.isNotValid(user));
		Assert.False(user.isLink);
		Scene.Build();
		Assert.Equal(user.guid, CloudTests.Server.UserData.guid);
		Assert.Equal(user.token, CloudTests.Server.UserData.token);
	}

	[Fact]
	public void PlayerNotSignedInGetsTheLoginAlert()
	{
		// A new account that is not linked gets the login alert, and no YesNo confirmation opens.
		CloudTests.SaveAndOpenData();
		Run("pointer click CloudSaveButton");
		Assert.Equal(CloudTests.Term("CloudLogin"), Text("AlertMessage"));
		Assert.False(Scene.Find("YesNoPanel").activeSelf);

		// No account at all, as when the server was down on the first run.
		Application.persistentDataPath += "-none";
		CloudTests.Server.UserData = null;
		// Each pass closes the previous alert first, so Shown checks the alert opened by this
		// method.
		foreach (string method in new[] { "OnCloudSave", "OnCloudLoad_InMain", "OnCloudLoad_InGame" })
		{
			Run("Alert Close");
			Run("DataPanel " + method);
			Assert.True(Shown("AlertPanel"));
		}
	}

	/// <summary>
	/// The owner's account is created under its own data path with the signed-in id set. The
	/// variable is still set when the test switches back to its own path, so the second build signs
	/// in with the same id. It must switch to the owner's guid and mark the account as linked.
	/// </summary>
	[Fact]
	public void SigningInWithAnIdThatHasAnAccountSwitchesToThatAccount()
	{
		string mine = Application.persistentDataPath;
		Application.persistentDataPath = mine + "-owner";
		Environment.SetEnvironmentVariable("GAME_SIGNED_IN_ID", "owner");
		Scene.Build();
		int owner = CloudTests.Server.UserData.guid;
		Application.persistentDataPath = mine;
		Scene.Build();
		Assert.Equal(owner, CloudTests.Server.UserData.guid);
		Assert.True(CloudTests.Server.UserData.isLink);
	}
}
