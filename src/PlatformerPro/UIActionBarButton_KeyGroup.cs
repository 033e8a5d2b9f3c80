/*
 * Drives one item's equip button. The button can be clicked only while the character holds the
 * item, a mark shows whether the item is its group's first active one, and a click activates it.
 * SetGroupInfo must run before ExtInit, which subscribes to the group events and refreshes the
 * view.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PlatformerPro {
    // One item row's equip button: a click makes its item the active one of its group.
    public class UIActionBarButton_KeyGroup : MonoBehaviour {
        public AudioClip _levelUpSfx;
        public AudioClip _expUpSfx;
        public Button _button;
        public Image _equippedMark;

        protected ActivationGroup _group;
        protected string _itemId;
        protected ItemManager _itemManager;

        public string ItemId { get { return _itemId; } }
        public bool IsEquipped { get { return _group != null && _group.FirstActiveItem() == _itemId; } }

        public void SetGroupInfo(ActivationGroup group, string itemId, Character character) {
            // Drops the handlers on any previous group before switching, so a reused row stops
            // listening to the old group.
            Unsubscribe();
            _group = group;
            _itemId = itemId;
            _itemManager = character.GetComponentInChildren<ItemManager>();
        }

        public void ExtInit() {
            _group.Activated += OnGroupChanged;
            _group.Deactivated += OnGroupChanged;
            if (_button) {
                // Removing the listener before adding it keeps a single click handler when ExtInit
                // runs more than once.
                _button.onClick.RemoveListener(OnClick);
                _button.onClick.AddListener(OnClick);
            }
            Refresh();
        }

        void OnEnable() {
            if (_group != null) Refresh();
        }

        void OnDestroy() {
            Unsubscribe();
        }

        void Unsubscribe() {
            if (_group == null) return;
            _group.Activated -= OnGroupChanged;
            _group.Deactivated -= OnGroupChanged;
        }

        public void OnClick() {
            if (_itemManager.HasItem(_itemId)) _group.Activate(_itemId);
        }

        void OnGroupChanged(object sender, ActivationEventArgs e) {
            Refresh();
        }

        void Refresh() {
            if (_button) _button.interactable = _itemManager.HasItem(_itemId);
            if (_equippedMark) _equippedMark.enabled = IsEquipped;
        }
    }
}
