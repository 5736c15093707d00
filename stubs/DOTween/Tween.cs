// Stand-in for DOTween's Tween, Tweener and Sequence (DG.Tweening) and the settings that src/ chains
// on them (TweenSettingsExtensions). A tween plays on the engine stand-in's frame clock: it starts
// (reads its start value) once its delay is over, eases from start to end over its duration, loops,
// and calls OnComplete once when its last loop ends.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal const float Eps = 1e-4f;
        internal object id, target;
        internal float delay, duration, position;
        internal int loops = 1, lastLoop;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal UnityEngine.AnimationCurve easeCurve;
        internal bool relative, speedBased, started, completed, killed, nested;
        internal TweenCallback onStart, onComplete;

        internal Tween() { TweenManager.Add(this); }

        internal float Length => delay + duration * Math.Max(loops, 1);

        internal bool TargetGone() => target is UnityEngine.Object o && o == null;

        /// <summary>Stops the tween where it is; with complete, first sends it to its end and calls OnComplete.</summary>
        public void Kill(bool complete = false)
        {
            if (killed) return;
            if (complete && loops >= 0 && !TargetGone())
            {
                TweenManager.targetLost = false;
                Goto(float.PositiveInfinity);
            }
            killed = true;
        }

        /// <summary>Sends the tween to time p (its delay included), starting it if it reaches it.</summary>
        internal void Goto(float p)
        {
            position = p;
            if (!started)
            {
                if (p < delay - Eps) return;
                started = true;
                Startup();
                onStart?.Invoke();
                if (killed) return;
            }
            float local = Math.Max(0, p - delay), frac;
            int n;
            bool done = loops >= 0 && local >= duration * loops - Eps;
            if (done) { n = Math.Max(loops, 1) - 1; frac = 1; }
            else if (duration <= 0) { n = 0; frac = 1; }
            else { n = (int)(local / duration); frac = (local - n * duration) / duration; }
            if (n > lastLoop)
            {
                if (loopType == LoopType.Restart) { Apply(1); Rewind(); }
                lastLoop = n;
            }
            if (loopType == LoopType.Yoyo && n % 2 == 1) frac = 1 - frac;
            Apply(frac);
            if (killed || TweenManager.targetLost) return;
            if (done && !completed) { completed = true; onComplete?.Invoke(); }
        }

        internal abstract void Startup();
        internal abstract void Apply(float frac);
        internal virtual void Rewind() { }

        internal static float Evaluate(Ease e, float t)
        {
            const float s = 1.70158f;
            switch (e)
            {
                case Ease.Linear: return t;
                case Ease.InQuad: return t * t;
                case Ease.OutQuad: return t * (2 - t);
                case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : -1 + (4 - 2 * t) * t;
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: t -= 1; return t * t * t + 1;
                case Ease.InOutCubic: return t < 0.5f ? 4 * t * t * t : (t - 1) * (2 * t - 2) * (2 * t - 2) + 1;
                case Ease.InQuint: return t * t * t * t * t;
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
                case Ease.InBack: return t * t * ((s + 1) * t - s);
                case Ease.OutBack: t -= 1; return t * t * ((s + 1) * t + s) + 1;
                case Ease.InCirc: return -((float)Math.Sqrt(1 - t * t) - 1);
                default: return t;
            }
        }
    }

    public abstract class Tweener : Tween
    {
        internal abstract void MakeFrom();
    }

    /// <summary>A tween of one value of type T, read through a getter and written through a setter.</summary>
    internal sealed class ValueTweener<T> : Tweener
    {
        readonly Func<T> getter;
        readonly Action<T> setter;
        readonly TweenOps<T> ops;
        T endValue, from, to;
        internal Func<T, T, T> adjustEnd;
        internal Func<T, T> snap;
        internal Action onStartup;

        internal ValueTweener(object target, Func<T> getter, Action<T> setter, T endValue, float duration, TweenOps<T> ops)
        {
            this.target = target; this.getter = getter; this.setter = setter;
            this.endValue = endValue; this.duration = duration; this.ops = ops;
        }

        internal override void Startup()
        {
            onStartup?.Invoke();
            from = getter();
            to = relative ? ops.add(from, endValue) : endValue;
            if (adjustEnd != null) to = adjustEnd(from, to);
            if (speedBased) duration = duration > 0 ? ops.distance(from, to) / duration : 0;
        }

        internal override void Apply(float frac)
        {
            if (TargetGone()) { TweenManager.targetLost = true; return; }
            T v = ops.lerp(from, to, (easeCurve != null ? easeCurve.Evaluate(frac) : Evaluate(ease, frac)));
            setter(snap != null ? snap(v) : v);
        }

        // From(): the target jumps to the given value at once and the tween runs back to where it was.
        internal override void MakeFrom()
        {
            T current = getter();
            setter(relative ? ops.add(current, endValue) : endValue);
            endValue = current;
            relative = false;
        }
    }

    /// <summary>How a tweened type blends, adds (for relative tweens) and measures distance (for speed-based ones).</summary>
    internal sealed class TweenOps<T>
    {
        public Func<T, T, float, T> lerp;
        public Func<T, T, T> add;
        public Func<T, T, float> distance;
    }

    internal static class TweenOps
    {
        internal static readonly TweenOps<float> Floats = new TweenOps<float>
            { lerp = (a, b, t) => a + (b - a) * t, add = (a, b) => a + b, distance = (a, b) => Math.Abs(b - a) };
        internal static readonly TweenOps<Vector2> Vector2s = new TweenOps<Vector2>
            { lerp = (a, b, t) => a + (b - a) * t, add = (a, b) => a + b, distance = (a, b) => (b - a).magnitude };
        internal static readonly TweenOps<Vector3> Vector3s = new TweenOps<Vector3>
            { lerp = (a, b, t) => a + (b - a) * t, add = (a, b) => a + b, distance = (a, b) => (b - a).magnitude };
        internal static readonly TweenOps<Color> Colors = new TweenOps<Color>
            { lerp = (a, b, t) => a + (b - a) * t, add = (a, b) => a + b, distance = (a, b) => Math.Abs(b.a - a.a) };
    }

    /// <summary>A timeline of tweens and callbacks: Append plays after what is there, Join with the last one.</summary>
    public sealed class Sequence : Tween
    {
        sealed class Item { public float at; public Tween tween; public TweenCallback callback; public bool fired; }
        readonly List<Item> items = new List<Item>();
        float lastStart;

        internal Sequence() { ease = Ease.Linear; }

        public Sequence Append(Tween t) { Add(duration, t); return this; }
        public Sequence Join(Tween t) { Add(lastStart, t); return this; }
        public Sequence AppendInterval(float interval) { lastStart = duration; duration += interval; return this; }
        public Sequence AppendCallback(TweenCallback callback)
        {
            items.Add(new Item { at = duration, callback = callback });
            return this;
        }

        void Add(float at, Tween t)
        {
            TweenManager.active.Remove(t);
            t.nested = true;
            if (t.loops < 0) t.loops = 1;
            items.Add(new Item { at = at, tween = t });
            lastStart = at;
            duration = Math.Max(duration, at + t.Length);
        }

        internal override void Startup() { }

        internal override void Apply(float frac)
        {
            float time = (easeCurve != null ? easeCurve.Evaluate(frac) : Evaluate(ease, frac)) * duration;
            foreach (var item in items)
            {
                if (item.at > time + Eps) continue;
                if (item.callback != null)
                {
                    if (item.fired) continue;
                    item.fired = true;
                    item.callback();
                }
                else if (!item.tween.killed && !item.tween.completed) item.tween.Goto(time - item.at);
                if (killed || TweenManager.targetLost) return;
            }
        }

        // A new loop: every played child goes back to its start, last first, and the callbacks re-arm.
        internal override void Rewind()
        {
            for (int i = items.Count - 1; i >= 0; i--)
            {
                var item = items[i];
                item.fired = false;
                if (item.tween == null || !item.tween.started) continue;
                item.tween.Rewind();
                item.tween.completed = false;
                item.tween.lastLoop = 0;
                item.tween.Apply(0);
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; t.easeCurve = null; return t; }
        public static T SetEase<T>(this T t, UnityEngine.AnimationCurve curve) where T : Tween { t.easeCurve = curve; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops == 0 ? 1 : loops; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loopType = loopType;
            return t.SetLoops(loops);
        }
        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween { t.relative = isRelative; return t; }
        public static T SetSpeedBased<T>(this T t, bool isSpeedBased = true) where T : Tween { t.speedBased = isSpeedBased; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.onStart = action; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T From<T>(this T t) where T : Tweener { t.MakeFrom(); return t; }
    }
}
