// Stand-in for Unity (UnityEngine): not the engine. Only the members the game calls.

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject => go;
        public Transform transform => go.transform;

        public T GetComponent<T>() => go.GetComponent<T>();
        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();
        public void SendMessage(string methodName) => go.SendMessage(methodName);

        internal void DestroyNow()
        {
            if (destroyed) return;
            // A Transform here destroys its whole GameObject, unlike Unity, which refuses to
            // destroy a Transform and logs an error.
            if (this is Transform) { go.DestroyNow(); return; }
            if (this is MonoBehaviour mb) { mb.Deactivate(); mb.Dispose(); }
            destroyed = true;
            go.components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        internal bool enabledRaw = true;

        public bool enabled
        {
            get => enabledRaw;
            set
            {
                if (enabledRaw == value) return;
                enabledRaw = value;
                if (this is MonoBehaviour mb && mb.awoken && go.activeInHierarchy)
                {
                    if (value) mb.Activate(); else mb.Deactivate();
                }
            }
        }

        public bool isActiveAndEnabled => enabledRaw && go.activeInHierarchy;
    }
}
