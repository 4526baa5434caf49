// Stand-in for DOTween (DG.Tweening): not the real library. Only the members the game calls.
// Tweens are stepped each frame by a hidden DontDestroyOnLoad object, with UnityEngine.Time.deltaTime.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public enum Ease { Unset, Linear, OutQuad, InCubic, OutCubic, InOutCubic, InQuint, OutQuint, InCirc, InOutCirc, InOutBack }
    public enum LoopType { Restart, Yoyo }
    public enum RotateMode { Fast }
    public enum AxisConstraint { None = 0, X = 2, Y = 4, Z = 8 }

    public abstract class Tween
    {
        internal object target;
        internal float duration, delay, elapsed;
        internal Ease ease = Ease.OutQuad;
        internal int loops = 1, stepsDone;
        internal LoopType loopType;
        internal bool autoKill = true, started, completed, killed;
        internal TweenCallback onStart, onUpdate, onStepComplete, onComplete;

        internal abstract void Startup();
        internal abstract void Apply(float e);

        internal void Step(float dt)
        {
            if (completed) return;
            if (target is UnityEngine.Object o && !o) { Kill(false); return; } // DOTween's safe mode: target destroyed
            if (!started)
            {
                delay -= dt;
                if (delay > 0) return;
                dt = -delay;
                started = true;
                Startup();
                onStart?.Invoke();
            }
            elapsed += dt;
            bool finished = duration <= 0 || (loops >= 0 && elapsed >= duration * loops);
            int done = finished ? Math.Max(loops, 1) : (int)(elapsed / duration);
            float t = finished ? 1 : (elapsed - done * duration) / duration;
            if (loopType == LoopType.Yoyo && (finished ? done - 1 : done) % 2 == 1) t = 1 - t;
            Apply(t >= 1 ? 1 : t <= 0 ? 0 : Evaluate(ease, t));
            onUpdate?.Invoke();
            for (; stepsDone < done && !killed; stepsDone++) onStepComplete?.Invoke();
            if (finished && !killed) Finish();
        }

        void Finish()
        {
            completed = true;
            onComplete?.Invoke();
            if (autoKill) Kill(false);
        }

        internal void Kill(bool complete)
        {
            if (killed) return;
            if (complete && !completed) Step(float.PositiveInfinity);
            killed = true;
            DOTween.tweens.Remove(this);
        }

        static float Evaluate(Ease ease, float t)
        {
            const float s = 1.70158f * 1.525f;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: t -= 1; return t * t * t + 1;
                case Ease.InOutCubic: t *= 2; if (t < 1) return 0.5f * t * t * t; t -= 2; return 0.5f * (t * t * t + 2);
                case Ease.InQuint: return t * t * t * t * t;
                case Ease.OutQuint: t -= 1; return t * t * t * t * t + 1;
                case Ease.InCirc: return -((float)Math.Sqrt(1 - t * t) - 1);
                case Ease.InOutCirc:
                    t *= 2;
                    if (t < 1) return -0.5f * ((float)Math.Sqrt(1 - t * t) - 1);
                    t -= 2; return 0.5f * ((float)Math.Sqrt(1 - t * t) + 1);
                case Ease.InOutBack:
                    t *= 2;
                    if (t < 1) return 0.5f * (t * t * ((s + 1) * t - s));
                    t -= 2; return 0.5f * (t * t * ((s + 1) * t + s) + 2);
                default: return -t * (t - 2); // OutQuad, DOTween's default ease (also for Unset)
            }
        }
    }

    public abstract class Tweener : Tween
    {
        public abstract Tweener ChangeStartValue(object newStartValue, float newDuration = -1);
    }

    // One value tweened from its value at start-up (after the delay) to its end value.
    internal sealed class TweenerCore<T> : Tweener
    {
        readonly DOGetter<T> getter;
        readonly DOSetter<T> setter;
        readonly Func<T, T, float, T> lerp;
        T start, end;
        bool startSet;

        internal TweenerCore(object target, DOGetter<T> getter, DOSetter<T> setter, T end, float duration, Func<T, T, float, T> lerp)
        {
            this.target = target; this.getter = getter; this.setter = setter; this.end = end; this.duration = duration; this.lerp = lerp;
            DOTween.Add(this);
        }

        internal override void Startup() { if (!startSet) start = getter(); }
        internal override void Apply(float e) => setter(lerp(start, end, e));

        /// <summary>
        /// DOTween's ChangeStartValue also rewinds the tween. This stub only swaps the start value
        /// and duration, so a running tween keeps its elapsed time and continues on the new
        /// interpolation.
        /// </summary>
        public override Tweener ChangeStartValue(object newStartValue, float newDuration = -1)
        {
            if (newStartValue is T v) { start = v; startSet = true; } // DOTween ignores a value of the wrong type
            if (newDuration > 0) duration = newDuration;
            return this;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenComponent driver;

        public static void Init() => EnsureDriver();

        static void EnsureDriver()
        {
            if (driver) return;
            GameObject go = new GameObject("[DOTween]");
            UnityEngine.Object.DontDestroyOnLoad(go);
            driver = go.AddComponent<DOTweenComponent>();
        }

        internal static void Add(Tween t) { EnsureDriver(); tweens.Add(t); }

        internal static void Update(float dt)
        {
            foreach (Tween t in tweens.ToArray()) if (!t.killed) t.Step(dt);
        }

        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration) =>
            new TweenerCore<int>(null, getter, setter, endValue, duration, (a, b, e) => (int)Math.Round(a + (b - a) * e));

        public static Tweener ToAxis(DOGetter<Vector3> getter, DOSetter<Vector3> setter, float endValue, float duration, AxisConstraint axisConstraint = AxisConstraint.X) =>
            Axis(null, getter, setter, endValue, duration, axisConstraint == AxisConstraint.Y ? 1 : axisConstraint == AxisConstraint.Z ? 2 : 0, false);

        // A Vector3 tween that moves one axis and leaves the others as they are at each step.
        internal static Tweener Axis(object target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, float endValue, float duration, int axis, bool snapping)
        {
            Vector3 end = Vector3.zero; end[axis] = endValue;
            return new TweenerCore<Vector3>(target, getter, setter, end, duration, (a, b, e) =>
            {
                Vector3 v = getter();
                v[axis] = e == 1 ? b[axis] : a[axis] + (b[axis] - a[axis]) * e;
                if (snapping) v[axis] = (float)Math.Round(v[axis]);
                return v;
            });
        }

        /// <summary>
        /// Matches only a tween's target, whereas DOTween's Kill also matches tweens whose id
        /// equals targetOrId.
        /// </summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            int n = 0;
            foreach (Tween t in tweens.ToArray())
                if (!t.killed && Equals(t.target, targetOrId)) { t.Kill(complete); n++; }
            return n;
        }
    }

    internal sealed class DOTweenComponent : MonoBehaviour
    {
        void Update() => DOTween.Update(Time.deltaTime);
    }

    public static class TweenExtensions
    {
        public static T Play<T>(this T t) where T : Tween => t; // tweens play from creation; nothing in the game pauses them
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease == Ease.Unset ? Ease.OutQuad : ease; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        /// <summary>
        /// DOTween ignores SetLoops once the tween has started, but this stub applies the new loop
        /// count and type even to a running tween.
        /// </summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween { t.autoKill = autoKillOnCompletion; return t; }
        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.onStart = action; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
        public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween { t.onStepComplete = action; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class ShortcutExtensions
    {
        static Vector3 Snap(Vector3 v, bool snapping) => snapping ? new Vector3((float)Math.Round(v.x), (float)Math.Round(v.y), (float)Math.Round(v.z)) : v;
        static Tweener V3(object target, DOGetter<Vector3> g, DOSetter<Vector3> s, Vector3 end, float duration, bool snapping = false) =>
            new TweenerCore<Vector3>(target, g, s, end, duration, (a, b, e) => e == 1 ? b : Snap(Vector3.LerpUnclamped(a, b, e), snapping));

        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            V3(target, () => target.localScale, v => target.localScale = v, endValue, duration);
        public static Tweener DOScale(this Transform target, float endValue, float duration) =>
            DOScale(target, new Vector3(endValue, endValue, endValue), duration);
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) =>
            V3(target, () => target.position, v => target.position = v, endValue, duration, snapping);
        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false) =>
            DOTween.Axis(target, () => target.position, v => target.position = v, endValue, duration, 0, snapping);
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) =>
            V3(target, () => target.localPosition, v => target.localPosition = v, endValue, duration, snapping);
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false) =>
            DOTween.Axis(target, () => target.localPosition, v => target.localPosition = v, endValue, duration, 0, snapping);
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false) =>
            DOTween.Axis(target, () => target.localPosition, v => target.localPosition = v, endValue, duration, 1, snapping);
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Quaternion end = Quaternion.Euler(endValue);
            return new TweenerCore<Quaternion>(target, () => target.localRotation, q => target.localRotation = q, end, duration,
                (a, b, e) => e == 1 ? b : Quaternion.Slerp(a, b, e));
        }

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false) =>
            V3(target, () => target.anchoredPosition, v => target.anchoredPosition = v, endValue, duration, snapping);
        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false) =>
            DOTween.Axis(target, () => target.anchoredPosition, v => target.anchoredPosition = v, endValue, duration, 0, snapping);
        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false) =>
            DOTween.Axis(target, () => target.anchoredPosition, v => target.anchoredPosition = v, endValue, duration, 1, snapping);
        public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration, bool snapping = false) =>
            V3(target, () => target.sizeDelta, v => target.sizeDelta = v, endValue, duration, snapping);

        public static Tweener DOFade(this UnityEngine.UI.Graphic target, float endValue, float duration) =>
            new TweenerCore<float>(target, () => target.color.a, a => { Color c = target.color; c.a = a; target.color = c; }, endValue, duration,
                (a, b, e) => e == 1 ? b : a + (b - a) * e);
        public static Tweener DOValue(this UnityEngine.UI.Slider target, float endValue, float duration, bool snapping = false) =>
            new TweenerCore<float>(target, () => target.value, v => target.value = v, endValue, duration,
                (a, b, e) => e == 1 ? b : snapping ? (float)Math.Round(a + (b - a) * e) : a + (b - a) * e);
    }
}
