/*
 * Handles a press-to-upgrade button for one equipment slot's item. Enabling resets the view and
 * starts RefreshUI, which waits for the parent CEquipItemCtrl's level manager and shows the level,
 * level value and needed Exp. It then either swaps in the max-level object or enables the button
 * when enough Exp is held. While enabled, it watches Exp consumption and disables the button once
 * Exp falls short. A successful click plays the level-up sound, refreshes the view and may unlock
 * an achievement.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

using PlatformerPro;

using I2.Loc;

public class CItemLevelUpButton : MonoBehaviour {

    public Button _upgradeButton;

    protected CLevelManager _itemLevelManager;
    protected ItemManager _itemManager;

    public Text _levelValue;
    public Text _itemValue;
    public GameObject _upgradeObject;
    public Text _needExpValue;
    public GameObject _maxLevelObject;


    private UIActionBarButton_KeyGroup _keyGroup;


    /// <summary>
    /// Null until the parent control's Init supplies a level manager, then cached.
    /// </summary>
    protected CLevelManager ItemLevelManager {
        get {
            if (_itemLevelManager == null) {
                _itemLevelManager = GetComponentInParent<CEquipItemCtrl>()._levelManager;
            }
            return _itemLevelManager;
        }
    }

    /// <summary>
    /// The item manager of the character the loader holds, fetched on first use.
    /// </summary>
    protected ItemManager CharItemManager {
        get {
            if (_itemManager == null) {
                _itemManager = CharacterLoader.GetCharacterLoader().character.GetComponent<ItemManager>();
            }
            return _itemManager;
        }
    }


    void Awake() {
        _keyGroup = GetComponentInParent<UIActionBarButton_KeyGroup>();
    }

    void OnEnable() {
        ResetButtonState();

        // Subscribed only while enabled, because OnDisable removes it. Consumption while hidden is
        // ignored, and the next enable refreshes the view instead.
        CharItemManager.ItemConsumed += OnExpConsumed;
    }

    void OnDisable() {
        CharItemManager.ItemConsumed -= OnExpConsumed;
    }

    void OnExpConsumed(object o, ItemEventArgs e) {
        // This only disables the button; RefreshUI re-enables it, and RefreshUI runs on enable and
        // after a level-up.
        if (e.Type == "Exp" && (ItemLevelManager.haveEnoughExpToLevelUp() == false)) {
            _upgradeButton.interactable = false;
        }
    }

    IEnumerator RefreshUI() {
        while (ItemLevelManager == null) {
            yield return null;
        }

        _levelValue.text = ItemLevelManager.Level.ToString();
        _itemValue.text = ItemLevelManager.LevelValue.ToString();
        _needExpValue.text = ItemLevelManager.NextExp.ToString();

        // At max level the upgrade area is hidden in favour of the max-level object. Otherwise the
        // button, which ResetButtonState turned off, is turned on only if enough Exp is held.
        if (ItemLevelManager.NextExp == 0) {
            _upgradeObject.SetActive(false);
            _maxLevelObject.SetActive(true);
        }
        else if (ItemLevelManager.haveEnoughExpToLevelUp() == true) {
            _upgradeButton.interactable = true;
        }
    }

    private void ResetButtonState() {
        // The button starts off and the upgrade area visible, so nothing can be clicked before
        // RefreshUI has checked the level and Exp.
        _upgradeButton.interactable = false;
        _upgradeObject.SetActive(true);
        _maxLevelObject.SetActive(false);

        StartCoroutine(RefreshUI());
    }


    public void OnClickLevelUp() {
        // When LevelUp returns false nothing happens and the view keeps its state.
        if (ItemLevelManager.LevelUp() == true) {
            COneSourceSfxManager.Instance.PlaySfx(_keyGroup._levelUpSfx);
            ResetButtonState();

            AddAchievement(ItemLevelManager.ItemId);
        }
    }


    /// <summary>
    /// Same id-to-achievement table as CExpUsingButton. Unknown ids and a missing manager do
    /// nothing.
    /// </summary>
    protected void AddAchievement(string itemId) {
        if (CAchievementManager.instance == null) {
            return;
        }

        switch (itemId) {
            case "HunterSword":         CAchievementManager.instance.UnlockAchievement("Trustworthy sword");         break;
            case "SteelAxe":            CAchievementManager.instance.UnlockAchievement("Trustworthy Axe");           break;
            case "BraveWhip":           CAchievementManager.instance.UnlockAchievement("Trustworthy Whip");          break;
            case "MagicSword":          CAchievementManager.instance.UnlockAchievement("Trustworthy MagicSword");    break;

            case "CrossBow":            CAchievementManager.instance.UnlockAchievement("Strong CrossBow");       break;
            case "Boom":                CAchievementManager.instance.UnlockAchievement("Strong Boom");           break;
            case "MagicBow":            CAchievementManager.instance.UnlockAchievement("Strong MagicBow");       break;
            case "Cannon":              CAchievementManager.instance.UnlockAchievement("Strong Cannon");         break;

            case "StoneRing":           CAchievementManager.instance.UnlockAchievement("Powerful Impact");       break;
            case "IceRing":             CAchievementManager.instance.UnlockAchievement("Cold of the cold");      break;
            case "FlameRing":           CAchievementManager.instance.UnlockAchievement("Hell fire");             break;
            case "ThunderRing":         CAchievementManager.instance.UnlockAchievement("Unbearable Thriller");   break;
        }
    }
}
