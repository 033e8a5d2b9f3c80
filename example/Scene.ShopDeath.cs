// The shop (product buttons, shop button in the main UI) and the character's death: die event handler, die dialog, boss lock.
using PlatformerPro;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scene
{
	static partial void BuildShop(GameObject root)
	{
		// The CIAPShop is the one BuildSystem added to the Server object.
		CIAPShop shop = Find("Server").GetComponent<CIAPShop>();
		GameObject menu = MakePanel("ShopMenu", Canvas);
		for (int i = 1; i <= 4; i++)
		{
			// The for loop's i is one variable shared by all iterations, so without this copy
			// every listener would buy product 5; id holds 1 to 4.
			int id = i;
			MakeButton("ShopProduct" + id, menu).onClick.AddListener(() => shop.BuyProduct(id));
		}
		Add<CMenuCloser>(MakeButton("ShopClose", menu).gameObject);

		GameObject mainUI = Find("MainUI");
		CMenuOpener shopButton = MakeMenuOpener("ShopButton", mainUI, menu);
		// The opener is built and then hidden, so the shop button starts inactive; the IAP
		// controllers below are given it.
		shopButton.gameObject.SetActive(false);
		CIAPShopUICtrl shopUI = Make<CIAPShopUICtrl>("ShopUI", root);
		shopUI._shopMenu = shopButton;
		// ShopProduct4 is the last product button made above.
		shopUI._adProductObj = Find("ShopProduct4");
		Make<CIAPMainUICtrl>("IAPMainUI", mainUI)._shopButtonObj = shopButton.gameObject;
	}

	static partial void BuildDeath(GameObject root)
	{
		Image deathBg = Make<Image>("DeathBG", Canvas);
		deathBg.gameObject.SetActive(false);
		// The handler is made as a child of the hero.
		CDieEventHandler handler = Make<CDieEventHandler>("DieHandler", Hero.gameObject);
		handler._deathBg = deathBg.gameObject;
		handler._reviveRespawnPoint = Make<RespawnPoint>("ReviveRespawnPoint", root).gameObject;
		handler._spriteRenderer = Hero.GetComponent<SpriteRenderer>();
		handler._fogCtrl = Make<CFogCtrl>("Fog", root);
		handler._mainUI = Find("MainUI");

		CDieDialog dialog = Make<CDieDialog>("DieDialog", Canvas);
		// The chained assignment keeps the panel in a local for the dialog parts below.
		GameObject panel = dialog._dialogPanel = MakePanel("DiePanel", dialog.gameObject);
		dialog._image_gameover = Make<Image>("GameOverImage", dialog.gameObject).gameObject;
		dialog._image_gameover.SetActive(false);
		dialog._tipText = MakeText("DieTip", panel);
		dialog._coinCount = MakeText("DieCoinCount", panel);
		Button ad = MakeButton("DieAdButton", panel);
		ad.onClick.AddListener(dialog.OnPlayAdAndRevive);
		dialog._AdButton = ad.gameObject;
		MakeButton("DieHeartButton", panel).onClick.AddListener(dialog.OnUseCoinAndRevive);
		dialog._LoadButton = MakeButton("DieLoadButton", panel);
		dialog._LoadButton.onClick.AddListener(dialog.OnLoadFromSavePoint);
		MakeButton("DieMainButton", panel).onClick.AddListener(dialog.OnGoToMain);
		Button shop = MakeButton("DieShopButton", panel);
		// CIAPShopUICtrl.instance is read only when the button is clicked.
		shop.onClick.AddListener(() => CIAPShopUICtrl.instance.OpenIapMenu());
		dialog._shopButtonObj = shop.gameObject;

		// A second CBossLock, inactive on the root, separate from LevelBossLock.
		Make<CBossLock>("BossLock", root).gameObject.SetActive(false);
	}
}
