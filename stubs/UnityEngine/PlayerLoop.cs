// Stand-in for Unity (UnityEngine): not the engine. The player loop and the settings the host gives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        public static string DataFolder = "Resources";
        public static string PrefsFile;
        public static RuntimePlatform Platform = RuntimePlatform.Android;
        public static string Version = "1.0";

        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<(Object obj, float due)> destroyQueue = new List<(Object, float)>();
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly List<(int index, AsyncOperation op)> pendingLoads = new List<(int, AsyncOperation)>();
        internal static bool building;
        internal static int sceneIndex = -1;
        static int phase;
        public static Action EarlyUpdate;
        internal static bool delivering;

        internal class Invocation { public MonoBehaviour owner; public string method; public float due, repeat; }

        // The host's registry: a scene's builder makes its root objects (placeholders with the game's components).
        public static void AddScene(string name, Action build) => scenes.Add((name, build));
        public static string SceneName(int index) => index >= 0 && index < scenes.Count ? scenes[index].name : "";
        public static GameObject Placeholder(string name) => GameObject.Blank(name, null, 0);
        public static void Plain(GameObject go) => go.placeholder = false;   // the object holds what it holds now, no more made-up content
        public static void Lacks(GameObject go, Type[] types) => go.lacks = types;   // components its prefab doesn't hold
        public static GameObject[] Roots() => GameObject.all.Where(g => g.transform.parentT == null && !g.isAsset && !g.destroyed).ToArray();
        internal static string DataPath(string file) => Path.Combine(DataFolder, file);

        public static void Frame()
        {
            var early = EarlyUpdate;   // the host's input events, delivered first in the frame as Unity's EventSystem does
            EarlyUpdate = null;
            delivering = true;
            early?.Invoke();
            delivering = false;
            Time.Advance();
            foreach (var mb in behaviours.ToArray())
                if (mb.live && !mb.started && !mb.destroyed) mb.RunStart();
            // FixedUpdate runs exactly once per frame for each live behaviour, whereas Unity runs
            // it zero or more times a frame to keep a fixed timestep.
            Each("FixedUpdate");
            Resume(0);
            Each("Update");
            Resume(1);
            RunInvokes();
            Each("LateUpdate");
            Resume(2);
            foreach (var d in destroyQueue.ToArray())
                if (d.due <= Time.time) { destroyQueue.Remove(d); Object.DestroyImmediate(d.obj); }
            LoadPending();
            Input.EndFrame();
        }

        static void Each(string message)
        {
            foreach (var mb in behaviours.ToArray())
                if (mb.live && mb.started && !mb.destroyed && mb.liveFrame != Time.frameCount && mb.Has(message)) mb.Call(message);
        }

        internal static void HierarchyChanged(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy;
            if (now && !wasActive) go.ActivateTree();
            else if (!now && wasActive) go.DeactivateTree();
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator e)
        {
            if (e == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner };
            c.stack.Push(e);
            routines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            while (!c.done)
            {
                var top = c.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); Finish(c); return; }
                if (c.done) return;
                if (!moved)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) { Finish(c); return; }
                    continue;
                }
                if (top.Current is IEnumerator nested) { c.stack.Push(nested); continue; }
                c.waitFor = top.Current;
                c.yieldFrame = Time.frameCount;
                c.yieldPhase = phase;
                c.yieldTime = Time.time;
                return;
            }
        }

        static void Finish(Coroutine c) { c.done = true; routines.Remove(c); }

        internal static void StopRoutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (var c in routines.ToArray())
                if (c.owner == owner && (which == null || which(c))) Finish(c);
        }

        // kind 0: after FixedUpdate, 1: after Update, 2: end of frame.
        static void Resume(int kind)
        {
            phase++;
            foreach (var c in routines.ToArray())
            {
                if (c.done) continue;
                if (c.owner.destroyed) { Finish(c); continue; }
                bool ready = c.waitFor switch
                {
                    WaitForFixedUpdate _ => kind == 0 && c.yieldPhase < phase,
                    WaitForEndOfFrame _ => kind == 2 && c.yieldPhase < phase,
                    WaitForSeconds w => kind == 1 && c.yieldFrame < Time.frameCount && Time.time >= c.yieldTime + w.seconds,
                    Coroutine other => kind == 1 && other.done,
                    AsyncOperation op => kind == 1 && op.isDone,
                    _ => kind == 1 && c.yieldFrame < Time.frameCount
                };
                if (ready) Step(c);
            }
        }

        static void RunInvokes()
        {
            foreach (var inv in invokes.ToArray())
            {
                if (!invokes.Contains(inv) || inv.due > Time.time) continue;
                if (inv.owner.destroyed) { invokes.Remove(inv); continue; }
                if (inv.repeat > 0) inv.due += inv.repeat; else invokes.Remove(inv);
                inv.owner.Call(inv.method);
            }
        }

        internal static AsyncOperation RequestLoad(string name, int index)
        {
            if (name != null) index = scenes.FindIndex(s => s.name == name);
            if (index < 0 || index >= scenes.Count)
            {
                Debug.LogError("Scene '" + (name ?? index.ToString()) + "' couldn't be loaded because it has not been added to the build settings");
                return null;
            }
            var op = new AsyncOperation();
            pendingLoads.Add((index, op));
            return op;
        }

        // One load a frame: drops the current scene's objects (not DontDestroyOnLoad ones), then has the host build the next.
        static void LoadPending()
        {
            if (pendingLoads.Count == 0) return;
            var (index, op) = pendingLoads[0];
            if (!op.allowSceneActivation) { op.progress = 0.9f; return; }
            pendingLoads.RemoveAt(0);
            foreach (var root in Roots())
                if (!root.dontDestroy) root.DestroyNow();
            sceneIndex = index;
            building = true;
            try { scenes[index].build(); }
            catch (Exception e) { Debug.LogException(e); }
            finally { building = false; }
            foreach (var root in Roots()) root.ActivateTree();
            op.progress = 1f;
            op.isDone = true;
        }
    }
}
