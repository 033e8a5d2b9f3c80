/*
 * Drives a single level-up notice icon for the equipment menu. Start maps every item of the
 * assigned activation groups to its CLevelManager. It then listens for exp spent on any of those
 * managers, for group activation changes and for Exp being collected, and rechecks once the item
 * manager has loaded. Each recheck shows the icon when at least one group's first active item can
 * level up with the Exp now held. The map is public and shared with CEquipItemLevelStatusNoti,
 * which uses it together with IsEnableLevelUp for per-group icons.
 */
using UnityEngine;
using System.Collections;

using PlatformerPro;

using UnityEngine.UI;

using System.Collections.Generic;

/// <summary>
/// 1단계 유물 '레벨업' 표시
/// </summary>
public class CEquipItemLevelNoti : MonoBehaviour {
    public Image _mainIconNoti;
    public ItemManager _itemManager;
    public ActivationGroup[] _activationGroups;

    /// <summary>
    /// Keyed by item id. Dictionary.Add throws if the same id appears under two groups, and looking
    /// up an id that Start did not map throws.
    /// </summary>
    public Dictionary<string, CLevelManager> _levelManagerDic;


    void Start() {
        this._levelManagerDic = new Dictionary<string, CLevelManager>();

        for (int i = 0; i < _activationGroups.Length; i++) {
            for (int j = 0; j < _activationGroups[i].items.Count; j++) {
                // Only a level manager under the same group whose ItemId equals the item is
                // linked. Items with no match are left out of the map.
                CLevelManager[] levelManagers = _activationGroups[i].GetComponentsInChildren<CLevelManager>();
                for (int k = 0; k < levelManagers.Length; k++) {
                    if (levelManagers[k].ItemId == _activationGroups[i].items[j]) {
                        levelManagers[k].OnAddExp += OnUsingExp;
                        _levelManagerDic.Add(_activationGroups[i].items[j], levelManagers[k]);
                        break;
                    }
                }
            }

            // Both activation and deactivation rerun the same check, since either can change a
            // group's first active item.
            _activationGroups[i].Activated += HandleActivatedItem;
            _activationGroups[i].Deactivated += HandleActivatedItem;
        }

        // Added once, as OnDestroy removes it once.
        _itemManager.ItemCollected += OnItemCollected;

        // The first check is deferred until the item manager reports loaded, polling once per
        // frame.
        StartCoroutine(WaitItemManagerLoaded());
    }

    void OnDestroy() {
        // Unregister for events
        foreach (var levelManager in _levelManagerDic.Values) {
            levelManager.OnAddExp -= OnUsingExp;
        }

        for (int i = 0; i < _activationGroups.Length; i++) {
            // Unity's destroyed-object check, since these may be torn down first.
            if (_activationGroups[i]) {
                _activationGroups[i].Activated -= HandleActivatedItem;
                _activationGroups[i].Deactivated -= HandleActivatedItem;
            }
        }
        if (_itemManager) {
            _itemManager.ItemCollected -= OnItemCollected;
        }
    }


    private void OnItemCollected(object e, ItemEventArgs a) {
        if (a.Type == "Exp") {
            CheckExp();
        }
    }

    private void OnUsingExp() {
        CheckExp();
    }

    private IEnumerator WaitItemManagerLoaded() {
        while (!_itemManager.loaded) {
            yield return false;
        }
        CheckExp();
    }

    /// <summary>
    /// Stops at the first group that qualifies and skips groups with no active item. If no group
    /// qualifies, the icon is hidden.
    /// </summary>
    private void CheckExp() {
        int currentExp = _itemManager.ItemCount("Exp");
        for (int i = 0; i < _activationGroups.Length; i++) {
            string itemId = _activationGroups[i].FirstActiveItem();

            if (itemId != null && IsEnableLevelUp(itemId, currentExp)) {
                    ActivateNoti();
                    return;
            }
        }

        DeactivateNoti();
    }


    public bool IsEnableLevelUp(string itemId) {
        return IsEnableLevelUp(itemId, _itemManager.ItemCount("Exp"));
    }

    /// <summary>
    /// Returns false at max level, which is signalled by NextExp of 0. Otherwise it returns true
    /// when the Exp held covers what is still needed. Example: NextExp 50, Exp 30 and 20 held gives
    /// 50 − 30 = 20 ≤ 20, so true; with 19 held it is false.
    /// </summary>
    public bool IsEnableLevelUp(string itemId, int expCount) {
        if (_levelManagerDic[itemId].NextExp == 0) {
            return false;
        }

        if ((_levelManagerDic[itemId].NextExp - _levelManagerDic[itemId].Exp) <= expCount) {
            return true;
        }

        return false;
    }

    private void ActivateNoti() {
        _mainIconNoti.enabled = true;
    }

    private void DeactivateNoti() {
        _mainIconNoti.enabled = false;
    }

    private void HandleActivatedItem(object sender, ActivationEventArgs e) {
        CheckExp();
    }

}
