// Stand-in for DOTween's shortcuts (DG.Tweening.ShortcutExtensions and the UI module
// DOTweenModuleUI): the DO... extensions on Transform, RectTransform, Graphic and Component that
// make a tween of one of the target's values, with the target as the tween's target.
using System;
using DG.Tweening.Plugins.Core.PathCore;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static Tweener Make<T>(object target, Func<T> getter, Action<T> setter, T endValue, float duration, TweenOps<T> ops) =>
            new ValueTweener<T>(target, getter, setter, endValue, duration, ops);

        static float Snap(float v) => (float)Math.Round(v);

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) =>
            new ValueTweener<Vector3>(target, () => target.position, v => target.position = v, endValue, duration, TweenOps.Vector3s)
                { snap = snapping ? v => new Vector3(Snap(v.x), Snap(v.y), Snap(v.z)) : null };

        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false) =>
            new ValueTweener<float>(target, () => target.position.x, x => { var p = target.position; p.x = x; target.position = p; },
                endValue, duration, TweenOps.Floats) { snap = snapping ? Snap : null };

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false) =>
            new ValueTweener<float>(target, () => target.position.y, y => { var p = target.position; p.y = y; target.position = p; },
                endValue, duration, TweenOps.Floats) { snap = snapping ? Snap : null };

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            Make(target, () => target.localScale, v => target.localScale = v, endValue, duration, TweenOps.Vector3s);

        public static Tweener DOScale(this Transform target, float endValue, float duration) =>
            target.DOScale(new Vector3(endValue, endValue, endValue), duration);

        public static Tweener DOScaleY(this Transform target, float endValue, float duration) =>
            Make(target, () => target.localScale.y, y => { var s = target.localScale; s.y = y; target.localScale = s; },
                endValue, duration, TweenOps.Floats);

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            Rotate(target, () => target.eulerAngles, v => target.eulerAngles = v, endValue, duration, mode);

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            Rotate(target, () => target.localEulerAngles, v => target.localEulerAngles = v, endValue, duration, mode);

        // Euler angles run from start to end; Fast takes each axis the short way round (never past 180°),
        // FastBeyond360 turns by the whole difference, so 0 to 360 is one full turn.
        static Tweener Rotate(Transform target, Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration, RotateMode mode)
        {
            var t = new ValueTweener<Vector3>(target, getter, setter, endValue, duration, TweenOps.Vector3s);
            if (mode == RotateMode.Fast)
                t.adjustEnd = (a, b) => new Vector3(a.x + DeltaAngle(a.x, b.x), a.y + DeltaAngle(a.y, b.y), a.z + DeltaAngle(a.z, b.z));
            return t;
        }

        static float DeltaAngle(float from, float to)
        {
            float d = (to - from) % 360f;
            if (d > 180f) d -= 360f;
            if (d < -180f) d += 360f;
            return d;
        }

        /// <summary>Moves the transform through the waypoints, from where it stands when the tween starts, at even speed.</summary>
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear,
            PathMode pathMode = PathMode.Full3D, int resolution = 10)
        {
            var p = new Path(pathType, path, resolution);
            return new ValueTweener<float>(target, () => 0f, perc => target.position = p.GetPoint(perc),
                1f, duration, TweenOps.Floats) { onStartup = () => p.Build(target.position) };
        }

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false) =>
            new ValueTweener<Vector2>(target, () => target.anchoredPosition, v => target.anchoredPosition = v, endValue, duration,
                TweenOps.Vector2s) { snap = snapping ? v => new Vector2(Snap(v.x), Snap(v.y)) : null };

        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false) =>
            new ValueTweener<float>(target, () => target.anchoredPosition.x,
                x => target.anchoredPosition = new Vector2(x, target.anchoredPosition.y), endValue, duration, TweenOps.Floats)
                { snap = snapping ? Snap : null };

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false) =>
            new ValueTweener<float>(target, () => target.anchoredPosition.y,
                y => target.anchoredPosition = new Vector2(target.anchoredPosition.x, y), endValue, duration, TweenOps.Floats)
                { snap = snapping ? Snap : null };

        public static Tweener DOColor(this Graphic target, Color endValue, float duration) =>
            Make(target, () => target.color, c => target.color = c, endValue, duration, TweenOps.Colors);

        public static Tweener DOFade(this Graphic target, float endValue, float duration) =>
            Make(target, () => target.color.a, a => { var c = target.color; c.a = a; target.color = c; }, endValue, duration, TweenOps.Floats);

        /// <summary>Kills the tweens whose target or id is this component, its transform or its game object.</summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            var go = target.gameObject;
            var tr = target.transform;
            // Besides the component itself, this stub also kills tweens whose target or id is the
            // component's transform or game object, whereas DOTween's own DOKill passes only the
            // component to DOTween.Kill, so it kills just the tweens whose target or id is that
            // component.
            return TweenManager.Kill(t => Is(t.target, target, tr, go) || Is(t.id, target, tr, go), complete);
        }

        static bool Is(object o, Component c, Transform tr, GameObject go) =>
            o != null && (ReferenceEquals(o, c) || ReferenceEquals(o, tr) || ReferenceEquals(o, go));
    }
}
