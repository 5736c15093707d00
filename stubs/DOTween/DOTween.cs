// Stand-in for DOTween (Demigiant, namespace DG.Tweening): the DOTween static class, its enums and
// the tween manager, which advances every live tween on the engine stand-in's frame clock.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Linear, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic, InQuint, OutSine, InBack, OutBack, InCirc }
    public enum LoopType { Restart, Yoyo }
    public enum RotateMode { Fast, FastBeyond360 }
    public enum PathType { Linear, CatmullRom }
    public enum PathMode { Ignore, Full3D, TopDown2D, Sidescroller2D }

    public static class DOTween
    {
        /// <summary>A virtual tween: calls the setter with a float running from startValue to endValue.</summary>
        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            float v = startValue;
            return new ValueTweener<float>(null, () => v, x => { v = x; setter(x); }, endValue, duration, TweenOps.Floats);
        }

        public static Sequence Sequence() => new Sequence();

        /// <summary>Kills every running tween whose id or target is the given object; returns how many.</summary>
        public static int Kill(object targetOrId, bool complete = false) =>
            TweenManager.Kill(t => Matches(t, targetOrId), complete);

        public static bool IsTweening(object targetOrId) => TweenManager.active.Exists(t => !t.killed && Matches(t, targetOrId));

        static bool Matches(Tween t, object targetOrId) =>
            !ReferenceEquals(targetOrId, null) && (Equals(t.id, targetOrId) || Equals(t.target, targetOrId));
    }

    /// <summary>Keeps the live top-level tweens and advances them after the scripts' Update.</summary>
    internal static class TweenManager
    {
        internal static readonly List<Tween> active = new List<Tween>();
        internal static bool targetLost;

        static TweenManager()
        {
            UnityEngine.Engine.AfterUpdate += Update;
            UnityEngine.Engine.OnReset += active.Clear;
        }

        internal static void Add(Tween t) => active.Add(t);

        static void Update()
        {
            float dt = UnityEngine.Time.deltaTime;
            // Tweens made during this pass (in a callback) take their first step next frame.
            foreach (var t in active.ToArray())
            {
                if (t.killed) continue;
                if (t.TargetGone()) { t.killed = true; continue; }
                targetLost = false;
                t.Goto(t.position + dt);
                if (targetLost) t.killed = true;
                else if (t.completed && !t.killed) t.killed = true;
            }
            active.RemoveAll(t => t.killed);
        }

        internal static int Kill(Predicate<Tween> match, bool complete)
        {
            int n = 0;
            foreach (var t in active.ToArray())
            {
                if (t.killed || !match(t)) continue;
                t.Kill(complete);
                n++;
            }
            return n;
        }
    }
}

namespace DG.Tweening.Core
{
    public delegate void DOSetter<in T>(T pNewValue);
}
