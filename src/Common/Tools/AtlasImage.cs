/*
 * Extends the UI Image so that its sprite follows two kinds of setting. Setting atlas or
 * spriteName looks the sprite up again in the atlas. Setting SpriteBlendName loads a sprite from
 * Resources and replaces whatever was shown. Whichever setter runs last decides the picture.
 */
using Common.Base;
using UnityEngine;
using UnityEngine.UI;

namespace Common.Tools
{
    /// <summary>An Image showing a sprite of an Atlas by name, or (SpriteBlendName) a picture of its own from Resources.</summary>
    public class AtlasImage : Image
    {
        private Atlas mAtlas;
        private string mSpriteName;
        private string mSpriteBlendName;

        public Atlas atlas
        {
            get { return mAtlas; }
            set { mAtlas = value; Refresh(); }
        }

        public string spriteName
        {
            get { return mSpriteName; }
            set { mSpriteName = value; Refresh(); }
        }

        public string SpriteBlendName
        {
            get { return mSpriteBlendName; }
            set { mSpriteBlendName = value; sprite = ResourceLoader.LoadResource<Sprite>(value); }
        }

        private void Refresh()
        {
            // Nothing changes until both an atlas and a non-empty name are set, so they can be
            // assigned in either order.
            if (mAtlas != null && !string.IsNullOrEmpty(mSpriteName))
            {
                sprite = mAtlas.GetSprite(mSpriteName);
            }
        }
    }
}
