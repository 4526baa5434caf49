// Stand-in for Unity (UnityEngine): not the engine. Only the members the game calls.
// Physics.Raycast tests the ray against the world bounds of the active, enabled colliders.
using System.Collections.Generic;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool enabled { get; set; } = true;
        protected abstract Bounds localBounds { get; }
        public Bounds bounds
        {
            get
            {
                var lb = localBounds; var t = transform; var s = t.lossyScale; var r = t.rotation;
                var b = new Bounds(t.position + r * Vector3.Scale(lb.center, s), Vector3.zero);
                for (int i = 0; i < 8; i++)
                {
                    var e = new Vector3((i & 1) == 0 ? -lb.extents.x : lb.extents.x, (i & 2) == 0 ? -lb.extents.y : lb.extents.y, (i & 4) == 0 ? -lb.extents.z : lb.extents.z);
                    b.Encapsulate(t.position + r * Vector3.Scale(lb.center + e, s));
                }
                return b;
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        protected override Bounds localBounds => new Bounds(center, size);
    }

    public class MeshCollider : Collider
    {
        public Bounds meshBounds { get; set; } = new Bounds(Vector3.zero, Vector3.one); // the bounds of the mesh it was given
        protected override Bounds localBounds => meshBounds;
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public int direction { get; set; } = 1;
        protected override Bounds localBounds
        {
            get { var s = Vector3.one * (radius * 2); s[direction] = Mathf.Max(height, radius * 2); return new Bounds(center, s); }
        }
    }

    public class Collider2D : Behaviour { }

    public class Collision2D
    {
        public Collider2D collider { get; set; }
        public GameObject gameObject => collider != null ? collider.gameObject : null;
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public float distance { get; set; }
        public Collider collider { get; set; }
        public Transform transform => collider != null ? collider.transform : null;
    }

    public static class Physics
    {
        public static RaycastHit[] RaycastAll(Ray ray) => RaycastAll(ray, float.PositiveInfinity);
        /// <summary>
        /// A ray that starts inside a collider's bounds hits it at distance 0, whereas Unity's
        /// raycasts do not detect colliders the ray starts inside.
        /// </summary>
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance)
        {
            var hits = new List<RaycastHit>();
            foreach (var go in GameObject.all)
                if (go.activeInHierarchy)
                    foreach (var comp in go.components)
                        if (comp is Collider c && !c.destroyed && c.enabled && c.bounds.IntersectRay(ray, out float d) && d <= maxDistance)
                            hits.Add(new RaycastHit { point = ray.GetPoint(d), distance = d, collider = c });
            return hits.ToArray();
        }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray, out hitInfo, float.PositiveInfinity);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default; bool any = false;
            foreach (var h in RaycastAll(ray, maxDistance))
                if (!any || h.distance < hitInfo.distance) { hitInfo = h; any = true; }
            return any;
        }
    }
}
