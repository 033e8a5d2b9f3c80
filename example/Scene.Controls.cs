// The on-screen controls with their layout handles (drag to move, resize handles, hold toggle), and the dev menu.
using PlatformerPro;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scene
{
	// Action buttons at the bottom right: name, spacing X, spacing Y.
	static readonly (string, float, float)[] ActionButtons = { ("Jump", 5, 10), ("Hit", 20, 10), ("Dash", 5, 40), ("Fire", 20, 40) };

	static partial void BuildControls(GameObject root)
	{
		// Controller is made under the canvas by BuildSystem, which must run first.
		GameObject controller = Find("Controller");
		GameObject stick = Make("Joystick", controller);
		Add<RectTransform>(stick);
		UltimateJoystick joystick = Add<UltimateJoystick>(stick);
		// The drag and resize components both point at the same UltimateJoystick; the resize one
		// lives on a child handle.
		Add<FlexibleJoystickDraggableObject>(stick)._TargetButton = joystick;
		GameObject stickHandle = Make("JoystickResize", stick);
		Add<RectTransform>(stickHandle);
		Add<FlexibleJoystickResizeHandler>(stickHandle)._targetButton = joystick;

		// Each action button is anchored bottom right with the table's spacing, so FireButton gets
		// 20 by 40. Each also gets a drag component on itself and a resize handle child.
		foreach (var (name, x, y) in ActionButtons)
		{
			GameObject go = Make(name + "Button", controller);
			Add<RectTransform>(go);
			UltimateButton button = Add<UltimateButton>(go);
			button.anchor = UltimateControl.Anchor.BottomRight;
			button.customSpacing_X = x;
			button.customSpacing_Y = y;
			Add<FlexibleButtonDraggableObject>(go)._TargetButton = button;
			GameObject handle = Make(name + "Resize", go);
			Add<RectTransform>(handle);
			Add<FlexibleButtonResizeHandler>(handle)._targetButton = button;
		}

		GameObject tools = Make("LayoutTools", controller);
		Add<RectTransform>(tools);
		// The handle is a child of the tools panel, but its Target is the panel itself rather than
		// the handle.
		Make<FlexibleDraggableObject>("LayoutToolsHandle", tools).Target = tools;
		Toggle toggle = Make<Toggle>("HoldToggle", tools);
		// isOn is set before the listener is attached, so this starting value never calls
		// OnChanged.
		toggle.isOn = false;
		CJoystickHoldToggle hold = Add<CJoystickHoldToggle>(toggle.gameObject);
		hold._joystickConfig = Make<CJoystickConfig>("JoystickConfig", root);
		// The new value is dropped; OnChanged is called with no argument.
		toggle.onValueChanged.AddListener(on => hold.OnChanged());

		CSteamControlButtonCtrl steam = Make<CSteamControlButtonCtrl>("SteamControls", controller);
		steam._steamControlPopup = MakePanel("SteamControlPopup", Canvas);
		Add<CMenuCloser>(MakeButton("SteamControlClose", steam._steamControlPopup).gameObject);
		steam._menuOpener = MakeMenuOpener("SteamControlButton", controller, steam._steamControlPopup);
	}

	/// <summary>
	/// Needs Hero and MainUI, so BuildCharacter and BuildSystem must have run first.
	/// </summary>
	static partial void BuildDevMenu(GameObject root)
	{
		GameObject panel = MakePanel("DevMenu", Canvas);
		MakeMenuOpener("DevButton", Find("MainUI"), panel);
		CDevMenuCtrl dev = Add<CDevMenuCtrl>(panel);
		dev._itemManager = Hero.GetComponent<ItemManager>();
		dev._dropdownStage = Make<Dropdown>("DevStage", panel);
		// Adds one option per integer from 0 to Area7_DevilTemple inclusive, labelled with the
		// cast value's name, so an option's index equals the scene type's integer.
		for (int i = 0; i <= (int)CSceneType.Area7_DevilTemple; i++)
			dev._dropdownStage.options.Add(new Dropdown.OptionData(((CSceneType)i).ToString()));
		dev._dropdownStage.onValueChanged.AddListener(v => dev.OnChange_StageDropdown());
		dev._dropdownSavePoint = Make<Dropdown>("DevSavePoint", panel);
		MakeButton("DevInvul", panel).onClick.AddListener(dev.OnPlayerInvul);
		MakeButton("DevChargeItems", panel).onClick.AddListener(dev.OnChargeItems);
		MakeButton("DevAllItems", panel).onClick.AddListener(dev.OnAcquireAllItems);
		MakeButton("DevRemoveMirrors", panel).onClick.AddListener(dev.OnRemoveMirrors);
		MakeButton("DevNoAds", panel).onClick.AddListener(dev.OnNoAds);
		MakeButton("DevWarp", panel).onClick.AddListener(dev.MoveToSavePoint);
		MakeButton("DevShare", panel).onClick.AddListener(dev.ShareCtrlSetting);
		Add<CMenuCloser>(MakeButton("DevClose", panel).gameObject);
		GameObject signs = Make("Area2Signs", root);
		// Six signs, Area2_Prison-A2_Save1 to Area2_Prison-A2_Save6, are placed at x = 100 times
		// the number and y = 20, so Save3 sits at (300, 20, 0).
		for (int i = 1; i <= 6; i++)
			Make("Area2_Prison-A2_Save" + i, signs).transform.position = new Vector3(100 * i, 20, 0);
	}
}
