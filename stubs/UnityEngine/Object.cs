// Stand-in for Unity (UnityEngine): not the engine. Only the members the game calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        readonly int id = ++nextId;
        string objName;
        internal bool destroyed;

        public string name
        {
            get { return this is Component c ? c.gameObject.objName : objName; }
            set { if (this is Component c) c.gameObject.objName = value; else objName = value; }
        }

        public int GetInstanceID() => id;
        public override string ToString() => name + " (" + GetType().FullName + ")";
        public override bool Equals(object o) => o is Object other ? this == other : o == null && !this;
        public override int GetHashCode() => id;

        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null)) return !(bool)a && !(bool)b;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static Object Instantiate(Object original) => Clone(original, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Clone(original, (position, rotation));
        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null);

        // Deep copy of the hierarchy and its components; references into the source hierarchy point into the copy.
        static Object Clone(Object original, (Vector3 pos, Quaternion rot)? pose)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcRoot = original is Component oc ? oc.gameObject : original as GameObject;
            if (srcRoot == null)
            {
                var copy = (Object)Activator.CreateInstance(original.GetType());
                CopyFields(original, copy, new Dictionary<Object, Object>());
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            GameObject root = CloneTree(srcRoot, map);
            root.name = srcRoot.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component sc) CopyFields(sc, pair.Value, map);
            if (pose.HasValue) { root.transform.localPosition = pose.Value.pos; root.transform.localRotation = pose.Value.rot; }
            if (root.activeInHierarchy) root.ActivateTree();
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, src.transform.GetType(), src.placeholder, false);
            map[src] = go;
            go.activeSelfRaw = src.activeSelf; go.layer = src.layer; go.tag = src.tag; go.fillDepth = src.fillDepth; go.lacks = src.lacks;
            Transform t = go.transform, st = src.transform;
            map[st] = t;
            t.CopyPose(st);
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var copy = go.AddRaw(c.GetType());
                if (c is Behaviour b) ((Behaviour)copy).enabledRaw = b.enabledRaw;
                map[c] = copy;
            }
            foreach (Transform child in st.children.ToArray())
                if (!child.gameObject.destroyed) CloneTree(child.gameObject, map).transform.SetParentSilently(t);
            return go;
        }

        static readonly Dictionary<Type, System.Reflection.FieldInfo[]> copiedFields = new Dictionary<Type, System.Reflection.FieldInfo[]>();

        // Unity's own types: all their state; game types: what Unity serializes (public or [SerializeField], not [NonSerialized]).
        internal static System.Reflection.FieldInfo[] SerializedFields(Type type)
        {
            var list = new List<System.Reflection.FieldInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Transform) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (var f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (!engine && !(f.IsPublic || f.IsDefined(typeof(SerializeField), false))) continue;
                    if (f.IsNotSerialized) continue;
                    list.Add(f);
                }
            }
            return list.ToArray();
        }

        static void CopyFields(Object src, Object dst, Dictionary<Object, Object> map)
        {
            if (!copiedFields.TryGetValue(src.GetType(), out var fields)) copiedFields[src.GetType()] = fields = SerializedFields(src.GetType());
            foreach (var f in fields)
            {
                object v = f.GetValue(src), fresh = f.GetValue(dst);
                // Only arrays and generic lists get new instances: any other reference value keeps
                // the object the copy's own initializer made, or shares the source's when that is
                // null, whereas Unity copies the fields of a [Serializable] class into a fresh
                // instance.
                if (v == null || v is string || f.FieldType.IsValueType) f.SetValue(dst, v);
                else if (v is Object o) f.SetValue(dst, o is not null && map.TryGetValue(o, out var m) ? m : o);
                else if (v is Array a)
                {
                    var na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) na.SetValue(Remap(a.GetValue(i), map), i);
                    f.SetValue(dst, na);
                }
                else if (v is System.Collections.IList l && v.GetType().IsGenericType)
                {
                    var nl = (System.Collections.IList)Activator.CreateInstance(v.GetType());
                    foreach (var e in l) nl.Add(Remap(e, map));
                    f.SetValue(dst, nl);
                }
                else if (fresh == null) f.SetValue(dst, v);
            }
        }

        static object Remap(object v, Dictionary<Object, Object> map) => v is Object o && map.TryGetValue(o, out var m) ? m : v;

        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t)
        {
            if (!obj) return;
            PlayerLoop.destroyQueue.Add((obj, Time.time + t));
        }

        public static void DestroyImmediate(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go) go.DestroyNow();
            else if (obj is Component c) c.DestroyNow();
            else obj.destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target is Component c ? c.gameObject : target as GameObject;
            // A child object makes its whole root survive loads, silently; Unity instead warns
            // that DontDestroyOnLoad only works for root GameObjects.
            if (go != null) go.transform.root.gameObject.dontDestroy = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var go in GameObject.all.ToArray())
                if (go.activeInHierarchy)
                    foreach (var c in go.components)
                        if (c is T t && !c.destroyed) return t;
            return null;
        }
    }
}
