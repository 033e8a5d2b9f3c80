// The character: its items, health, equipment groups with a level manager per item, and the ring's Mp charger.
using System.Collections.Generic;
using PlatformerPro;
using UnityEngine;

public static partial class Scene
{
	public static Character Hero;

	/// <summary>
	/// In each row the first word names the activation group and the rest are its item ids, so
	/// Weapon holds four items and Skill one.
	/// </summary>
	static readonly string[][] Groups =
	{
		new[] { "Weapon", "HunterSword", "SteelAxe", "BraveWhip", "MagicSword" },
		new[] { "SubWeapon", "CrossBow", "MagicBow", "Boom", "Cannon" },
		new[] { "Ring", "StoneRing", "IceRing", "FlameRing", "ThunderRing" },
		new[] { "Skill", "SkillDash" },
		new[] { "Bag", "RoninNote", "MoonCrystal", "AirMirror", "AquaMirror", "EarthMirror", "FireMirror" },
	};

	static partial void BuildCharacter(GameObject root)
	{
		CharacterLoader loader = Make<CharacterLoader>("CharacterLoader", root);
		Hero = Make<Character>("Hero", loader.gameObject);
		loader.character = Hero;
		GameObject hero = Hero.gameObject;
		Add<SpriteRenderer>(hero);
		Add<Collider2D>(hero);
		ItemManager items = Add<ItemManager>(hero);
		// Of the key items, only HunterSword and StoneRing are owned at the start; Mp starts at 0
		// with a cap of 10.
		items.itemData = new List<ItemTypeData>
		{
			new ItemTypeData { type = "Exp", itemClass = ItemClass.STACKABLE, startCount = 30, max = 9999 },
			new ItemTypeData { type = "Arrow", itemClass = ItemClass.STACKABLE, startCount = 10, max = 99 },
			new ItemTypeData { type = "Bomb", itemClass = ItemClass.STACKABLE, startCount = 5, max = 99 },
			new ItemTypeData { type = "Mp", itemClass = ItemClass.STACKABLE, startCount = 0, max = 10 },
			new ItemTypeData { type = "Sp", itemClass = ItemClass.STACKABLE, startCount = 3, max = 5 },
			new ItemTypeData { type = "HunterSword", itemClass = ItemClass.KEY, startCount = 1, max = 1 },
			new ItemTypeData { type = "StoneRing", itemClass = ItemClass.KEY, startCount = 1, max = 1 },
		};
		Add<CharacterHealthV2>(hero);
		Make<DamageMovement_AnimationWithBobble>("DeathMovement", hero);
		Make<SpecialMovement_Swim>("Swim", hero);

		foreach (string[] group in Groups)
		{
			ActivationGroup activation = Make<ActivationGroup>(group[0], hero);
			activation.groupName = group[0];
			// Starting at 1 skips the group name. Each item gets its own CLevelManager child,
			// named "Level_" plus the id.
			for (int i = 1; i < group.Length; i++)
			{
				activation.items.Add(group[i]);
				CLevelManager level = Make<CLevelManager>("Level_" + group[i], activation.gameObject);
				level._itemId = group[i];
				// There are three exp steps against four level values, so the values array is one
				// longer than the exp thresholds.
				level._needExp = new[] { 10, 20, 40 };
				level._levelValues = new[] { 1f, 1.5f, 2f, 3f };
			}
		}
		// HunterSword is the one weapon the item data gives at the start.
		Find("Weapon").GetComponent<ActivationGroup>().startActiveItem = "HunterSword";
		Make<CBagItemManager>("BagItemManager", root)._bagGroup = Find("Bag").GetComponent<ActivationGroup>();

		CMpChargerByRing charger = Add<CMpChargerByRing>(Find("Ring"));
		List<RingAttack> rings = new List<RingAttack>();
		foreach (string ring in Groups[2])
		{
			if (ring == "Ring") continue;
			RingAttack attack = Make<RingAttack>("Attack_" + ring, charger.gameObject);
			// rings.Count is read before the add, so charge times run 1, 2, 3 and 4 s for
			// StoneRing, IceRing, FlameRing and ThunderRing.
			attack.mpChargeTime = 1f + rings.Count;
			// Each attack is tied to its ring's item id through an ActivatedCondition.
			Add<ActivatedCondition>(attack.gameObject).itemId = ring;
			rings.Add(attack);
		}
		charger._ringAttacks = rings.ToArray();
	}
}
