/*
 * Fills one equipment slot's UI. Init stores the activation group, item id, character and level
 * manager, sets the item sprite and the localized name and description, then hands the group info
 * to the sibling key-group button. hasItem relies on the level manager given to Init, so it must
 * be called after Init.
 */
using UnityEngine;
using UnityEngine.UI;

using PlatformerPro;

using I2.Loc;
using UnityEngine.Events;


public class CEquipItemCtrl : MonoBehaviour {
    public Image _itemImage;
    public Text _itemName;
    public Text _itemDesc;

    protected UIActionBarButton_KeyGroup _keyGroup;
    protected ActivationGroup _acGroup;
    protected Character _character;
    protected string _itemId;
    /// <summary>
    /// Set by Init and read by child controls such as the exp bar and the level-up buttons.
    /// </summary>
    [HideInInspector]
    public CLevelManager _levelManager;

     public bool hasItem() {
        return _levelManager._itemManager.HasItem(_itemId);
    }

    public void Init(ActivationGroup group, string itemId, Character character, CLevelManager levelManager) {
        _acGroup = group;
        _character = character;
        _itemId = itemId;
        _levelManager = levelManager;

        // The key-group component is looked up once and reused on later Init calls.
        if (_keyGroup == null) {
            _keyGroup = GetComponent<UIActionBarButton_KeyGroup>();
        }


        if (_itemImage != null) {
            _itemImage.sprite = CItemSpriteManager.GetSprite(itemId);
        }

        _itemName.text = GetText("Item/" + _itemId + "_N");
        _itemDesc.text = GetText("Item/" + _itemId + "_D");

        _keyGroup.SetGroupInfo(group, itemId, character);
        _keyGroup.ExtInit();
    }


    /// <summary>
    /// Looks up a localization key. When the lookup returns null, it logs an error and returns "-",
    /// so a missing entry shows a dash instead of an empty text.
    /// </summary>
    protected string GetText(string src) {
        string text = ScriptLocalization.Get(src);
        if (text == null) {
            Debug.LogError("text is null. itemId=[" + _itemId + "]");
            return "-";
        }
        return text;
    }



}
