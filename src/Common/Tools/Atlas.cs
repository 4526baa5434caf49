using System.Collections.Generic;
using UnityEngine;

namespace Common.Tools
{
    /// <summary>A sprite sheet (an "Atlas/&lt;name&gt;" prefab): its sprites by name; a name it does not hold gets a blank sprite of that name.</summary>
    public class Atlas : MonoBehaviour
    {
        public List<Sprite> sprites = new List<Sprite>();

        public Sprite GetSprite(string spriteName)
        {
            Sprite sprite = sprites.Find(s => s.name == spriteName);
            if (sprite == null)
            {
                sprite = Sprite.Create(new Texture2D(1, 1), new Rect(0f, 0f, 1f, 1f), new Vector2(0.5f, 0.5f));
                sprite.name = spriteName;
                sprites.Add(sprite);
            }
            return sprite;
        }
    }
}
