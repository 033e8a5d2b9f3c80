/*
 * Spends Exp on the slot's item while the button is held, repeating faster the longer it is held.
 * Pointer down arms the hold unless the item is at max level. Update spends right away, then waits
 * an interval that shrinks after each spend down to a floor. Pointer up, pointer exit and each
 * level-up reset the hold and restart the max-level check, which disables the button once NextExp
 * is 0. A level-up refreshes the level texts, plays a sound and may unlock an achievement.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.EventSystems;
using UnityEngine.UI;

using PlatformerPro;

public class CExpUsingButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler {

    /// <summary>
    /// The current wait between spends; ResetButtonState sets it back to _defaultTimeInterval.
    /// </summary>
    public float _timeInterval = 1f;
    public float _defaultTimeInterval = 1f;
    public float _minTimeInterval = 0.2f;

    /// <summary>
    /// Subtracted from the interval after each spend, never going below _minTimeInterval.
    /// </summary>
    public float _timeAcceleration = 0.1f;
    public Button _upgradeButton;
    public int _usingExpWhenDown = 1;

    protected CLevelManager _itemLevelManager;
    protected float _timer;
    protected bool _isButtonDown = false;
    protected bool _isUpgradeMax = false;

    public Text _levelValue;
    public Text _itemValue;


    private UIActionBarButton_KeyGroup _keyGroup;


    /// <summary>
    /// Resolved from the parent CEquipItemCtrl on each read until that control's Init has supplied
    /// a level manager, then cached.
    /// </summary>
    protected CLevelManager ItemLevelManager {
        get {
            if (_itemLevelManager == null) {
                _itemLevelManager = GetComponentInParent<CEquipItemCtrl>()._levelManager;
            }
            return _itemLevelManager;
        }
    }

    void Awake() {
        ResetButtonState();
        _keyGroup = GetComponentInParent<UIActionBarButton_KeyGroup>();
    }

    /// <summary>
    /// Polls once per frame until the level manager is available, then locks the button at max
    /// level. A level below max leaves the button untouched.
    /// </summary>
    IEnumerator CheckUpgradeMax() {
        while (ItemLevelManager == null) {
            yield return null;
        }

        if (ItemLevelManager.NextExp == 0) {
            _upgradeButton.interactable = false;
            _isUpgradeMax = true;
        }
    }

    private void ResetButtonState() {
        this._isButtonDown = false;
        this._timeInterval = this._defaultTimeInterval;
        // A negative timer makes the next held frame spend at once instead of waiting an interval.
        this._timer = -1f;

        // Every reset starts a new check, so after a level-up the button is disabled as soon as
        // the new level is the max.
        StartCoroutine(CheckUpgradeMax());
    }

    void Update() {
        // Example with the defaults 1, 0.1 and 0.2: the first spend happens on press, then the
        // waits are 0.9, 0.8 and so on, reaching the 0.2 floor after the eighth spend. Each wait
        // lasts until the frame in which the timer drops to zero or below.
        if (_timer > 0f) {
            _timer -= Time.deltaTime;
        }
        else if (_isButtonDown == true) {
            UseExp();
            _timeInterval = Mathf.Max(_minTimeInterval, _timeInterval - _timeAcceleration);
            _timer = _timeInterval;
        }
    }

    protected void UseExp() {
        int result = ItemLevelManager.AddExp(this._usingExpWhenDown);

        // An AddExp result of 1 counts as a level-up and ends the current hold through
        // ResetButtonState, so the player must press again. A result of 0 plays the exp sound, and
        // any other result plays nothing.
        if (result == 1) {
            DoLevelUp();
            ResetButtonState();
            COneSourceSfxManager.Instance.PlaySfx(_keyGroup._levelUpSfx);
        } else if(result == 0) {
            COneSourceSfxManager.Instance.PlaySfx(_keyGroup._expUpSfx);
        }
    }


    /// <summary>
    /// Maps an item id to an achievement name and unlocks it. Ids not in the table, or a missing
    /// achievement manager, do nothing.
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

    /// <summary>
    /// Virtual so subclasses can extend what a level-up updates. It shows the level and level value
    /// the manager reports after AddExp.
    /// </summary>
    protected virtual void DoLevelUp() {
        _levelValue.text = ItemLevelManager.Level.ToString();
        _itemValue.text = ItemLevelManager.LevelValue.ToString();

        AddAchievement(ItemLevelManager.ItemId);
    }


    public void OnPointerDown(PointerEventData eventData) {

        // Presses are ignored once the max-level check has locked the button.
        if (_isUpgradeMax == false) {
            _isButtonDown = true;
        }
    }

    public void OnPointerUp(PointerEventData eventData) {
        ResetButtonState();
    }

    /// <summary>
    /// Dragging off the button stops spending, just like releasing it.
    /// </summary>
    void IPointerExitHandler.OnPointerExit(PointerEventData eventData) {
        ResetButtonState();
    }

}
