// Stand-in for Unity's 2D physics (UnityEngine): Physics2D, Collider2D, BoxCollider2D, Rigidbody2D,
// ForceMode2D and Collision2D. Each fixed step it moves the rigidbodies by velocity, gravity, forces
// and MovePosition, then finds the overlapping pairs of enabled colliders on active objects
// (world-space axis-aligned boxes; rotation is ignored) and sends OnTriggerEnter2D / Stay2D / Exit2D
// when either of the two is a trigger, and OnCollisionEnter2D / Stay2D / Exit2D when neither is and
// at least one has a Rigidbody2D. There is no collision response: bodies pass through each other.
// Unlike Unity, a trigger pair needs no Rigidbody2D: any two overlapping colliders, one a trigger.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Physics2D
    {
        static readonly Vector2 defaultGravity = new Vector2(0, -9.81f);
        public static Vector2 gravity { get; set; } = defaultGravity;

        // The pairs that touched at the last step, each with whether it is a trigger pair.
        static readonly Dictionary<(Collider2D, Collider2D), bool> touching = new Dictionary<(Collider2D, Collider2D), bool>();

        static Physics2D()
        {
            Engine.FixedStep += Step;
            Engine.OnReset += () => { touching.Clear(); gravity = defaultGravity; };
        }

        /// <summary>Joins the frame clock (through the static constructor); called when a collider or rigidbody is made.</summary>
        internal static void Hook() { }

        static void Step()
        {
            float dt = Time.fixedDeltaTime;
            foreach (var rb in Engine.components.OfType<Rigidbody2D>().ToList())
                if (rb != null && rb.gameObject.activeInHierarchy) rb.Simulate(dt);

            var colliders = Engine.components.OfType<Collider2D>().Where(c => c.isActiveAndEnabled && c.HasShape).ToList();
            var now = new Dictionary<(Collider2D, Collider2D), bool>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject) continue;
                    var ra = a.attachedRigidbody; var rb = b.attachedRigidbody;
                    if (ra != null && ra == rb) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (!trigger && ra == null && rb == null) continue;
                    if (!a.Overlaps(b)) continue;
                    now[(a, b)] = trigger;
                }

            foreach (var pair in touching.ToList())
                if (!now.ContainsKey(pair.Key))
                {
                    touching.Remove(pair.Key);
                    Send(pair.Key.Item1, pair.Key.Item2, pair.Value, "Exit2D");
                }
            foreach (var pair in now)
            {
                bool stay = touching.ContainsKey(pair.Key);
                touching[pair.Key] = pair.Value;
                Send(pair.Key.Item1, pair.Key.Item2, pair.Value, stay ? "Stay2D" : "Enter2D");
            }
        }

        // Each side gets the message on its collider's object and, when different, its rigidbody's object.
        static void Send(Collider2D a, Collider2D b, bool trigger, string phase)
        {
            SendTo(a, b, trigger, phase);
            SendTo(b, a, trigger, phase);
        }

        static void SendTo(Collider2D self, Collider2D other, bool trigger, string phase)
        {
            if (self is null || self._destroyed || self.gameObject == null || !self.gameObject) return;
            object arg = trigger ? (object)other : new Collision2D(other, self);
            string message = (trigger ? "OnTrigger" : "OnCollision") + phase;
            Engine.SendToObject(self.gameObject, message, arg);
            var body = self.attachedRigidbody;
            if (body != null && body.gameObject != self.gameObject) Engine.SendToObject(body.gameObject, message, arg);
        }

        /// <summary>The enabled colliders on active objects that contain the world point.</summary>
        internal static List<Collider2D> CollidersAt(Vector2 point)
            => Engine.components.OfType<Collider2D>().Where(c => c.isActiveAndEnabled && c.HasShape && c.Contains(point)).ToList();
    }

    public enum ForceMode2D { Force = 0, Impulse = 1 }

    public class Collider2D : Behaviour
    {
        public Collider2D() { Physics2D.Hook(); }

        public bool isTrigger;
        public Vector2 offset;

        /// <summary>The Rigidbody2D on this object or the nearest one up its parents.</summary>
        public Rigidbody2D attachedRigidbody => gameObject?.GetComponentInParent<Rigidbody2D>();

        internal virtual bool HasShape => false;
        internal virtual Rect WorldBox() => default;

        internal bool Overlaps(Collider2D other)
        {
            Rect a = WorldBox(), b = other.WorldBox();
            return a.xMin <= b.xMax && b.xMin <= a.xMax && a.yMin <= b.yMax && b.yMin <= a.yMax;
        }

        internal bool Contains(Vector2 p)
        {
            var r = WorldBox();
            return p.x >= r.xMin && p.x <= r.xMax && p.y >= r.yMin && p.y <= r.yMax;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        Vector2 _size = Vector2.one;
        bool sizeSet;

        /// <summary>The box's size in the object's local units. Until set, as the editor fits a new
        /// collider to its object, it is the rect of a RectTransform, else (1, 1).</summary>
        public Vector2 size
        {
            get => sizeSet || !(transform is RectTransform rt) ? _size : rt.rect.size;
            set { _size = value; sizeSet = true; }
        }

        internal override bool HasShape => true;

        internal override Rect WorldBox()
        {
            var scale = transform.lossyScale;
            var s = size;
            float w = Math.Abs(s.x * scale.x), h = Math.Abs(s.y * scale.y);
            Vector2 center = (Vector2)transform.position + new Vector2(offset.x * scale.x, offset.y * scale.y);
            if (transform is RectTransform rt && !sizeSet)
            {
                // The fitted box covers the rect, which sits around the pivot.
                var r = rt.rect;
                center += new Vector2(r.center.x * scale.x, r.center.y * scale.y);
            }
            return new Rect(center.x - w / 2, center.y - h / 2, w, h);
        }
    }

    public class Rigidbody2D : Component
    {
        public Rigidbody2D() { Physics2D.Hook(); }

        public Vector2 velocity;
        /// <summary>Degrees per second about z.</summary>
        public float angularVelocity;
        public float gravityScale = 1f;
        public float mass = 1f;
        /// <summary>A kinematic body moves only by its velocity and MovePosition: no gravity, no forces.</summary>
        public bool isKinematic;

        [NonSerialized] Vector2 force;
        [NonSerialized] Vector2? moveTarget;

        public void AddForce(Vector2 force) => AddForce(force, ForceMode2D.Force);
        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            if (isKinematic) return;
            if (mode == ForceMode2D.Impulse) velocity += force / mass;
            else this.force += force;
        }

        /// <summary>Moves the body to the position at the next fixed step.</summary>
        public void MovePosition(Vector2 position) => moveTarget = position;

        internal void Simulate(float dt)
        {
            if (!isKinematic)
            {
                velocity += (Physics2D.gravity * gravityScale + force / mass) * dt;
                force = Vector2.zero;
            }
            var t = transform;
            if (moveTarget.HasValue)
            {
                t.position = new Vector3(moveTarget.Value.x, moveTarget.Value.y, t.position.z);
                moveTarget = null;
            }
            else if (velocity != Vector2.zero) t.position += (Vector3)(velocity * dt);
            if (angularVelocity != 0) t.rotation = Quaternion.Euler(0, 0, angularVelocity * dt) * t.rotation;
        }
    }

    /// <summary>What OnCollision*2D receives: collider is the other one, otherCollider this object's.</summary>
    public class Collision2D
    {
        internal Collision2D(Collider2D collider, Collider2D otherCollider)
        {
            this.collider = collider;
            this.otherCollider = otherCollider;
        }

        public Collider2D collider { get; }
        public Collider2D otherCollider { get; }
        public Rigidbody2D rigidbody => collider.attachedRigidbody;
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }
}
