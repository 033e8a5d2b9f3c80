/*
 * Debug menu actions for a running game. Buttons grant stackable items and every equip and bag key
 * item, remove the four mirror items, make the loaded character invulnerable, stop ads, warp to a
 * chosen save point, and share the input setup as text. The two dropdowns are linked: Start and
 * each stage change rebuild the save-point list from saveMax. MoveToSavePoint then rebuilds the
 * same save id from both dropdown values, so the two id formats must stay in step.
 */
using UnityEngine;
using UnityEngine.UI;

using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;

using PlatformerPro;
using EasyMobile;

public class CDevMenuCtrl : MonoBehaviour {

    public ItemManager _itemManager;
    public Dropdown _dropdownStage;
    public Dropdown _dropdownSavePoint;

    /// <summary>
    /// Count of save points per stage, indexed by the stage dropdown value. A stage index past the
    /// end of this array throws in OnChange_StageDropdown.
    /// </summary>
    private int[] saveMax = {4,7,6,4,3,7,6,6};

    public void OnPlayerInvul() {
        CharacterLoader.GetCharacterLoader().character.GetComponent<CharacterHealth>().SetInvulnerable();
    }

    public void OnChargeItems() {
        _itemManager.CollectItem(ItemClass.STACKABLE, "Exp", 999);
        _itemManager.CollectItem(ItemClass.STACKABLE, "Arrow", 99);
        _itemManager.CollectItem(ItemClass.STACKABLE, "Bomb", 99);
    }

    public void OnAcquireAllItems() {
        foreach (string item in CItemType.EquipItems) {
            _itemManager.CollectItem(ItemClass.KEY, item, 1);
        }
        foreach (string item in CItemType.BagItems) {
            _itemManager.CollectItem(ItemClass.KEY, item, 1);
        }
    }

    public void OnRemoveMirrors() {
        _itemManager.ConsumeItem("AirMirror", 1);
        _itemManager.ConsumeItem("AquaMirror", 1);
        _itemManager.ConsumeItem("EarthMirror", 1);
        _itemManager.ConsumeItem("FireMirror", 1);
    }

    public void OnNoAds() {
        if (CAdHazardManager.instance != null) {
            CAdHazardManager.instance.StopAllAds();
        }
    }

    public void OnChargeRevivalCoin() {
    }

    void Start() {
        // Fills the save dropdown once at start so it matches the stage dropdown's initial value.
        OnChange_StageDropdown();
    }

    public void OnChange_StageDropdown() {
        int currentStage = _dropdownStage.value;

        Debug.Log("currentStage = " + currentStage);

        // Example: stage value 2 reads saveMax[2] = 6 and yields the options A2_Save1 through
        // A2_Save6, since numbering starts at 1.
        List<Dropdown.OptionData> sList = new List<Dropdown.OptionData>(saveMax[currentStage]);

        for (int i = 0; i < saveMax[currentStage]; i++) {
            int saveCount = i + 1;
            string saveId = "A" + currentStage + "_Save" + saveCount;

            sList.Add(new Dropdown.OptionData(saveId));
        }

        // Assigning a new list replaces every earlier save option.
        _dropdownSavePoint.options = sList;
    }

    public void MoveToSavePoint() {
        int currentStage = _dropdownStage.value;
        // The dropdown index is zero-based while save ids start at 1, so index 0 maps to _Save1,
        // the same scheme OnChange_StageDropdown uses.
        int currentSave = _dropdownSavePoint.value + 1;


        string saveId = "A" + currentStage + "_Save" + currentSave;

        CSceneType targetScene;
        // The stage index selects an area scene. Any other value logs an error and no scene is
        // loaded.
        switch (currentStage) {
            case 0:     targetScene = CSceneType.Area_Tutorial;         break;
            case 1:     targetScene = CSceneType.Area1_Ruins;           break;
            case 2:     targetScene = CSceneType.Area2_Prison;          break;
            case 3:     targetScene = CSceneType.Area3_Tomb;            break;
            case 4:     targetScene = CSceneType.Area4_Lava;            break;
            case 5:     targetScene = CSceneType.Area5_Garden;          break;
            case 6:     targetScene = CSceneType.Area6_Engine;          break;
            case 7:     targetScene = CSceneType.Area7_DevilTemple;     break;
            default:
                Debug.LogError("SceneType Error");
                return;
        }


        // Example: stage 2 with save index 0 gives the arrive sign name "Area2_Prison-A2_Save1",
        // which is the scene enum name, a dash, then the save id.
        string arriveSignName = targetScene.ToString() + "-" + saveId;
        Character ch = CharacterLoader.GetCharacterLoader().character;

        // The menu is closed before the scene load starts, and the current character is passed to
        // the loader.
        CMenuManager.instance.CloseMenu();
        CSceneLoader.instance.LoadScene(CSceneTable.GetSceneName(targetScene), null, arriveSignName, ch, false);

    }

    public void ShareCtrlSetting() {
        string[] inputIdList = { "Up", "Down", "Left", "Right", "Hit", "Jump", "Fire", "Dash" };

        CButtonsJson sendData = new CButtonsJson();

        // Each of the eight input ids is paired with its stored config at the same index in the
        // two parallel lists.
        foreach (var item in inputIdList) {
            var value = Load(item);
            sendData.idList.Add(item);
            sendData.configList.Add(value);
        }

        string settingText = JsonUtility.ToJson(sendData);
        Debug.Log("setting = " + settingText);

        // This is the aspect ratio times 100, rounded. A 1920 by 1080 screen gives 1.777… × 100 ≈
        // 178.
        int ratio = Mathf.RoundToInt((float)Screen.width / Screen.height * 100f);

        string shareText = "Screen.width = " + Screen.width + ", Screen.height = " + Screen.height + ", ratio = " + ratio + ", Screen.dpi = " + Screen.dpi + ", setting = " + settingText;

        // The screen metrics and the JSON setting are handed to the native text share.
        EasyMobile.MobileNativeShare.ShareText(shareText, string.Empty);
    }

    /// <summary>
    /// Reads one input's button config from PlayerPrefs, where it is stored as XML under a prefixed
    /// key per input id. A missing or empty entry yields a fresh default CButtonConfigData rather
    /// than null.
    /// </summary>
    protected CButtonConfigData Load(string _saveId) {
        string id = "TelsaVio.DxDungeon.ButtonConfig." + _saveId;
        string savedXml = PlayerPrefs.GetString(id, string.Empty);

        if (savedXml.Length > 0) {
            using (StringReader reader = new StringReader(savedXml)) {
                var serializer = new XmlSerializer(typeof(CButtonConfigData));
                return (CButtonConfigData)serializer.Deserialize(reader);
            }
        }

        return new CButtonConfigData();
    }




}
