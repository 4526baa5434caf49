// Stand-in for Unity (UnityEngine.UI): not the engine. Only the members the game calls. Nothing is drawn.
using System.Text.RegularExpressions;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        Color m_Color = Color.white;
        public virtual Color color { get => m_Color; set => m_Color = value; }
        Material m_Material;
        public virtual Material material { get => m_Material; set => m_Material = value; }
        public bool raycastTarget { get; set; } = true;
        public RectTransform rectTransform => transform as RectTransform;
        public virtual void SetNativeSize() { }
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        string m_Text = "";
        public virtual string text { get => m_Text; set => m_Text = value ?? ""; }
        public int fontSize { get; set; } = 14;
        public TextAnchor alignment { get; set; } = TextAnchor.UpperLeft;

        // No font: a glyph is fontSize wide (CJK) or half of it (others); a line is fontSize high. Rich-text tags take no room.
        static readonly Regex tags = new Regex("</?(b|i|size|color|material|quad)(=[^>]*)?>");
        float GlyphWidth(char c) => c >= 0x2E80 ? fontSize : fontSize * 0.5f;
        float LineWidth(string line) { float w = 0; foreach (var c in line) w += GlyphWidth(c); return w; }
        string[] Lines => tags.Replace(m_Text, "").Split('\n');

        public virtual float preferredWidth
        {
            get { float w = 0; foreach (var l in Lines) w = Mathf.Max(w, LineWidth(l)); return w; }
        }

        // Wrapped at the width of the text's rect, as Unity's default horizontal wrap does.
        public virtual float preferredHeight
        {
            get
            {
                // Without a RectTransform, or with a width of zero or less, lines are not wrapped,
                // and each line counts as one line.
                float width = rectTransform != null ? rectTransform.rect.width : 0f;
                int count = 0;
                foreach (var l in Lines)
                {
                    count++;
                    if (width <= 0) continue;
                    float x = 0;
                    foreach (var c in l) { float g = GlyphWidth(c); if (x > 0 && x + g > width) { count++; x = 0; } x += g; }
                }
                return count * fontSize;
            }
        }
    }

    public class Image : MaskableGraphic
    {
        Sprite m_Sprite;
        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
        [System.NonSerialized] Sprite m_OverrideSprite;
        public Sprite overrideSprite { get => m_OverrideSprite ?? sprite; set => m_OverrideSprite = value; }
        float m_FillAmount = 1f;
        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }

        public override void SetNativeSize()
        {
            var s = overrideSprite;
            if (s == null || rectTransform == null) return;
            rectTransform.anchorMax = rectTransform.anchorMin;
            // The 100 is a fixed reference of pixels per unit, where Unity takes the canvas's
            // referencePixelsPerUnit (100 by default) into account.
            rectTransform.sizeDelta = new Vector2(s.rect.width / s.pixelsPerUnit * 100f, s.rect.height / s.pixelsPerUnit * 100f);
        }
    }
}
