// Stand-in for Unity (UnityEngine.UI): not the engine. Only the members the game calls. Nothing is laid out or drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : UIBehaviour
    {
        public enum MovementType { Unrestricted, Elastic, Clamped }
        /// <summary>
        /// Unity exposes this as the public content property; this stub has no member that sets it.
        /// </summary>
        RectTransform m_Content;
        Scrollbar m_HorizontalScrollbar, m_VerticalScrollbar;
        public bool horizontal { get; set; } = true;
        public bool vertical { get; set; } = true;
        public MovementType movementType { get; set; } = MovementType.Elastic;
        public Scrollbar horizontalScrollbar { get => m_HorizontalScrollbar; set => m_HorizontalScrollbar = value; }
        public Scrollbar verticalScrollbar { get => m_VerticalScrollbar; set => m_VerticalScrollbar = value; }

        // The view's and the content's vertical extent, in the view's space.
        void Bounds(out float viewMin, out float viewSize, out float contentMin, out float contentSize)
        {
            // The view is always this object's own rect, where Unity uses the viewport when one is
            // assigned.
            var view = (RectTransform)transform;
            viewMin = view.rect.y;
            viewSize = view.rect.height;
            var r = m_Content.rect;
            float a = view.InverseTransformPoint(m_Content.TransformPoint(new Vector3(r.x, r.y))).y;
            float b = view.InverseTransformPoint(m_Content.TransformPoint(new Vector3(r.x, r.y + r.height))).y;
            contentMin = Mathf.Min(a, b);
            contentSize = Mathf.Abs(b - a);
        }

        // 0 shows the content's bottom, 1 its top.
        public float verticalNormalizedPosition
        {
            get
            {
                Bounds(out float viewMin, out float viewSize, out float contentMin, out float contentSize);
                if (contentSize <= viewSize + 1e-5f) return viewMin > contentMin ? 1 : 0;
                return (viewMin - contentMin) / (contentSize - viewSize);
            }
            set
            {
                Bounds(out float viewMin, out float viewSize, out float contentMin, out float contentSize);
                float newY = m_Content.localPosition.y + viewMin - value * (contentSize - viewSize) - contentMin;
                var p = m_Content.localPosition;
                if (Mathf.Abs(p.y - newY) > 0.01f) m_Content.localPosition = new Vector3(p.x, newY, p.z);
            }
        }
    }

    public class LayoutElement : UIBehaviour
    {
        public float minWidth { get; set; } = -1;
        public float minHeight { get; set; } = -1;
        public float preferredWidth { get; set; } = -1;
        public float preferredHeight { get; set; } = -1;
    }

    public class GridLayoutGroup : UIBehaviour
    {
        int m_ConstraintCount = 2;
        public int constraintCount { get => m_ConstraintCount; set => m_ConstraintCount = Mathf.Max(1, value); }
    }

    public class CanvasScaler : UIBehaviour
    {
        public Vector2 referenceResolution { get; set; } = new Vector2(800, 600);
    }

    public class Shadow : UIBehaviour
    {
        public Color effectColor { get; set; } = new Color(0f, 0f, 0f, 0.5f);
        public Vector2 effectDistance { get; set; } = new Vector2(1f, -1f);
    }

    public class Outline : Shadow { }
}
