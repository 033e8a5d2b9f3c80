/*
 * Shows the sprite of an activation group's first active item on an image, and hides the image
 * when no item is active. Init resolves the group, subscribes Show to the group's activate and
 * deactivate events, and shows the item once the group reports it is loaded.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace PlatformerPro {
    // Action-bar icon of a group's active item (group set directly or found on the character by name).
    public class UIActionBarButton_GroupItemViewer : MonoBehaviour {
        public ActivationGroup _group;
        public string _groupName;
        public Image _image;

        public void Init() {
            if (_group == null) {
                foreach (var g in CharacterLoader.GetCharacterLoader().character.GetComponentsInChildren<ActivationGroup>()) {
                    // If several groups share the name, the last one found is used.
                    if (g.groupName == _groupName) _group = g;
                }
            }
            if (_image == null) _image = GetComponent<Image>();
            // Unsubscribes first, so calling Init again does not add Show twice.
            OnDestroy();
            _group.Activated += Show;
            _group.Deactivated += Show;
            StartCoroutine(WaitLoaded());
        }

        IEnumerator WaitLoaded() {
            while (!_group.IsLoaded) yield return null;
            Show(null, null);
        }

        void OnDestroy() {
            if (_group == null) return;
            _group.Activated -= Show;
            _group.Deactivated -= Show;
        }

        void Show(object sender, ActivationEventArgs e) {
            string id = _group.FirstActiveItem();
            _image.enabled = !string.IsNullOrEmpty(id);
            if (_image.enabled) _image.sprite = CItemSpriteManager.GetSprite(id);
        }
    }
}
