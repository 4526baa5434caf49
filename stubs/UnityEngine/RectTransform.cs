// Stand-in for Unity (UnityEngine): not the engine. Only the members the game calls.
// Layout model: a RectTransform's box comes from its parent's rect, its anchors and sizeDelta;
// anchoredPosition is the pivot's offset from the anchor point, kept in the Transform's localPosition.

namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public enum Axis { Horizontal = 0, Vertical = 1 }

        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);

        Rect ParentRect => parent is RectTransform p ? p.rect : new Rect(0, 0, 0, 0); // a root's size is its sizeDelta (a Canvas sets it)

        public Rect rect
        {
            get
            {
                var pr = ParentRect;
                var size = sizeDelta + Vector2.Scale(anchorMax - anchorMin, pr.size);
                return new Rect(-pivot.x * size.x, -pivot.y * size.y, size.x, size.y);
            }
        }

        Vector2 AnchorPoint
        {
            get
            {
                var pr = ParentRect;
                var a = new Vector2(Mathf.Lerp(anchorMin.x, anchorMax.x, pivot.x), Mathf.Lerp(anchorMin.y, anchorMax.y, pivot.y));
                return pr.min + Vector2.Scale(a, pr.size);
            }
        }

        public Vector2 anchoredPosition
        {
            get => (Vector2)localPosition - AnchorPoint;
            set { var a = AnchorPoint; localPosition = new Vector3(a.x + value.x, a.y + value.y, localPosition.z); }
        }

        public Vector3 anchoredPosition3D
        {
            get { var p = anchoredPosition; return new Vector3(p.x, p.y, localPosition.z); }
            set { anchoredPosition = value; localPosition = new Vector3(localPosition.x, localPosition.y, value.z); }
        }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            int i = (int)axis; var d = sizeDelta;
            d[i] = size - ParentRect.size[i] * (anchorMax[i] - anchorMin[i]);
            sizeDelta = d;
        }

    }

    public static class RectTransformUtility
    {
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) => cam == null ? (Vector2)worldPoint : (Vector2)cam.WorldToScreenPoint(worldPoint);

        // Screen point to the rect's local plane: directly without a camera (overlay canvas), else along the camera's ray.
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = Vector2.zero;
            Vector3 world = new Vector3(screenPoint.x, screenPoint.y, 0);
            if (cam != null)
            {
                var ray = cam.ScreenPointToRay(screenPoint);
                var normal = rect.rotation * Vector3.back;
                float den = Vector3.Dot(ray.direction, normal);
                if (Mathf.Abs(den) < 1e-6f) return false;
                float t = Vector3.Dot(rect.position - ray.origin, normal) / den;
                if (t < 0) return false;
                world = ray.GetPoint(t);
            }
            localPoint = rect.InverseTransformPoint(world);
            return true;
        }
    }
}
