// Stand-in for Unity (UnityEngine): not the engine. Only the members the game calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    // Text assets come from files under the host's data folder; anything else is a blank placeholder named after its path.
    public static class Resources
    {
        static readonly string[] extensions = { ".txt", ".csv", ".json", ".bytes", ".xml" };
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        internal static Object Load(string path, Type type)
        {
            if (type == typeof(Object) || type == typeof(TextAsset))
            {
                if (!cache.TryGetValue("text:" + path, out var text))
                    foreach (var ext in extensions)
                    {
                        string file = PlayerLoop.DataPath(path + ext);
                        if (File.Exists(file)) { text = new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) }; break; }
                    }
                cache["text:" + path] = text;
                if (text != null || type == typeof(TextAsset)) return text;
            }
            bool prefab = type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);
            string key = (prefab ? "prefab" : type.FullName) + ":" + path, name = Path.GetFileName(path);
            // Where Unity's Load returns null for a path with no asset, this stub makes a blank
            // object named after the last path segment, caches it and returns that same object on
            // later loads.
            if (!cache.TryGetValue(key, out var o) || !o)
                cache[key] = o = prefab ? new GameObject(name, typeof(Transform), true, true) : Blank(type, name);
            return o is GameObject go && type != typeof(GameObject) && type != typeof(Object) ? go.GetComponent(type) : o;
        }

        internal static Object Blank(Type type, string name)
        {
            var o = type.GetConstructor(Type.EmptyTypes) != null ? (Object)Activator.CreateInstance(type) : (Object)RuntimeHelpers.GetUninitializedObject(type);
            o.name = name;
            return o;
        }

        // Every loaded asset may still be referenced: nothing is unloaded.
        public static AsyncOperation UnloadUnusedAssets()
        {
            return new AsyncOperation { isDone = true, progress = 1f };
        }
    }

    public class TextAsset : Object
    {
        readonly byte[] data;

        public TextAsset() : this(new byte[0]) { }
        internal TextAsset(byte[] data) { this.data = data; }

        public byte[] bytes => data;
        public string text => new StreamReader(new MemoryStream(data), System.Text.Encoding.UTF8, true).ReadToEnd();
        public override string ToString() => text;
    }
}
