// Stand-in for DOTween (DG.Tweening): tweens stepped once a frame by the host, with ease, delay, From, loops, ids and callbacks.
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening.Core;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<T>();
    public delegate void DOSetter<T>(T value);
}

namespace DG.Tweening.Plugins.Options
{
    public struct NoOptions
    {
    }
}

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// DOTween's Ease has many more values than these seven.
    /// </summary>
    public enum Ease
    {
        Linear,
        OutQuad,
        InCubic,
        OutCubic,
        InOutCubic,
        OutBounce,
        InOutFlash
    }

    /// <summary>
    /// DOTween also has an Incremental loop type, which is missing here.
    /// </summary>
    public enum LoopType
    {
        Restart,
        Yoyo
    }

    /// <summary>
    /// Only FastBeyond360 is defined; DOTween also has Fast, WorldAxisAdd and LocalAxisAdd.
    /// </summary>
    public enum RotateMode
    {
        FastBeyond360
    }

    /// <summary>
    /// Nothing here matches DOTween's tween extensions such as Kill, Pause or Play. A tween in this
    /// stub only ends by running out, by losing its target, or through DOTween.Complete or
    /// CompleteAll.
    /// </summary>
    public abstract class Tween
    {
        // Frame steps add up in float; this keeps 0.75 s at 45 frames of 1/60 s.
        const float Epsilon = 1e-4f;
        internal object id;
        internal float delay, duration, elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onStart, onUpdate, onComplete;
        internal UnityEngine.Object target;
        internal bool hasTarget, started, dead;

        internal Tween(UnityEngine.Object target, float duration)
        {
            this.target = target;
            hasTarget = (object)target != null;
            this.duration = duration;
            TweenManager.Add(this);
        }

        // Reads the start (and end) values; false when that failed and the tween must die.
        internal abstract bool Begin();
        // Sets the value at eased position p (0 start, 1 end); false when that failed.
        internal abstract bool Apply(float p);
        internal virtual void MakeFrom()
        {
        }

        bool Alive()
        {
            return !hasTarget || target != null;
        }

        static void Fire(TweenCallback callback)
        {
            if (callback != null) Engine.Guard(() => callback());
        }

        bool Done()
        {
            return duration <= 0f || (loops >= 0 && elapsed + Epsilon >= duration * loops);
        }

        float EndPosition()
        {
            return loopType == LoopType.Yoyo && loops > 0 && loops % 2 == 0 ? 0f : 1f;
        }

        float Position()
        {
            int loop = (int)Math.Floor(elapsed / duration);
            float f = Mathf.Clamp01(elapsed / duration - loop);
            if (loopType == LoopType.Yoyo && loop % 2 == 1) f = 1f - f;
            return Easing.Evaluate(ease, f);
        }

        internal void Step(float dt)
        {
            if (dead) return;
            if (!Alive())
            {
                dead = true;
                return;
            }
            if (!started)
            {
                if (delay > dt + Epsilon)
                {
                    delay -= dt;
                    return;
                }
                dt = Math.Max(0f, dt - delay);
                delay = 0f;
                started = true;
                if (!Begin())
                {
                    dead = true;
                    return;
                }
                Fire(onStart);
                if (dead) return;
            }
            elapsed += dt;
            bool done = Done();
            if (!Apply(done ? EndPosition() : Position()))
            {
                dead = true;
                return;
            }
            Fire(onUpdate);
            if (!done || dead) return;
            dead = true;
            Fire(onComplete);
        }

        internal void Complete(bool withCallbacks)
        {
            if (dead) return;
            dead = true;
            if (!Alive()) return;
            if (!started)
            {
                started = true;
                if (!Begin()) return;
                if (withCallbacks) Fire(onStart);
            }
            if (!Apply(EndPosition())) return;
            if (!withCallbacks) return;
            Fire(onUpdate);
            Fire(onComplete);
        }
    }

    public abstract class Tweener : Tween
    {
        internal Tweener(UnityEngine.Object target, float duration) : base(target, duration)
        {
        }
    }

    // A value read with get and written with set, moved from a to b.
    internal class ValueTweener<T> : Tweener
    {
        readonly Func<T> get;
        readonly Action<T> set;
        readonly Func<T, T> endFor;
        readonly Func<T, T, float, T> lerp;
        T a, b;
        bool captured;

        internal ValueTweener(UnityEngine.Object target, float duration, Func<T> get, Action<T> set, Func<T, T> endFor, Func<T, T, float, T> lerp) : base(target, duration)
        {
            this.get = get;
            this.set = set;
            this.endFor = endFor;
            this.lerp = lerp;
        }

        bool Read(out T value)
        {
            T v = default(T);
            bool ok = false;
            Engine.Guard(() =>
            {
                v = get();
                ok = true;
            });
            value = v;
            return ok;
        }

        bool Write(T value)
        {
            bool ok = false;
            Engine.Guard(() =>
            {
                set(value);
                ok = true;
            });
            return ok;
        }

        internal override bool Begin()
        {
            if (captured) return true;
            if (!Read(out a)) return false;
            b = endFor(a);
            captured = true;
            return true;
        }

        internal override bool Apply(float p)
        {
            return Write(lerp(a, b, p));
        }

        internal override void MakeFrom()
        {
            if (captured || started || dead) return;
            if (!Read(out b))
            {
                dead = true;
                return;
            }
            a = endFor(b);
            captured = true;
            if (!Write(a)) dead = true;
        }
    }

    // A value swung about its start by offset(p), which is zero at p = 0 and p = 1 (punch, shake).
    internal class OffsetTweener : Tweener
    {
        readonly Func<Vector3> get;
        readonly Action<Vector3> set;
        readonly Func<float, Vector3> offset;
        Vector3 start;

        internal OffsetTweener(UnityEngine.Object target, float duration, Func<Vector3> get, Action<Vector3> set, Func<float, Vector3> offset) : base(target, duration)
        {
            this.get = get;
            this.set = set;
            this.offset = offset;
        }

        internal override bool Begin()
        {
            start = get();
            return true;
        }

        internal override bool Apply(float p)
        {
            set(start + offset(p));
            return true;
        }
    }

    // Rotates by the change since the last step, so it adds to whatever else turns the transform.
    internal class BlendRotateTweener : Tweener
    {
        readonly Transform t;
        readonly Vector3 by;
        Vector3 done;

        internal BlendRotateTweener(Transform t, Vector3 by, float duration) : base(t, duration)
        {
            this.t = t;
            this.by = by;
        }

        internal override bool Begin()
        {
            return true;
        }

        internal override bool Apply(float p)
        {
            Vector3 now = by * p;
            t.localRotation = t.localRotation * Quaternion.Euler(now - done);
            done = now;
            return true;
        }
    }

    internal static class Easing
    {
        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: return 1f - (1f - t) * (1f - t) * (1f - t);
                case Ease.InOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - Mathf.Pow(2f - 2f * t, 3f) / 2f;
                case Ease.OutBounce: return OutBounce(t);
                case Ease.InOutFlash:
                    // Approximation: an in-out quad with a flicker that dips back once on the way.
                    float q = t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
                    return Mathf.Clamp01(q + 0.25f * Mathf.Sin(4f * Mathf.PI * t));
                default: return 1f - (1f - t) * (1f - t);
            }
        }

        static float OutBounce(float t)
        {
            const float n = 7.5625f, d = 2.75f;
            if (t < 1f / d) return n * t * t;
            if (t < 2f / d)
            {
                t -= 1.5f / d;
                return n * t * t + 0.75f;
            }
            if (t < 2.5f / d)
            {
                t -= 2.25f / d;
                return n * t * t + 0.9375f;
            }
            t -= 2.625f / d;
            return n * t * t + 0.984375f;
        }
    }

    internal static class TweenManager
    {
        static readonly List<Tween> live = new List<Tween>();

        /// <summary>
        /// Tweens move only when the host raises Engine.Tick, and all of them die without callbacks
        /// on Engine.Cleared. Real DOTween steps tweens from its own component.
        /// </summary>
        static TweenManager()
        {
            Engine.Tick += Step;
            Engine.Cleared += Clear;
        }

        internal static void Add(Tween t)
        {
            live.Add(t);
        }

        internal static Tween[] All()
        {
            return live.ToArray();
        }

        static void Step()
        {
            float dt = Time.deltaTime;
            foreach (Tween t in live.ToArray()) t.Step(dt);
            live.RemoveAll(t => t.dead);
        }

        static void Clear()
        {
            foreach (Tween t in live) t.dead = true;
            live.Clear();
        }
    }

    public static class DOTween
    {
        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return new ValueTweener<float>(null, duration, () => getter(), v => setter(v), s => endValue, Lerp.Float);
        }

        public static Tweener ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration)
        {
            return new ValueTweener<Color>(null, duration, () => getter(), v => setter(v), s => new Color(s.r, s.g, s.b, endValue), Lerp.Colour);
        }

        /// <summary>
        /// Matches tweens by id only and always fires their callbacks. DOTween's Complete also
        /// matches a tween's target, and its withCallbacks flag defaults to false.
        /// </summary>
        public static int Complete(object id)
        {
            int n = 0;
            foreach (Tween t in TweenManager.All())
            {
                if (t.dead || t.id == null || !t.id.Equals(id)) continue;
                t.Complete(true);
                n++;
            }
            return n;
        }

        /// <summary>
        /// Callbacks fire by default here, while DOTween's CompleteAll defaults withCallbacks to
        /// false.
        /// </summary>
        public static int CompleteAll(bool withCallbacks = true)
        {
            int n = 0;
            foreach (Tween t in TweenManager.All())
            {
                if (t.dead) continue;
                t.Complete(withCallbacks);
                n++;
            }
            return n;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (!t.started) t.delay = delay;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops < 0 ? -1 : Math.Max(1, loops);
            t.loopType = loopType;
            return t;
        }

        public static T SetId<T>(this T t, object id) where T : Tween
        {
            t.id = id;
            return t;
        }

        public static T From<T>(this T t) where T : Tween
        {
            t.MakeFrom();
            return t;
        }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onStart = action;
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onUpdate = action;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    internal static class Lerp
    {
        internal static float Float(float a, float b, float p)
        {
            return a + (b - a) * p;
        }

        internal static Vector3 Vector(Vector3 a, Vector3 b, float p)
        {
            return a + (b - a) * p;
        }

        internal static Color Colour(Color a, Color b, float p)
        {
            return new Color(a.r + (b.r - a.r) * p, a.g + (b.g - a.g) * p, a.b + (b.b - a.b) * p, a.a + (b.a - a.a) * p);
        }
    }
}
