using System.Collections.Generic;
using UnityEngine;

// Item icons by item id: blank 1x1 placeholder sprites, made once and cached; the sprite name is the item id.
public static class CItemSpriteManager {
    static readonly Dictionary<string, Sprite> _sprites = new Dictionary<string, Sprite>();

    public static Sprite GetSprite(string itemId) {
        Sprite sprite;
        if (!_sprites.TryGetValue(itemId, out sprite) || sprite == null) {
            var texture = new Texture2D(1, 1);
            texture.SetPixel(0, 0, Color.white);
            texture.Apply();
            sprite = Sprite.Create(texture, new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
            sprite.name = itemId;
            _sprites[itemId] = sprite;
        }
        return sprite;
    }
}
