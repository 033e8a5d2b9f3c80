using UnityEngine;
using UnityEngine.EventSystems;
using PlatformerPro;

// After the rows are filled: hides rows without an item and selects the equipped (else the first) row for submit keys.
public class CEquipItemSubmitGroupCtrl : MonoBehaviour {
    public void Init(CEquipItemGroupCtrl groupCtrl) {
        GameObject selected = null;
        foreach (var row in groupCtrl._itemCtrls) {
            var keyGroup = row.GetComponent<UIActionBarButton_KeyGroup>();
            bool used = keyGroup.ItemId != null;
            row.gameObject.SetActive(used);
            if (used && (selected == null || keyGroup.IsEquipped)) selected = row.gameObject;
        }
        if (selected) EventSystem.current.SetSelectedGameObject(selected);
    }
}
