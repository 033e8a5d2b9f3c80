// On-screen control layout (drag, resize, hold toggle) and the dev menu, through the start's commands (screen 1280x720).
using System.Linq;
using PlatformerPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ControlsTests : SceneTest
{
	/// <summary>
	/// Reads the stored custom spacing, which is the value a drag changes and the layout keeps.
	/// </summary>
	static Vector2 Spacing(string name)
	{
		UltimateControl c = Get<UltimateControl>(name);
		return new Vector2(c.customSpacing_X, c.customSpacing_Y);
	}

	static float Size(string name) => Get<RectTransform>(name).sizeDelta.x;

	/// <summary>
	/// A 128 by 72 drag is a tenth of the 1280x720 screen on each axis. The expected x is 1280 -
	/// (1154 * -0.07 + 63) = 1280 - (-17.78) = 1297.78, so the button ends slightly past the right
	/// edge value.
	/// </summary>
	[Fact]
	public void ButtonDragMovesSpacingAndPlace()
	{
		Run("pointer drag JumpButton 128 72");
		Assert.Equal(new Vector2(-7f, 22f), Spacing("JumpButton"));
		Assert.Equal(1280 - (1154 * -0.07f + 63), Get<RectTransform>("JumpButton").position.x, 2);
	}

	/// <summary>
	/// The expected x is 1100 * 0.17 + 90 = 187 + 90 = 277.
	/// </summary>
	[Fact]
	public void JoystickDragMovesSpacingAndPlace()
	{
		Run("pointer drag Joystick 128 72");
		Assert.Equal(new Vector2(17f, 32f), Spacing("Joystick"));
		Assert.Equal(1100 * 0.17f + 90, Get<RectTransform>("Joystick").position.x, 2);
	}

	/// <summary>
	/// Very large drags in either direction must stop at each control's spacing limits; the
	/// joystick stops at 0,0 and the jump button at -50,-75.
	/// </summary>
	[Theory]
	[InlineData("JumpButton", 9000, -9000, -50, -75)]
	[InlineData("Joystick", -9000, -9000, 0, 0)]
	public void DragStopsAtClamps(string name, int dx, int dy, float x, float y)
	{
		Run($"pointer drag {name} {dx} {dy}");
		Assert.Equal(new Vector2(x, y), Spacing(name));
	}

	/// <summary>
	/// The first drag makes the size 162. A 60-pixel step in the same drag leaves it at 162, so
	/// that event is dropped. After pointer up, a new -40,10 drag moves it to 202, a change of 40,
	/// which is the larger of the two axis moves.
	/// </summary>
	[Fact]
	public void ResizeUsesLargerAxisAndDropsOversizedEvents()
	{
		Run("pointer drag JumpResize 0 36");
		Assert.Equal(162f, Size("JumpButton"), 2);
		Run("pointer drag JumpResize 60 0");
		Assert.Equal(162f, Size("JumpButton"), 2);
		Run("pointer up JumpResize");
		Run("pointer drag JumpResize -40 10");
		Assert.Equal(202f, Size("JumpButton"), 2);
		Run("pointer drag JoystickResize 36 -10");
		Assert.Equal(216f, Size("Joystick"), 2);
	}

	/// <summary>
	/// Twenty repeats of the same step must settle at a fixed size instead of growing or shrinking
	/// without end.
	/// </summary>
	[Theory]
	[InlineData("JoystickResize", "Joystick", -40, -40, 7.2f)]
	[InlineData("JoystickResize", "Joystick", 0, 51, 180)]
	[InlineData("JumpResize", "JumpButton", -40, 40, 360)]
	public void ResizeClampsAndDrops(string handle, string control, int dx, int dy, float size)
	{
		for (int i = 0; i < 20; i++) Run($"pointer drag {handle} {dx} {dy}");
		Assert.Equal(size, Size(control), 2);
	}

	[Fact]
	public void DraggableObjectMovesItsTarget()
	{
		Run("pointer drag LayoutToolsHandle 30 -12");
		Assert.Equal(new Vector3(30, -12, 0), Get<Transform>("LayoutTools").position);
	}

	/// <summary>
	/// The toggle is checked after each Scene.Build, so its state must come from stored settings,
	/// both when turned on and when turned back off.
	/// </summary>
	[Fact]
	public void HoldToggleIsKeptBetweenBuilds()
	{
		Assert.False(Get<Toggle>("HoldToggle").isOn);
		Run("pointer click HoldToggle");
		Assert.True(Get<CJoystickConfig>("JoystickConfig").IsHoldJoystick);
		Scene.Build();
		Assert.True(Get<Toggle>("HoldToggle").isOn);
		Run("pointer click HoldToggle");
		Scene.Build();
		Assert.False(Get<Toggle>("HoldToggle").isOn);
	}

	/// <summary>
	/// With DevInvul on, 10 damage leaves health at 100. The other buttons fill the counts and set
	/// every equip and bag item to 1, except the mirrors, which stay at 0. DevNoAds turns off the
	/// ad hazard.
	/// </summary>
	[Fact]
	public void DevMenuActions()
	{
		ItemManager items = Get<ItemManager>("Hero");
		CharacterHealth health = Get<CharacterHealth>("Hero");
		Run("pointer click DevButton");
		foreach (string b in new[] { "DevInvul", "DevChargeItems", "DevAllItems", "DevRemoveMirrors", "DevNoAds" })
			Run("pointer click " + b);
		health.Damage(10);
		Assert.Equal(100, health.CurrentHealth);
		Assert.Equal(new[] { 1029, 99, 99 }, new[] { "Exp", "Arrow", "Bomb" }.Select(items.ItemCount));
		Assert.All(CItemType.EquipItems.Concat(CItemType.BagItems), i => Assert.Equal(i.EndsWith("Mirror") ? 0 : 1, items.ItemCount(i)));
		Assert.False(Get<CAdHazardManager>("AdHazard").enabled);
	}

	[Fact]
	public void StageListsItsSavePoints()
	{
		Run("pointer click DevButton");
		Run("DevStage set_value 1");
		Assert.Equal(Enumerable.Range(1, 7).Select(n => $"A1_Save{n}"), Get<Dropdown>("DevSavePoint").options.Select(o => o.text));
	}

	/// <summary>
	/// Option 3 of stage 2 must land the hero at A2_Save4's sign, and the menu must close before
	/// three seconds of engine time cover the scene load.
	/// </summary>
	[Fact]
	public void WarpClosesMenuAndLoadsStageAtSign()
	{
		Run("pointer click DevButton");
		Run("DevStage set_value 2");
		Run("DevSavePoint set_value 3");
		Run("pointer click DevWarp");
		Assert.False(Scene.Find("DevMenu").activeSelf);
		Engine.Run(3);
		Assert.Equal("Area2_Prison", SceneManager.GetActiveScene().name);
		Assert.Equal(Scene.Find("Area2_Prison-A2_Save4").transform.position, Scene.Hero.transform.position);
	}

	/// <summary>
	/// Only the output line starting with "Share: " is used, and its JSON layout starts at the
	/// first brace. Every control in the default layout has zero spacing and size 1.
	/// </summary>
	[Fact]
	public void ShareSendsScreenAndDefaultLayout()
	{
		Run("pointer click DevButton");
		string share = Output(() => Run("pointer click DevShare")).Split('\n').Single(l => l.StartsWith("Share: "));
		Assert.StartsWith("Share: Screen.width = 1280, Screen.height = 720, ratio = 178, Screen.dpi = 96, setting = ", share);
		CButtonsJson layout = JsonUtility.FromJson<CButtonsJson>(share.Substring(share.IndexOf('{')));
		Assert.Equal(new[] { "Up", "Down", "Left", "Right", "Hit", "Jump", "Fire", "Dash" }, layout.idList);
		Assert.All(layout.configList, c => Assert.Equal((0f, 0f, 1f), (c.customSpacing_X, c.customSpacing_Y, c.buttonSize)));
	}
}
