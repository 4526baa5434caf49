// Stand-in for Unity (UnityEngine): not the engine. Only the members the game calls.
// A pinhole camera looking down its transform's forward (z) axis, perspective or orthographic, over the whole Screen.

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        float? fixedAspect;
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public int cullingMask { get; set; } = -1;
        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;
        public float aspect { get => fixedAspect ?? (float)pixelWidth / pixelHeight; set => fixedAspect = value; }

        // The first enabled camera tagged MainCamera; a scene without one gets Unity's default "Main Camera".
        public static Camera main
        {
            get
            {
                foreach (var g in GameObject.all)
                    if (g.activeInHierarchy && g.tag == "MainCamera" && g.FindComponent(typeof(Camera)) is Camera c && c.enabled) return c;
                var go = new GameObject("Main Camera") { tag = "MainCamera" };
                go.transform.position = new Vector3(0, 1, -10);
                return go.AddComponent<Camera>();
            }
        }

        // Half extents of the view at distance z in camera space.
        Vector2 HalfView(float z)
        {
            float h = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * z;
            return new Vector2(h * aspect, h);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            var local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            var half = HalfView(local.z);
            return new Vector3((local.x / half.x + 1) * 0.5f, (local.y / half.y + 1) * 0.5f, local.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var v = WorldToViewportPoint(position);
            return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var half = HalfView(position.z);
            var local = new Vector3((position.x / pixelWidth * 2 - 1) * half.x, (position.y / pixelHeight * 2 - 1) * half.y, position.z);
            return transform.position + transform.rotation * local;
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            var origin = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            return new Ray(origin, orthographic ? transform.rotation * Vector3.forward : origin - transform.position);
        }
    }
}
