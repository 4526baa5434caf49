// Stand-in for Unity (UnityEngine): not the engine. Only the members the game calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfRaw = true, placeholder, dontDestroy, isAsset;
        internal int fillDepth;
        internal Type[] lacks = Type.EmptyTypes;   // prefab content: components its prefab doesn't hold (a placeholder doesn't add them)
        Transform tr;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, typeof(Transform), false, false) { }

        internal GameObject(string name, Type transformType, bool placeholder, bool isAsset)
        {
            this.name = name;
            this.placeholder = placeholder;
            this.isAsset = isAsset;
            tr = (Transform)AddRaw(transformType);
            all.Add(this);
        }

        // A blank object standing for missing prefab content: see GetComponent, Transform.Find and FillFields.
        internal static GameObject Blank(string name, Transform parent, int depth)
        {
            var go = new GameObject(name, parent != null ? parent.GetType() : typeof(Transform), true, false) { fillDepth = depth };
            if (parent != null) go.transform.SetParent(parent, false);
            return go;
        }

        public Transform transform => tr;
        public GameObject gameObject => this;
        /// <summary>
        /// Any int is kept as the layer here, while Unity allows only layers 0 to 31.
        /// </summary>
        public int layer { get; set; }
        /// <summary>
        /// Any string is taken as a tag here, while Unity throws for a tag not defined in the
        /// project.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public bool activeSelf => activeSelfRaw;
        public bool activeInHierarchy => !destroyed && activeSelfRaw && !isAsset && (tr.parentT == null || tr.parentT.gameObject.activeInHierarchy);
        public bool active => activeInHierarchy;

        public void SetActive(bool value)
        {
            if (activeSelfRaw == value) return;
            bool was = activeInHierarchy;
            activeSelfRaw = value;
            PlayerLoop.HierarchyChanged(this, was);
        }

        internal void ActivateTree()
        {
            foreach (var go in Tree(this, false).ToArray())
                foreach (var c in go.components.ToArray())
                    if (c is MonoBehaviour mb && go.activeInHierarchy && !PlayerLoop.building) mb.Activate();
        }

        internal void DeactivateTree()
        {
            foreach (var go in Tree(this, true).ToArray())
                foreach (var c in go.components.ToArray())
                    if (c is MonoBehaviour mb && !go.activeInHierarchy) mb.Deactivate();
        }

        // This object and its descendants, depth first (inactive ones too when asked).
        internal static IEnumerable<GameObject> Tree(GameObject root, bool includeInactive)
        {
            if (!includeInactive && !root.activeInHierarchy) yield break;
            yield return root;
            foreach (var child in root.tr.children.ToArray())
                foreach (var go in Tree(child.gameObject, includeInactive)) yield return go;
        }

        internal Component AddRaw(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            if (c is MonoBehaviour mb) PlayerLoop.behaviours.Add(mb);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type.IsInstanceOfType(tr)) return tr;
                var old = tr;
                components.Remove(old);
                tr = (Transform)AddRaw(type);
                components.Remove(tr);
                components.Insert(0, tr);
                tr.TakeOver(old);
                return tr;
            }
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var t in req.types)
                    if (t != null && FindComponent(t) == null) AddComponent(t);
            var c = AddRaw(type);
            // A placeholder also fills the new component's null Unity-object fields with blank
            // objects, where Unity leaves such references null.
            if (placeholder) FillFields(c);
            if (c is MonoBehaviour mb && activeInHierarchy && !PlayerLoop.building) mb.Activate();
            return c;
        }

        // Placeholder only: fields of Unity-object type of a game component get blank children named after the field.
        void FillFields(Component c)
        {
            if (c.GetType().Assembly == typeof(Object).Assembly) return;
            foreach (var f in SerializedFields(c.GetType()))
            {
                if (f.GetValue(c) != null) continue;
                Type ft = f.FieldType;
                if (ft.IsArray) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(ft));
                else if (fillDepth > 3) continue;   // serialized arrays are never null; blank children stop at this depth
                else if (ft == typeof(GameObject) || (typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract))
                {
                    Transform child = tr.children.FirstOrDefault(t => t.name == f.Name && !t.destroyed) ?? Blank(f.Name, tr, fillDepth + 1).transform;
                    f.SetValue(c, ft == typeof(GameObject) ? child.gameObject : (object)child.gameObject.GetComponent(ft));
                }
                else if (typeof(Object).IsAssignableFrom(ft) && !typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract)
                    f.SetValue(c, Resources.Blank(ft, f.Name));
            }
        }

        internal Component FindComponent(Type type)
        {
            foreach (var c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        internal Component GetComponent(Type type)
        {
            var c = FindComponent(type);
            // On a placeholder, a missing concrete component type that is not in lacks is added
            // and returned, where Unity's GetComponent gives null.
            if (c == null && placeholder && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && Array.IndexOf(lacks, type) < 0) c = AddComponent(type);
            return c;
        }

        public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => Tree(this, false).SelectMany(g => g.GetComponents<T>()).ToArray();
        public T GetComponentInParent<T>()
        {
            for (Transform t = tr; t != null; t = t.parentT)
                if (t.gameObject.activeInHierarchy)
                    foreach (var c in t.gameObject.GetComponents<T>()) return c;
            return default;
        }

        public void SendMessage(string methodName) => SendMessage(methodName, null);
        public void SendMessage(string methodName, object value)
        {
            if (!activeInHierarchy) return;
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) mb.Call(methodName, value);
        }

        public static GameObject Find(string name)
        {
            var parts = name.Trim('/').Split('/');
            foreach (var go in all.ToArray())
            {
                if (!go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
                Transform t = go.tr;
                int i = parts.Length - 1;
                while (i > 0 && t.parentT != null && t.parentT.name == parts[i - 1]) { t = t.parentT; i--; }
                if (i == 0 && (!name.StartsWith("/") || t.parentT == null)) return go;
            }
            return null;
        }

        /// <summary>
        /// An undefined tag gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => all.FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);

        internal void DestroyNow()
        {
            if (destroyed) return;
            var tree = Tree(this, true).ToArray();
            foreach (var go in tree)
                foreach (var c in go.components.ToArray())
                    if (c is MonoBehaviour mb) mb.Deactivate();
            foreach (var go in tree)
                foreach (var c in go.components.ToArray())
                    if (c is MonoBehaviour mb) mb.Dispose();
            foreach (var go in tree)
            {
                foreach (var c in go.components) c.destroyed = true;
                go.destroyed = true;
                all.Remove(go);
            }
            tr.parentT?.children.Remove(tr);
            tr.parentT = null;
        }
    }
}
