// The equipment menu (inside StatusMenu) with its level-up rows and badges, and the in-game HUD (in MainUI).
using System.Linq;
using PlatformerPro;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scene
{
	static Sprite MakeSprite(string name)
	{
		// A one-pixel texture carrying the given name, covered whole by the sprite, with its pivot
		// at the centre.
		return Sprite.Create(new Texture2D(1, 1) { name = name }, new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
	}

	/// <summary>
	/// Returns the 321 by 24 background object. Its Bg image is a separate child, and the fill
	/// image with its 300 by 20 RectTransform comes back through the out parameters.
	/// </summary>
	static RectTransform MakeBar(string name, GameObject parent, out RectTransform fg, out Image fill)
	{
		RectTransform bg = Add<RectTransform>(Make(name, parent));
		bg.sizeDelta = new Vector2(321, 24);
		Make<Image>(name + "Bg", bg.gameObject);
		fill = Make<Image>(name + "Fill", bg.gameObject);
		fg = Add<RectTransform>(fill.gameObject);
		fg.sizeDelta = new Vector2(300, 20);
		return bg;
	}

	// One equip row: icon, name, description, level texts, hold-to-spend exp button, one-tap level-up, exp bar.
	static CEquipItemCtrl MakeEquipRow(string name, GameObject parent)
	{
		// The row itself is a button, which key._button then points at.
		Button button = MakeButton(name, parent);
		GameObject row = button.gameObject;
		CEquipItemCtrl ctrl = Add<CEquipItemCtrl>(row);
		ctrl._itemImage = Make<Image>(name + "Icon", row);
		ctrl._itemName = MakeText(name + "Name", row);
		ctrl._itemDesc = MakeText(name + "Desc", row);
		UIActionBarButton_KeyGroup key = Add<UIActionBarButton_KeyGroup>(row);
		key._button = button;
		key._equippedMark = Make<Image>(name + "Equipped", row);
		// The clips are bare objects with only a name.
		key._levelUpSfx = new AudioClip { name = "LevelUpSfx" };
		key._expUpSfx = new AudioClip { name = "ExpUpSfx" };
		// These two texts are handed to both the exp button and the level-up button below, so both
		// share the same labels.
		Text level = MakeText(name + "Level", row), value = MakeText(name + "Value", row);

		CExpUsingButton exp = Add<CExpUsingButton>(MakeButton(name + "Exp", row).gameObject);
		// The Button here is the one MakeButton put on that object.
		exp._upgradeButton = exp.GetComponent<Button>();
		exp._levelValue = level;
		exp._itemValue = value;

		CItemLevelUpButton up = Make<CItemLevelUpButton>(name + "LevelUp", row);
		up._levelValue = level;
		up._itemValue = value;
		// The upgrade object holds the upgrade button and the need-exp text, while the MAX label
		// is its sibling rather than its child.
		up._upgradeObject = Make(name + "Upgrade", up.gameObject);
		up._upgradeButton = MakeButton(name + "UpgradeButton", up._upgradeObject);
		up._upgradeButton.onClick.AddListener(up.OnClickLevelUp);
		up._needExpValue = MakeText(name + "NeedExp", up._upgradeObject);
		up._maxLevelObject = MakeText(name + "Max", up.gameObject).gameObject;
		up._maxLevelObject.GetComponent<Text>().text = "MAX";

		CExpBarCtrl bar = Make<CExpBarCtrl>(name + "ExpBar", row);
		bar._expBarImage = Make<Image>(name + "ExpFill", bar.gameObject);
		bar._imageUpgrade = Make<Image>(name + "ExpUpgrade", bar.gameObject);
		bar._imageMaxLevel = Make<Image>(name + "ExpMax", bar.gameObject);
		return ctrl;
	}

	static partial void BuildEquipment(GameObject root)
	{
		GameObject menu = Find("StatusMenu");
		Add<CMenuCloser>(MakeButton("StatusClose", menu).gameObject);
		ItemManager items = Hero.GetComponent<ItemManager>();
		// The notifier sits in MainUI, and its badge image on the StatusButton, which BuildSystem
		// makes.
		CEquipItemLevelNoti noti = Make<CEquipItemLevelNoti>("EquipLevelNoti", Find("MainUI"));
		noti._itemManager = items;
		noti._mainIconNoti = Make<Image>("StatusBadge", Find("StatusButton"));
		// Five groups are watched here, Skill included, while the loop below builds panels for
		// only four.
		noti._activationGroups = new[] { "Weapon", "SubWeapon", "Ring", "Skill", "Bag" }.Select(g => Find(g).GetComponent<ActivationGroup>()).ToArray();

		foreach (string group in new[] { "Weapon", "SubWeapon", "Ring", "Bag" })
		{
			ActivationGroup activation = Find(group).GetComponent<ActivationGroup>();
			GameObject panel = Make("Equip" + group, menu);
			Add<CEquipItemSubmitGroupCtrl>(panel);
			CEquipItemGroupCtrl ctrl = Add<CEquipItemGroupCtrl>(panel);
			ctrl._equipItemGroupId = group;
			// There is one row per item of the group, so Bag's six items give rows EquipBag1 to
			// EquipBag6 and Ring's four give EquipRing1 to EquipRing4.
			ctrl._itemCtrls = new CEquipItemCtrl[activation.items.Count];
			for (int i = 0; i < ctrl._itemCtrls.Length; i++) ctrl._itemCtrls[i] = MakeEquipRow("Equip" + group + (i + 1), panel);

			CEquipItemLevelStatusNoti badge = Make<CEquipItemLevelStatusNoti>("Equip" + group + "Badge", panel);
			// Each group badge is linked to the shared notifier and to its own activation group;
			// its Image is added on the badge object itself.
			badge._parentNoti = noti;
			badge._activationGroup = activation;
			badge._mainIconNoti = Add<Image>(badge.gameObject);
		}
	}

	static partial void BuildHud(GameObject root)
	{
		GameObject ui = Find("MainUI");
		ActivationGroup ring = Find("Ring").GetComponent<ActivationGroup>();

		// The controller goes on the bar's background object, with the fill's RectTransform and
		// Image passed on from MakeBar.
		CHpBarSizeCtrl hp = Add<CHpBarSizeCtrl>(MakeBar("HpBar", ui, out RectTransform hpFg, out Image hpFill).gameObject);
		hp.isChangeMaxValue = true;
		hp._characterHealth = Hero.GetComponent<CharacterHealth>();
		hp._barFg = hpFg;
		hp._fgImage = hpFill;

		// Same layout as the Hp bar, but no health component is assigned.
		CSpBarSizeCtrl sp = Add<CSpBarSizeCtrl>(MakeBar("SpBar", ui, out RectTransform spFg, out Image spFill).gameObject);
		sp.isChangeMaxValue = true;
		sp._barFg = spFg;
		sp._fgImage = spFill;

		CSkillUIActivator skills = Make<CSkillUIActivator>("SkillUI", ui);
		skills._ringActivationGroup = ring;
		skills._fireUI = MakeButton("FireUI", ui).gameObject;
		skills._dashUI = MakeButton("DashUI", ui).gameObject;
		skills._mpUI = Make("MpUI", ui);
		skills._arrowCountUI = MakeText("ArrowCountUI", ui).gameObject;
		skills._bombCountUI = MakeText("BombCountUI", ui).gameObject;

		CRingImageCtrl ringHud = Make<CRingImageCtrl>("RingHud", ui);
		ringHud._ringGroup = ring;
		ringHud._ringImage = Make<Image>("RingIcon", ringHud.gameObject);
		// The gauge is a child of MpUI, so deactivating MpUI hides the gauge with it.
		ringHud._mpGaugeImage = Make<Image>("MpGauge", skills._mpUI);
		// One gauge sprite per ring of the Ring group.
		ringHud._stoneMp = MakeSprite("MpGaugeStone");
		ringHud._iceMp = MakeSprite("MpGaugeIce");
		ringHud._flameMp = MakeSprite("MpGaugeFlame");
		ringHud._thunderMp = MakeSprite("MpGaugeThunder");

		CGroupItemViewerInitializer bar = Make<CGroupItemViewerInitializer>("ActionBar", ui);
		// ToArray runs the Select at once, so the three slots are built now, in Weapon, SubWeapon,
		// Ring order.
		bar._groupItemViewers = new[] { "Weapon", "SubWeapon", "Ring" }.Select(g =>
		{
			UIActionBarButton_GroupItemViewer viewer = Make<UIActionBarButton_GroupItemViewer>(g + "Slot", bar.gameObject);
			viewer._groupName = g;
			viewer._image = Add<Image>(viewer.gameObject);
			return viewer;
		}).ToArray();
	}
}
