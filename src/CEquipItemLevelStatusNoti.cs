/*
 * Shows a level-up icon for one activation group while this object is enabled. OnEnable takes the
 * group's first active item and looks up its level manager in the parent notice's shared map. It
 * then subscribes to Exp collection and consumption, to that manager's exp-added event and to
 * group activation, and runs a first check. OnDisable removes the same handlers. Each check asks
 * the parent's IsEnableLevelUp about the group's current first active item.
 */
using UnityEngine;

using PlatformerPro;

using UnityEngine.UI;

public class CEquipItemLevelStatusNoti : MonoBehaviour {
    public CEquipItemLevelNoti _parentNoti;
    public ActivationGroup _activationGroup;
    public Image _mainIconNoti;
    protected CLevelManager _itemLevelManager;

    void OnEnable() {
        string itemId = _activationGroup.FirstActiveItem();
        // With no active item the icon is hidden and no handlers are added. The removals in
        // OnDisable then do nothing for handlers that were never added.
        if (itemId == null) {
            DeactivateNoti();
            return;
        }
        // Throws if the parent notice has not mapped this item, so the parent's Start must have
        // run first.
        _itemLevelManager = _parentNoti._levelManagerDic[itemId];

        _parentNoti._itemManager.ItemCollected += OnItemCountChanged;
        _parentNoti._itemManager.ItemConsumed += OnItemCountChanged;
        _itemLevelManager.OnAddExp += OnUsingExp;
        _activationGroup.Activated += HandleActivatedItem;
        CheckEnableLevelUp();
    }

    void OnDisable() {
        // Unity's null checks skip objects that are already destroyed during teardown.
        if (_itemLevelManager) {
            _itemLevelManager.OnAddExp -= OnUsingExp;
        }
        _parentNoti._itemManager.ItemCollected -= OnItemCountChanged;
        _parentNoti._itemManager.ItemConsumed -= OnItemCountChanged;
        if (_activationGroup) {
            _activationGroup.Activated -= HandleActivatedItem;
        }
    }


    private void OnItemCountChanged(object o, ItemEventArgs e) {
        if ("Exp" == e.Type) {
            CheckEnableLevelUp();
        }
    }

    private void OnUsingExp() {
        CheckEnableLevelUp();
    }

    private void HandleActivatedItem(object sender, ActivationEventArgs e) {
        CheckEnableLevelUp();
    }


    private void CheckEnableLevelUp() {
        if(_activationGroup.FirstActiveItem() == null) {
            DeactivateNoti();
            return;
        }

        if (_parentNoti.IsEnableLevelUp(_activationGroup.FirstActiveItem())) {
            ActivateNoti();
        }
        else {
            DeactivateNoti();
        }
    }

    private void ActivateNoti() {
        _mainIconNoti.enabled = true;
    }

    private void DeactivateNoti() {
        _mainIconNoti.enabled = false;
    }
}
