// The area's objects: server config and promotion popup, area info and start states, the map, item boxes, camera and screen-sized UI.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scene
{
	static partial void BuildArea(GameObject root)
	{
		Make<CConfigLoader>("ConfigLoader", root);
		GameObject promoMenu = MakePanel("PromotionMenu", Canvas);
		CPromotionPopupCtrl promo = Make<CPromotionPopupCtrl>("Promotion", root);
		// The opener sits on the popup controller's own object and opens PromotionMenu, a panel
		// that MakePanel creates inactive.
		promo._menuOpener = Add<CMenuOpener>(promo.gameObject);
		promo._menuOpener._menuObj = promoMenu;
		promo._gameImage = Make<Image>("PromotionImage", promoMenu);
		MakeButton("PromotionButton", promoMenu).onClick.AddListener(promo.OnClickMoveUrl);
		Add<CMenuCloser>(MakeButton("PromotionClose", promoMenu).gameObject);

		Make<CAreaInfo>("AreaInfo", root).sceneType = CSceneType.Area2_Prison;
		CObjectActiveManager objects = Make<CObjectActiveManager>("ObjectActiveManager", root);
		GameObject gate = Make("PrisonGate", root), ladder = Make("PrisonLadder", root);
		// The ladder starts hidden and is listed among the active objects, while the gate starts
		// shown and is listed among the inactive ones, so each starts in the opposite state from
		// its list.
		ladder.SetActive(false);
		objects._activeObjects = new[] { ladder };
		objects._inactiveObjects = new[] { gate };

		// MapMenu is made by BuildSystem, so that builder has to run before this one for Find to
		// return it.
		GameObject map = Find("MapMenu");
		Add<CMenuCloser>(MakeButton("MapClose", map).gameObject);
		Text name = MakeText("MapName", map);
		Add<CMapNameCtrl>(name.gameObject).mapName = name;
		Text count = MakeText("MapBoxCount", map);
		Add<CMapItemCountCtrl>(count.gameObject).itemCountValue = count;

		CItemBoxLoader boxes = Make<CItemBoxLoader>("ItemBoxes", root);
		boxes._boxes = new[] { Make("Box1", boxes.gameObject), Make("Box2", boxes.gameObject), Make("Box3", boxes.gameObject) };

		Camera cam = Make<Camera>("Main Camera", root);
		Add<CCameraSizeCtrl>(cam.gameObject).mainCamera = cam;
		Make<CInfiniteCamFollow>("Background", cam.gameObject);

		// Both objects get a RectTransform and a CObjectSizeCtrl; only the button also has
		// _usingPositioning set.
		GameObject label = Make("AreaSizedLabel", Canvas), button = Make("AreaSizedButton", Canvas);
		Add<RectTransform>(label);
		Add<RectTransform>(button);
		Add<CObjectSizeCtrl>(label);
		Add<CObjectSizeCtrl>(button)._usingPositioning = true;
	}
}
