// Equipment menu, level-up (CLevelManager rules, exp and level-up buttons, badges) and the HUD (bars, ring, skill UI, Mp charging).
using PlatformerPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EquipmentTests : SceneTest
{
	static ItemManager Items => Scene.Hero.GetComponent<ItemManager>();
	static CLevelManager Axe => Get<CLevelManager>("Level_SteelAxe");
	static string Sprite(string name) => Get<Image>(name).overrideSprite?.name;

	/// <summary>
	/// First removes up to 9999 Exp, then gives exactly exp, so each test starts from a known
	/// count.
	/// </summary>
	static void Hold(int exp)
	{
		Items.ConsumeItem("Exp", 9999);
		Items.CollectItem(ItemClass.STACKABLE, "Exp", exp);
	}

	/// <summary>
	/// DevAllItems runs between the two halves so that the sub-weapon and bag rows have items to
	/// equip. EquipBag4 and EquipBag5 are then checked by what they do to the fire and the wall.
	/// </summary>
	[Fact]
	public void MenuListsGroupItemsAndRowClickEquips()
	{
		Run("StatusButton OnClick");
		Assert.Equal("Hunter Sword", Text("EquipWeapon1Name"));
		Assert.Equal("SteelAxe", Sprite("EquipWeapon2Icon"));
		Assert.False(Get<Button>("EquipWeapon2").interactable);
		Assert.Equal("HunterSword", Sprite("WeaponSlot"));
		Assert.False(Get<Image>("RingSlot").enabled);
		Run("EquipRing1 OnClick");
		Assert.Equal("StoneRing", Sprite("RingSlot"));
		Assert.True(Get<Image>("EquipRing1Equipped").enabled);

		Run("pointer click StatusClose");
		Run("pointer click DevButton");
		Run("pointer click DevAllItems");
		Run("pointer click DevClose");
		Run("StatusButton OnClick");
		Run("pointer click EquipSubWeapon3");
		Assert.Equal("Boom", Sprite("SubWeaponSlot"));
		Run("pointer click EquipBag4");
		Assert.False(Get<Hazard>("FloorFire").damageCharacters);
		Run("pointer click EquipBag5");
		Assert.True(Get<Hazard>("FloorFire").damageCharacters);
		Assert.False(Get<Collider2D>("ElectricWallBlock").enabled);
	}

	/// <summary>
	/// While the button is held, Exp drops over time. It reads 27 after two seconds and stops at 20
	/// once level 2 is reached, which raises the shown value to 1.5. The level-up report goes to
	/// the output that is captured.
	/// </summary>
	[Fact]
	public void HoldingExpButtonSpendsUntilLevelUp()
	{
		Run("StatusButton OnClick");
		string log = Output(() =>
		{
			Run("pointer down EquipWeapon1Exp");
			Engine.Run(2);
			Assert.Equal(27, Items.ItemCount("Exp"));
			Engine.Run(6);
		});
		Assert.Equal(20, Items.ItemCount("Exp"));
		Assert.Equal("2", Text("EquipWeapon1Level"));
		Assert.Equal("1.5", Text("EquipWeapon1Value"));
		Assert.Contains("ReportProgress: Trustworthy sword", log);
	}

	/// <summary>
	/// Going from level 1 to 2 costs 10. With 9 Exp the button does nothing and 9 is kept; with 10
	/// it levels up and leaves 0. After EquipLevelNoti is destroyed and a zero-length step runs,
	/// the badge must stay off even when Exp jumps to 100.
	/// </summary>
	[Theory]
	[InlineData(9, 1)]
	[InlineData(10, 2)]
	public void OneTapLevelUpNeedsEnoughExpAndBadgesFollowExp(int exp, int level)
	{
		Hold(exp);
		Run("StatusButton OnClick");
		Assert.Equal(exp >= 10, Get<Image>("StatusBadge").enabled);
		Assert.Equal(exp >= 10, Get<Image>("EquipWeaponBadge").enabled);
		Run("pointer click EquipWeapon1UpgradeButton");
		Assert.Equal(level, Get<CLevelManager>("Level_HunterSword").Level);
		Assert.Equal(exp - 10 * (level - 1), Items.ItemCount("Exp"));
		Assert.False(Get<Image>("StatusBadge").enabled);

		Object.Destroy(Scene.Find("EquipLevelNoti"));
		Engine.Step(0);
		Hold(100);
		Assert.False(Get<Image>("StatusBadge").enabled);
	}

	[Fact]
	public void HudShowsRingAndSkillUiForItems()
	{
		Assert.False(Shown("MpUI") || Shown("FireUI") || Get<Image>("RingIcon").enabled);
		Run("Ring Activate StoneRing");
		Assert.Equal("StoneRing", Sprite("RingIcon"));
		Assert.Equal("MpGaugeStone", Sprite("MpGauge"));
		Run("Hero CollectItem KEY CrossBow 1");
		Assert.True(Shown("FireUI") && Shown("ArrowCountUI"));
		Assert.False(Shown("BombCountUI"));
	}

	/// <summary>
	/// With 30 held, adding 5 puts 5 into the axe and leaves 25. Asking for 15 spends only the 10
	/// the next level needs, levels up and leaves 20. With nothing held it returns -1 and changes
	/// nothing.
	/// </summary>
	[Theory]
	[InlineData(30, 5, 0, 1, 5, 25)]
	[InlineData(30, 15, 1, 2, 0, 20)]
	[InlineData(0, 5, -1, 1, 0, 0)]
	public void AddExpSpendsUpToNextLevel(int held, int n, int result, int level, int exp, int left)
	{
		Hold(held);
		Assert.Equal(result, Axe.AddExp(n));
		Assert.Equal((level, exp, left), (Axe.Level, Axe.Exp, Items.ItemCount("Exp")));
	}

	/// <summary>
	/// LevelUp pays only the Exp still missing. After 4 is added, 6 of the 10 held covers the rest
	/// and 0 is left. With 9 held and nothing added, it fails and keeps 9.
	/// </summary>
	[Theory]
	[InlineData(10, 0, true, 0)]
	[InlineData(9, 0, false, 9)]
	[InlineData(6, 4, true, 0)]
	public void LevelUpNeedsTheMissingExp(int held, int added, bool up, int left)
	{
		Hold(held + added);
		Axe.AddExp(added);
		Assert.Equal(up, Axe.LevelUp());
		Assert.Equal((up ? 2 : 1, left), (Axe.Level, Items.ItemCount("Exp")));
	}

	/// <summary>
	/// Three level-ups from 100 reach level 4 and leave 30, so 70 was spent. At level 4 NextExp is
	/// 0, and both LevelUp and AddExp refuse without touching Exp.
	/// </summary>
	[Fact]
	public void MaxLevelHasNoNextExp()
	{
		Hold(100);
		for (int i = 0; i < 3; i++) Assert.True(Axe.LevelUp());
		Assert.Equal((4, 0, 3f), (Axe.Level, Axe.NextExp, Axe.LevelValue));
		Assert.False(Axe.LevelUp());
		Assert.Equal(-1, Axe.AddExp(1));
		Assert.Equal(30, Items.ItemCount("Exp"));
	}

	/// <summary>
	/// Two and a half seconds with the stone ring give 2 Mp. The moon crystal raises that to 4, and
	/// an open status menu stops charging completely.
	/// </summary>
	[Theory]
	[InlineData("StoneRing", false, false, 2)]
	[InlineData("StoneRing", true, false, 4)]
	[InlineData("StoneRing", false, true, 0)]
	public void MpChargesAtRingInterval(string ring, bool moonCrystal, bool paused, int mp)
	{
		Items.CollectItem(ItemClass.KEY, ring, 1);
		if (moonCrystal) Items.CollectItem(ItemClass.KEY, "MoonCrystal", 1);
		Run("Ring Activate " + ring);
		if (paused) Run("StatusButton OnClick");
		Engine.Run(2.5f);
		Assert.Equal(mp, Items.ItemCount("Mp"));
	}

	/// <summary>
	/// Switching to another ring empties Mp, and no Mp charges while no ring is active.
	/// </summary>
	[Fact]
	public void RingChangeEmptiesMp()
	{
		Run("Ring Activate StoneRing");
		Engine.Run(2.5f);
		Assert.Equal(2, Items.ItemCount("Mp"));
		Items.CollectItem(ItemClass.KEY, "IceRing", 1);
		Run("Ring Activate IceRing");
		Assert.Equal(0, Items.ItemCount("Mp"));
		Run("Ring Deactivate IceRing");
		Engine.Run(2.5f);
		Assert.Equal(0, Items.ItemCount("Mp"));
	}

	/// <summary>
	/// Each bar frame is 21 wider than its fill. The health fill is full at a max of 50 and half at
	/// a max of 200.
	/// </summary>
	[Theory]
	[InlineData(50, 10, 150, 30, 1f)]
	[InlineData(200, 200, 300, 300, 0.5f)]
	public void BarsFollowMaxValues(int maxHealth, int maxSp, float hpWidth, float spWidth, float hpFill)
	{
		Run("Hero set_MaxHealth " + maxHealth);
		Run("Hero SetItemMax STACKABLE Sp " + maxSp);
		Assert.Equal(hpWidth + 21, Get<RectTransform>("HpBar").sizeDelta.x, 3);
		Assert.Equal(hpWidth, Get<RectTransform>("HpBarFill").sizeDelta.x, 3);
		Assert.Equal(hpFill, Get<Image>("HpBarFill").fillAmount, 3);
		Assert.Equal(spWidth + 21, Get<RectTransform>("SpBar").sizeDelta.x, 3);
		Assert.Equal(spWidth, Get<RectTransform>("SpBarFill").sizeDelta.x, 3);
	}
}
