// Stand-in for Unity (UnityEngine): not the engine. Only the members the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, live;
        internal int liveFrame = -1;   // enabled by the frame's input events: updates from the next frame, as in Unity

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        // Unity calls its messages whatever their access, on the class or its bases.
        internal static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(mi => mi.Name == name && mi.GetParameters().Length <= 1 && !mi.IsGenericMethod).OrderBy(mi => mi.GetParameters().Length).FirstOrDefault();
            return methods[(type, name)] = m;
        }

        internal bool Has(string name) => Method(GetType(), name) != null;

        internal object Call(string name, object arg = null)
        {
            var m = Method(GetType(), name);
            if (m == null) return null;
            try
            {
                return m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { arg ?? (m.GetParameters()[0].ParameterType.IsValueType ? Activator.CreateInstance(m.GetParameters()[0].ParameterType) : null) });
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            return null;
        }

        internal void Activate()
        {
            if (destroyed || go.isAsset) return;
            if (!awoken) { awoken = true; Call("Awake"); }
            if (enabledRaw && !live && !destroyed && go.activeInHierarchy) { live = true; if (PlayerLoop.delivering) liveFrame = Time.frameCount + 1; Call("OnEnable"); }
        }

        internal void Deactivate()
        {
            if (!live) return;
            live = false;
            Call("OnDisable");
            if (!go.activeInHierarchy || destroyed) PlayerLoop.StopRoutines(this, null);
        }

        internal void Dispose()
        {
            PlayerLoop.StopRoutines(this, null);
            PlayerLoop.invokes.RemoveAll(i => i.owner == this);
            if (awoken) Call("OnDestroy");
            PlayerLoop.behaviours.Remove(this);
        }

        internal void RunStart()
        {
            started = true;
            if (Call("Start") is IEnumerator e) StartCoroutine(e);
        }

        public Coroutine StartCoroutine(IEnumerator routine) => PlayerLoop.Start(this, routine);
        public void StopCoroutine(Coroutine routine) => PlayerLoop.StopRoutines(this, c => c == routine);
        // The coroutine of that iterator method (its compiler-made class is named "<methodName>d__N").
        public void StopCoroutine(string methodName) =>
            StopCoroutine(PlayerLoop.routines.FirstOrDefault(c => c.owner == this && c.stack.Count > 0 && c.stack.Last().GetType().Name.StartsWith("<" + methodName + ">")));
        public void StopAllCoroutines() => PlayerLoop.StopRoutines(this, null);

        /// <summary>
        /// When due, a name the class lacks is skipped silently, as Call returns null; Unity logs
        /// an error that the method couldn't be called.
        /// </summary>
        public void Invoke(string methodName, float time) => PlayerLoop.invokes.Add(new PlayerLoop.Invocation { owner = this, method = methodName, due = Time.time + time, repeat = -1 });
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            PlayerLoop.invokes.Add(new PlayerLoop.Invocation { owner = this, method = methodName, due = Time.time + time, repeat = repeatRate });
        public void CancelInvoke(string methodName) => PlayerLoop.invokes.RemoveAll(i => i.owner == this && i.method == methodName);

        public static void print(object message) => Debug.Log(message);
    }
}
