// Shop list and purchases, death and the die dialog's revives, ads.
using System;
using System.Linq;
using EasyMobile;
using I2.Loc;
using PlatformerPro;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ShopDeathTests : SceneTest
{
	// A new account per test, so hearts bought in one test stay out of the others.
	public ShopDeathTests() : base(Fresh()) {}

	/// <summary>
	/// This runs as the argument to the base constructor, so the boss-lock count is cleared before
	/// the scene is built.
	/// </summary>
	static string Fresh()
	{
		CBossLock.EnableCount = 0;
		return "shop-" + Guid.NewGuid().ToString("N");
	}

	static CharacterHealthV2 Health => Get<CharacterHealthV2>("Hero");

	/// <summary>
	/// The 3.5 seconds match the 1 s plus 2.5 s after which the death test first sees the die
	/// panel.
	/// </summary>
	static void Die()
	{
		Run("Hero Kill");
		Wait(3.5f);
	}

	static void Buy(int product)
	{
		// Both billing and receipts are marked paid, so the purchase goes through; the product
		// number selects a ShopProduct button.
		BillingStandIn.Paid = true;
		Environment.SetEnvironmentVariable("GAME_RECEIPTS_PAID", "1");
		Run("ShopUI OpenIapMenu");
		Run("pointer click ShopProduct" + product);
		Wait(1);
	}

	[Fact]
	public void ShopListArrivesAndReplacesLocalHearts()
	{
		// The local record holds non-default values, so the asserts below show that the server's
		// data replaces them once the shop list has loaded.
		new CIAPUserData(0, true, 7).Save();
		Run("Server LoadIAPShop");
		Wait(1);
		Assert.Equal(new[] { 1, 2, 3, 4 }, Get<CIAPShop>("Server")._serverProducts.Select(p => p.ID));
		Assert.Equal(0, CIAPUserData.Load().rcoinCount);
		Assert.False(CIAPUserData.Load().isAdOff);
		Assert.Equal("0", Text("DieCoinCount"));
	}

	[Theory]
	[InlineData(false, "Popup/IAP_BuyFail")]
	[InlineData(true, "Popup/IAP_BuyError")]
	public void PurchaseFailsUnpaidOrWhenTheServerRefusesTheReceipt(bool billingPaid, string term)
	{
		// Unpaid billing gives BuyFail; paid billing with GAME_RECEIPTS_PAID left null by the base
		// gives BuyError, whose message ends in ")". In both cases nothing is confirmed.
		BillingStandIn.Paid = billingPaid;
		int confirmed = BillingStandIn.ConfirmedCount;
		Run("ShopUI OpenIapMenu");
		Run("pointer click ShopProduct1");
		Wait(1);
		Assert.True(Shown("AlertPanel"));
		Assert.StartsWith(ScriptLocalization.Get(term), Text("AlertMessage"));
		Assert.Equal(billingPaid, Text("AlertMessage").EndsWith(")"));
		Assert.Equal(confirmed, BillingStandIn.ConfirmedCount);
		Assert.Equal("0", Text("DieCoinCount"));
	}

	[Fact]
	public void PaidAdOffStopsAdsShowsShopButtonAndHidesAdProduct()
	{
		int confirmed = BillingStandIn.ConfirmedCount;
		// The shop button stays hidden until the ad-off product is bought.
		Assert.False(Shown("ShopButton"));
		Buy(4);
		Assert.Equal(confirmed + 1, BillingStandIn.ConfirmedCount);
		Assert.True(CIAPUserData.Load().isAdOff);
		Assert.False(CSystemConstant.USING_AD);
		Assert.False(Get<CAdHazardManager>("AdHazard").enabled);
		Assert.True(Shown("ShopButton"));
		Assert.False(Shown("ShopProduct4"));
		Assert.True(Shown("ShopProduct1"));
	}

	[Fact]
	public void DeathOpensDialogAfterFadesAndAdRevivesWhereItDied()
	{
		// The hero is placed at a known point so the revive position can be compared with it.
		Scene.Hero.transform.position = new Vector3(5, 2, 0);
		Run("Hero Kill");
		Wait(1);
		Assert.True(Shown("DeathBG"));
		Assert.False(Shown("MainUI") || Shown("Controller") || Shown("DiePanel"));
		Wait(2.5f);
		Assert.True(Shown("DiePanel"));
		Assert.Equal(0f, Time.timeScale);
		Assert.Contains(Text("DieTip"), LocalizationManager.GetTermsList("Tip").Select(ScriptLocalization.Get));
		Assert.Equal("0", Text("DieCoinCount"));
		Assert.False(Get<Button>("DieLoadButton").interactable);
		Assert.True(Get<Button>("DieAdButton").interactable);
		// After the fades the hero has been moved, so the ad revive must restore the death point.
		Assert.NotEqual(new Vector3(5, 2, 0), Scene.Hero.transform.position);

		Run("pointer click DieAdButton");
		Assert.Equal(new Vector3(5, 2, 0), Scene.Hero.transform.position);
		Assert.Equal(100, Health.CurrentHealth);
		Assert.True(Shown("MainUI") && Shown("Controller"));
		Assert.Equal(1f, Get<Image>("HpBarFill").fillAmount);
		Assert.False(Shown("DiePanel") || Shown("DeathBG"));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void HeartReviveSpendsOneOnTheServerOncePerDialog()
	{
		// Buying product 1 gives 5 hearts. Of the two quick clicks only one is spent (5 to 4), and
		// a second death spends again (4 to 3).
		Buy(1);
		Assert.Equal("5", Text("DieCoinCount"));
		Run("MenuManager CloseMenu");
		Die();
		Run("pointer click DieHeartButton");
		Run("pointer click DieHeartButton");
		Wait(1);
		Assert.Equal("4", Text("DieCoinCount"));
		Assert.False(Health.IsDead);
		Die();
		Run("pointer click DieHeartButton");
		Wait(1);
		Assert.Equal("3", Text("DieCoinCount"));
	}

	// The server refuses the spend (no heart there), or the request itself (a token it does not know).
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void RefusedHeartSpendShowsTheErrorAndAllowsAnotherTry(bool unknownToken)
	{
		Die();
		// Only the local count is raised; the server still holds no hearts. A raised token is
		// unknown to the server. Either way the error shows, no scene loads and the hero stays
		// dead, so another try is possible.
		CDXDServerConnector.instance.UserIAPData.rcoinCount = 3;
		if (unknownToken) CDXDServerConnector.instance.UserData.token++;
		Run("pointer click DieHeartButton");
		Wait(1);
		Assert.Equal(ScriptLocalization.Get("Popup/IAP_NetworkError"), Text("AlertMessage"));
		Assert.Equal(false, Run("DieDialog isLoadingScene"));
		Assert.True(Health.IsDead);
	}

	[Fact]
	public void NoHeartsOffersTheShop()
	{
		// A fresh account starts with no hearts, so the click asks about the shop instead of
		// reviving.
		Die();
		Run("pointer click DieHeartButton");
		Assert.Equal(ScriptLocalization.Get("Popup/IAP_RCoinLeak"), Text("YesNoMessage"));
		Run("pointer click Yes");
		Assert.True(Shown("ShopMenu"));
		Assert.True(Health.IsDead);
	}

	[Fact]
	public void BossLockHidesAdAndShopButtons()
	{
		// The lock is active only while the hero dies and is cleared before the checks, so the
		// buttons reflect the state when the dialog opened.
		Scene.Find("BossLock").SetActive(true);
		Die();
		Scene.Find("BossLock").SetActive(false);
		Assert.False(Shown("DieAdButton") || Shown("DieShopButton"));
		Assert.True(Shown("DieHeartButton"));
	}

	[Theory]
	[InlineData("DieLoadButton", "Area2_Prison")]
	[InlineData("DieMainButton", "Main")]
	public void LoadAndMainStartTheirSceneLoad(string button, string scene)
	{
		// A save is needed so that the load button leads to Area2_Prison.
		Run("GameLoader Save A2_Save3");
		Die();
		Run("pointer click " + button);
		Wait(3);
		Assert.Equal(scene, SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void AdaptersPickFirstReadyNetworkAndHazardShowsUntilStopped()
	{
		// The first ready network is AdMob; after one ad is shown, the next ready network is
		// UnityAds.
		CRewardAdAdapter reward = Get<CRewardAdAdapter>("RewardAd");
		Assert.True(reward.isReady());
		Assert.Equal("R-AdMob", Text("RewardAdText"));
		reward.ShowAd();
		Assert.True(reward.isReady());
		Assert.Equal("R-UnityAds", Text("RewardAdText"));

		int shown = 0;
		AdManager.InterstitialAdCompleted += n => shown++;
		Run("MenuManager CloseMenu");
		// With a 1-second interval, a 1.5-second wait allows one or two interstitials. After
		// StopAllAds the count must not change.
		Get<CAdHazardManager>("AdHazard")._adInterval = 1f;
		Wait(1.5f);
		Assert.InRange(shown, 1, 2);
		Assert.StartsWith("S-", Text("SkippableAdText"));
		Run("AdHazard StopAllAds");
		int before = shown;
		Wait(1.5f);
		Assert.Equal(before, shown);
	}
}
