// Stand-in for UnityEngine's Canvas (its place in the hierarchy only) and RectTransformUtility's
// bounds of a rect in another's space, with the Bounds they come in.
namespace UnityEngine
{
    [RequireComponent(typeof(RectTransform))]
    public sealed class Canvas : Behaviour
    {
        /// <summary>The outermost Canvas among this one and its ancestors.</summary>
        public Canvas rootCanvas
        {
            get
            {
                var root = this;
                for (var t = transform.parent; t != null; t = t.parent)
                {
                    var c = t.GetComponent<Canvas>();
                    if (c != null) root = c;
                }
                return root;
            }
        }
    }

    public struct Bounds
    {
        public Vector3 center, extents;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }
        public Vector3 size => extents * 2f;
        public Vector3 min => center - extents;
        public Vector3 max => center + extents;
        public void Encapsulate(Vector3 p)
        {
            Vector3 a = min, b = max;
            var lo = new Vector3(Mathf.Min(a.x, p.x), Mathf.Min(a.y, p.y), Mathf.Min(a.z, p.z));
            var hi = new Vector3(Mathf.Max(b.x, p.x), Mathf.Max(b.y, p.y), Mathf.Max(b.z, p.z));
            center = (lo + hi) * 0.5f;
            extents = (hi - lo) * 0.5f;
        }
    }

    public static class RectTransformUtility
    {
        /// <summary>The box around the corners of child's rect and of the active RectTransforms under it,
        /// in root's local space; a zero box when there are none.</summary>
        public static Bounds CalculateRelativeRectTransformBounds(Transform root, Transform child)
        {
            var rects = child.GetComponentsInChildren<RectTransform>(false);
            if (rects.Length == 0) return new Bounds(Vector3.zero, Vector3.zero);
            var corners = new Vector3[4];
            Bounds? box = null;
            foreach (var rt in rects)
            {
                rt.GetWorldCorners(corners);
                foreach (var w in corners)
                {
                    var p = root.InverseTransformPoint(w);
                    if (box == null) box = new Bounds(p, Vector3.zero);
                    else { var b = box.Value; b.Encapsulate(p); box = b; }
                }
            }
            return box.Value;
        }
    }
}
