using UnityEngine;

// A level object driven by one bag item: OnEquipItem when that item becomes the equipped bag item, OnUnequipItem when it stops being it.
public abstract class CItemDrivenObject : MonoBehaviour {
    public string _itemId;
    protected bool _isEquipped;

    protected abstract void OnEquipItem();
    protected abstract void OnUnequipItem();

    void Start() {
        CBagItemManager._instance.EquipChanged += ApplyEquipState;
        ApplyEquipState();
    }

    void OnDestroy() {
        if (CBagItemManager._instance) CBagItemManager._instance.EquipChanged -= ApplyEquipState;
    }

    void ApplyEquipState() {
        bool equipped = CBagItemManager._instance.EquippedItemId == _itemId;
        if (equipped == _isEquipped) return;
        _isEquipped = equipped;
        if (equipped) OnEquipItem();
        else OnUnequipItem();
    }
}
