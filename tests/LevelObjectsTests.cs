// Level objects: bonus box rewards, item-driven fire and wall, generator, coffin, small objects.
using System.Collections.Generic;
using System.Linq;
using PlatformerPro;
using UnityEngine;
using Xunit;

public class LevelObjectsTests : SceneTest
{
	/// <summary>
	/// Calls CreateReward n times on the scene's bonus box and keeps every result, so type, amount
	/// and share can be checked.
	/// </summary>
	static List<ItemEventArgs> Draw(int n)
	{
		CBonusBoxRewardManager box = Get<CBonusBoxRewardManager>("BonusBox");
		return Enumerable.Range(0, n).Select(_ => box.CreateReward()).ToList();
	}

	static int Health => Get<CharacterHealthV2>("Hero").CurrentHealth;

	/// <summary>
	/// With no ranged weapon only Exp drops; MagicBow adds Arrow and Cannon adds Bomb. Out of 600
	/// draws, the non-Exp count must be between 132 and 228 for the bow (0.22 to 0.38) and between
	/// 78 and 162 for the cannon (0.13 to 0.27). These windows leave room for random variation.
	/// </summary>
	[Theory]
	[InlineData(null, "Exp")]
	[InlineData("MagicBow", "Arrow,Exp")]
	[InlineData("Cannon", "Bomb,Exp")]
	public void BonusBoxDrawsByWeightWithinRangesAndFallsBackToExp(string weapon, string types)
	{
		if (weapon != null) Run("Hero CollectItem KEY " + weapon + " 1");
		List<ItemEventArgs> draws = Draw(600);
		Assert.Equal(types, string.Join(",", draws.Select(d => d.Type).Distinct().OrderBy(t => t)));
		var ranges = new Dictionary<string, (int, int)> { ["Exp"] = (5, 10), ["Arrow"] = (3, 5), ["Bomb"] = (1, 3) };
		Assert.All(draws, d => Assert.InRange(d.Amount, ranges[d.Type].Item1, ranges[d.Type].Item2));
		Assert.All(draws, d => Assert.Equal(ItemClass.STACKABLE, d.ItemClass));
		if (weapon != null) Assert.InRange(draws.Count(d => d.Type != "Exp"), 600 * (weapon == "Cannon" ? 0.13 : 0.22), 600 * (weapon == "Cannon" ? 0.27 : 0.38));
	}

	/// <summary>
	/// Without ads, Exp amounts shift to the range 8 to 15, and both 8 and 15 must appear within
	/// 300 draws.
	/// </summary>
	[Fact]
	public void BonusBoxScalesExpWithoutAdsAndSkipsZeroWeights()
	{
		CSystemConstant.USING_AD = false;
		List<ItemEventArgs> draws = Draw(300);
		Assert.All(draws, d => Assert.InRange(d.Amount, 8, 15));
		Assert.Contains(draws, d => d.Amount == 15);

		Assert.Contains(draws, d => d.Amount == 8);

		Run("Hero CollectItem KEY CrossBow 1");
		// The second box is created on an inactive object, so its arrow weight and count are set
		// before Unity runs the component's Awake. All 50 of its draws must be "Arrow x2". The
		// scene's original box must still be the shared instance.
		GameObject go = new GameObject("SecondBox");
		go.SetActive(false);
		CBonusBoxRewardManager second = go.AddComponent<CBonusBoxRewardManager>();
		(second._arrowProb, second._arrowCountMinMax) = (40, new AdRewardMinMax { min = 2, max = 2 });
		go.SetActive(true);
		Assert.All(Enumerable.Range(0, 50), _ => Assert.Equal("Arrow x2", second.CreateReward().ToString()));
		Assert.Equal(Get<CBonusBoxRewardManager>("BonusBox"), CBonusBoxRewardManager.instance);
	}

	/// <summary>
	/// Fire without the aqua mirror costs one health. Activating EarthMirror after AquaMirror makes
	/// the fire harmful again, so only the active bag item counts. Touching the fire with
	/// AquaMirror starts REMOVE_FIRE. A second touch 0.1 seconds later does no damage, and 0.25
	/// seconds after that the fire is gone and the hero is idle.
	/// </summary>
	[Fact]
	public void AquaMirrorMakesFireHarmlessAndTouchingRemovesIt()
	{
		Run("FloorFire OnTriggerEnter2D Hero");
		Assert.Equal(99, Health);
		Assert.NotNull(Scene.Find("FloorFire"));

		Run("Hero CollectItem KEY AquaMirror 1");
		Run("Hero CollectItem KEY EarthMirror 1");
		Run("Bag Activate AquaMirror");
		Assert.False(Get<Hazard>("FloorFire").damageCharacters);
		Run("Bag Activate EarthMirror");
		Assert.True(Get<Hazard>("FloorFire").damageCharacters);
		Run("Bag Activate AquaMirror");
		Run("FloorFire OnTriggerEnter2D Hero");
		Assert.Equal(PlatformerPro.AnimationState.REMOVE_FIRE, Scene.Hero.AnimationState);
		Engine.Run(0.1f);
		Run("FloorFire OnTriggerEnter2D Hero");
		Assert.Equal(99, Health);
		Engine.Run(0.25f);
		Assert.Null(Scene.Find("FloorFire"));
		Assert.Equal(PlatformerPro.AnimationState.IDLE, Scene.Hero.AnimationState);
	}

	/// <summary>
	/// With EarthMirror active, the wall does no damage and its blocking collider is off.
	/// Deactivating the mirror brings back both.
	/// </summary>
	[Fact]
	public void EarthMirrorTurnsTheWallOffAndUnequippingBringsItBack()
	{
		Run("Hero CollectItem KEY EarthMirror 1");
		Run("Bag Activate EarthMirror");
		Run("ElectricWall OnTriggerEnter2D Hero");
		Assert.Equal(100, Health);
		Assert.False(Get<Collider2D>("ElectricWallBlock").enabled);

		Run("Bag Deactivate EarthMirror");
		Run("ElectricWall OnTriggerEnter2D Hero");
		Assert.Equal(99, Health);
		Assert.True(Get<Collider2D>("ElectricWallBlock").enabled);
	}

	[Fact]
	public void GeneratorSwitchesItsElectronics()
	{
		Assert.True(Get<Platform>("ElectricDoor").IsActivated);
		Run("Generator Switch false");
		Assert.False(Get<Platform>("ElectricDoor").IsActivated);
		Assert.False(Get<Animator>("ElectricLiftLamp").enabled);

		// The late lift is built inactive so _platform is wired before the component is enabled.
		// After one step it must already follow the generator's off state, and switching the
		// generator on must reach it too.
		GameObject late = new GameObject("LateLift");
		late.SetActive(false);
		Platform platform = late.AddComponent<Platform>();
		late.AddComponent<CElectronics>()._platform = platform;
		late.SetActive(true);
		Engine.Step(0.1f);
		Assert.False(platform.IsActivated);
		Run("Generator Switch true");
		Assert.True(Get<CGenerator>("Generator").isActivate);
		Assert.True(platform.IsActivated && Get<Animator>("ElectricDoorLamp").enabled);
	}

	/// <summary>
	/// Each Enter call triggers the coffin again and returns the message shown. The test checks the
	/// order: first the note, then the right mirror (AirMirror, not AquaMirror), then a single
	/// FireMirror reward, then a different message on later visits.
	/// </summary>
	[Fact]
	public void CoffinAsksForTheNoteThenTheItemThenFires()
	{
		string Enter()
		{
			Run("Coffin EnterTriggerCharacter Hero");
			return Text("MessageText");
		}
		Assert.Equal("You need the Ronin's note to open this coffin.", Enter());
		Run("Hero CollectItem KEY RoninNote 1");
		Run("Hero CollectItem KEY AirMirror 1");
		Run("Hero CollectItem KEY AquaMirror 1");
		Run("Bag Activate AquaMirror");
		Assert.Equal("Equip the right mirror from your bag to open it.", Enter());
		Assert.False(Scene.Find("CoffinOpened").activeSelf);

		Run("Bag Activate AirMirror");
		Enter();
		Assert.True(Scene.Find("CoffinOpened").activeSelf);
		Assert.Equal(1, Scene.Hero.GetComponent<ItemManager>().ItemCount("FireMirror"));
		Assert.Equal("You already have the item from this coffin.", Enter());
	}

	[Fact]
	public void SmallObjectsDoAsNamed()
	{
		Run("FallingBlock OnTriggerEnter2D Hero");
		Rigidbody2D falling = Get<Rigidbody2D>("FallingBlock");
		Assert.Equal((RigidbodyType2D.Dynamic, 1f), (falling.bodyType, falling.gravityScale));

		Assert.False(Get<Collider2D>("DropBlock").enabled);
		Run("DropBlock ActivateCollider");
		Assert.Equal((true, RigidbodyType2D.Dynamic), (Get<Collider2D>("DropBlock").enabled, Get<Rigidbody2D>("DropBlock").bodyType));

		// StoppedBox starts kinematic and still, and disabling the component makes it dynamic.
		Rigidbody2D stopped = Get<Rigidbody2D>("StoppedBox");
		Assert.Equal((RigidbodyType2D.Kinematic, Vector2.zero), (stopped.bodyType, stopped.velocity));
		Run("StoppedBox set_enabled false");
		Assert.Equal(RigidbodyType2D.Dynamic, stopped.bodyType);

		// After half a second of physics, UprightBlock keeps an identity rotation while PlainBlock
		// has turned.
		Engine.Run(0.5f);
		Assert.True(Scene.Find("UprightBlock").transform.rotation == Quaternion.identity);
		Assert.False(Scene.Find("PlainBlock").transform.rotation == Quaternion.identity);

		// Deactivating AutoDestroyer removes its target. SyncTarget follows SyncSource's active
		// state. Both test-only blocks must be inactive.
		Run("AutoDestroyer SetActive false");
		Assert.Null(Scene.Find("AutoDestroyTarget"));
		Assert.True(Scene.Find("SyncTarget").activeSelf);
		Run("SyncSource SetActive false");
		Assert.False(Scene.Find("SyncTarget").activeSelf);
		Assert.False(Scene.Find("TestOnlyBlock1").activeSelf || Scene.Find("TestOnlyBlock2").activeSelf);

		// EnableCount is a shared static, so it is checked against its value here rather than as a
		// fixed number. The lock's alpha starts near 0 and reaches 1 within 1.6 seconds.
		int locks = CBossLock.EnableCount;
		Run("LevelBossLock SetActive true");
		Assert.Equal(locks + 1, CBossLock.EnableCount);
		Assert.InRange(Get<SpriteRenderer>("LevelBossLock").color.a, 0f, 0.1f);
		Engine.Run(1.6f);
		Assert.Equal(1f, Get<SpriteRenderer>("LevelBossLock").color.a);
		Run("LevelBossLock SetActive false");
		Assert.Equal(locks, CBossLock.EnableCount);
	}
}
