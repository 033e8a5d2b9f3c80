/*
 * Binds one equipment group's slot controls to the character. Start finds the character's
 * activation group named by _equipItemGroupId and pairs each of its items with the CLevelManager
 * under it whose ItemId matches. It initializes the slot control at the same index with that pair,
 * then initializes the submit group with this controller.
 */
using UnityEngine;
using UnityEngine.UI;

using PlatformerPro;

using I2.Loc;

public class CEquipItemGroupCtrl : MonoBehaviour {
    public Character _character;
    public string _equipItemGroupId;

    protected ActivationGroup _activationGroup;
    public CEquipItemCtrl[] _itemCtrls;
    public CEquipItemSubmitGroupCtrl _itemSubmitGroupCtrl;


    /// <summary>
    /// An editor reset fills the submit group from this same object.
    /// </summary>
    void Reset() {
        _itemSubmitGroupCtrl = GetComponent<CEquipItemSubmitGroupCtrl>();
    }

    void Start() {
        if (_character == null) {
            _character = CharacterLoader.GetCharacterLoader().character;
        }

        // The first child group whose name matches is used. Start needs such a group under the
        // character, since the loop below reads its items.
        var activationGroups = _character.GetComponentsInChildren<ActivationGroup>();
        foreach (var item in activationGroups) {
            if (item.groupName == _equipItemGroupId) {
                _activationGroup = item;
                break;
            }
        }

        // Slot controls are matched by index, so _itemCtrls needs at least as many entries as the
        // group has items. An item with no matching level manager is passed on with null.
        for (int i = 0; i < _activationGroup.items.Count; i++) {
            var  levelManagers = _activationGroup.GetComponentsInChildren<CLevelManager>();

            CLevelManager lm = null;
            for (int j = 0; j < levelManagers.Length; j++) {
                if (levelManagers[j].ItemId == _activationGroup.items[i]) {
                    lm = levelManagers[j];
                    break;
                }
            }

            _itemCtrls[i].Init(_activationGroup, _activationGroup.items[i], _character, lm);
        }


        _itemSubmitGroupCtrl.Init(this);
    }
}
