// Stand-in for the Unity engine (2D physics: Rigidbody2D, colliders, joints, contacts): plain headless version.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    /// <summary>
    /// Plain physics, run once per fixed step: bodies integrate, joints pin, static ground holds up
    /// falling bodies, then overlapping colliders get their messages. Nothing else pushes bodies apart.
    /// </summary>
    public static class Physics2D
    {
        static readonly Vector2 DefaultGravity = new Vector2(0, -9.81f);
        public static Vector2 gravity { get; set; } = DefaultGravity;

        static Dictionary<(int, int), Contact> contacts = new Dictionary<(int, int), Contact>();
        sealed class Contact { public Collider2D a, b; public bool trigger; }

        /// <summary>
        /// The collider whose world bounds contain the point, among enabled colliders on active objects
        /// (triggers too). Several: the highest Renderer.sortingOrder wins (the renderer on the collider's
        /// object, else the highest among its children, else 0); then the smallest z; then the newest.
        /// </summary>
        public static Collider2D OverlapPoint(Vector2 point)
        {
            Collider2D best = null;
            int bestOrder = 0; float bestZ = 0;
            foreach (var c in Colliders())
            {
                if (!c.Contains(point)) continue;
                int order = SortingOrderOf(c.gameObject);
                float z = c.transform.position.z;
                if (best == null || order > bestOrder || (order == bestOrder && z <= bestZ))
                { best = c; bestOrder = order; bestZ = z; }
            }
            return best;
        }

        static int SortingOrderOf(GameObject go)
        {
            var own = go.GetComponent<Renderer>();
            if (own != null) return own.sortingOrder;
            var inChildren = go.GetComponentsInChildren<Renderer>();
            return inChildren.Length == 0 ? 0 : inChildren.Max(r => r.sortingOrder);
        }

        internal static IEnumerable<T> Active<T>() where T : Component
        {
            foreach (var go in Engine.objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                foreach (var c in go.components.ToArray()) if (c is T t && !t.m_Destroyed) yield return t;
            }
        }

        // Colliders taking part: enabled, on an active object, and their body (if any) simulated.
        static IEnumerable<Collider2D> Colliders() =>
            Active<Collider2D>().Where(c => c.enabled && (c.attachedRigidbody == null || c.attachedRigidbody.simulated));

        internal static void Step(float dt)
        {
            var bodies = Active<Rigidbody2D>().Where(b => b.simulated).ToList();
            foreach (var j in Active<AnchoredJoint2D>()) if (j.enabled && j.Ready) j.AutoConfigure();
            foreach (var b in bodies) b.IntegrateVelocity(dt);
            var wheels = Active<WheelJoint2D>().Where(j => j.enabled && j.Ready).ToList();
            foreach (var car in wheels.GroupBy(j => j.attachedRigidbody)) WheelJoint2D.Roll(car.ToList());
            foreach (var b in bodies) b.IntegratePosition(dt);
            foreach (var j in wheels) j.Pin();
            var hinges = Active<HingeJoint2D>().Where(j => j.enabled && j.Ready).ToList();
            for (int pass = 0; pass < 3; pass++) foreach (var j in hinges) j.Pin();
            var colliders = Colliders().ToList();
            HoldUpOnStatic(colliders);
            UpdateContacts(colliders);
        }

        // How deep a body resting on a static collider stays in it, so that the two keep touching.
        const float ContactSkin = 0.005f;

        // Ground holds up what falls on it: a Dynamic body under gravity whose solid collider has come
        // down onto the top of a static solid collider (one without a body) is lifted back to
        // ContactSkin deep and stops falling and turning. It keeps its speed along the top.
        static void HoldUpOnStatic(List<Collider2D> colliders)
        {
            var statics = colliders.Where(c => !c.isTrigger && c.attachedRigidbody == null).ToList();
            if (statics.Count == 0) return;
            foreach (var c in colliders)
            {
                var body = c.attachedRigidbody;
                if (c.isTrigger || !IsDynamic(body) || body.gravityScale * gravity.y >= 0) continue;
                foreach (var s in statics)
                {
                    c.WorldBox(out var min, out var max);
                    s.WorldBox(out var smin, out var smax);
                    float depth = smax.y - min.y, side = Math.Min(max.x - smin.x, smax.x - min.x);
                    if (depth <= ContactSkin || side <= ContactSkin || depth > side || depth > max.y - smin.y) continue;
                    body.transform.position += new Vector3(0, depth - ContactSkin, 0);
                    if (body.velocity.y < 0) body.velocity = new Vector2(body.velocity.x, 0);
                    body.angularVelocity = 0;
                }
            }
        }

        // Overlaps of world bounds. A pair needs a Rigidbody2D on at least one side (Unity: two colliders
        // without bodies never meet), not the same body on both, and not two bodies joined by an enabled
        // joint (Unity's default: enableCollision off). With a trigger on either side it sends OnTriggerEnter2D / Stay2D /
        // Exit2D(the other collider); two solid colliders, one with a Dynamic body, send
        // OnCollisionEnter2D / Stay2D / Exit2D(Collision2D).
        static void UpdateContacts(List<Collider2D> colliders)
        {
            var cols = colliders.Select(c => new Entry(c)).ToList();
            var joined = new HashSet<(int, int)>();
            foreach (var j in Active<Joint2D>())
                if (j.enabled && j.attachedRigidbody != null && j.connectedBody != null)
                    joined.Add(Key(j.attachedRigidbody, j.connectedBody));
            var now = new Dictionary<(int, int), Contact>();
            for (int i = 0; i < cols.Count; i++)
                for (int k = i + 1; k < cols.Count; k++)
                {
                    Entry a = cols[i], b = cols[k];
                    if (a.max.x < b.min.x || b.max.x < a.min.x || a.max.y < b.min.y || b.max.y < a.min.y) continue;
                    if (a.body == null && b.body == null) continue;
                    if (a.body != null && b.body != null && (ReferenceEquals(a.body, b.body) || joined.Contains(Key(a.body, b.body)))) continue;
                    bool trigger = a.collider.isTrigger || b.collider.isTrigger;
                    if (!trigger && !IsDynamic(a.body) && !IsDynamic(b.body)) continue;
                    now[Key(a.collider, b.collider)] = new Contact { a = a.collider, b = b.collider, trigger = trigger };
                }

            var before = contacts;
            contacts = now;
            foreach (var pair in now)
            {
                bool stay = before.TryGetValue(pair.Key, out var old) && old.trigger == pair.Value.trigger;
                Notify(pair.Value, stay ? "Stay2D" : "Enter2D");
            }
            foreach (var pair in before)
                if (!now.TryGetValue(pair.Key, out var cur) || cur.trigger != pair.Value.trigger)
                    Notify(pair.Value, "Exit2D");
        }

        sealed class Entry
        {
            public readonly Collider2D collider; public readonly Rigidbody2D body; public Vector2 min, max;
            public Entry(Collider2D c) { collider = c; body = c.attachedRigidbody; c.WorldBox(out min, out max); }
        }

        static (int, int) Key(Object a, Object b)
        {
            int x = a.GetInstanceID(), y = b.GetInstanceID();
            return x < y ? (x, y) : (y, x);
        }

        static bool IsDynamic(Rigidbody2D r) => r != null && r.bodyType == RigidbodyType2D.Dynamic;

        static void Notify(Contact c, string what)
        {
            Deliver(c.a, c.b, c.trigger, what);
            Deliver(c.b, c.a, c.trigger, what);
        }

        // To the collider's object and, when its body sits on another object (a parent), to that one too.
        static void Deliver(Collider2D self, Collider2D other, bool trigger, string what)
        {
            if (self.m_Destroyed) return;
            object arg = trigger ? other : (object)new Collision2D(other);
            string message = (trigger ? "OnTrigger" : "OnCollision") + what;
            var go = self.gameObject;
            if (go.activeInHierarchy) Engine.Send(go, message, arg);
            var body = self.attachedRigidbody;
            if (body != null && !ReferenceEquals(body.gameObject, go) && body.gameObject.activeInHierarchy)
                Engine.Send(body.gameObject, message, arg);
        }

        internal static void Reset()
        {
            gravity = DefaultGravity;
            contacts = new Dictionary<(int, int), Contact>();
        }
    }

    /// <summary>
    /// Per fixed step (dt = 0.02): Dynamic: v += (F/m + gravity * gravityScale) * dt, v *= 1 / (1 + dt * drag);
    /// angular the same with torque / inertia (degrees) and angularDrag. Kinematic: moves by its velocity
    /// only. Static: never moves. Position += v * dt; rotation about z += angularVelocity * dt.
    /// </summary>
    public sealed class Rigidbody2D : Component
    {
        [SerializeField] RigidbodyType2D type = RigidbodyType2D.Dynamic;
        [SerializeField] bool simulatedValue = true;
        [SerializeField] float massValue = 1;
        Vector2 velocityValue;
        float angularVelocityValue;
        Vector2 force;
        float torque;

        public RigidbodyType2D bodyType
        {
            get => type;
            set { type = value; if (value == RigidbodyType2D.Static) { velocityValue = Vector2.zero; angularVelocityValue = 0; } }
        }
        public bool simulated { get => simulatedValue; set => simulatedValue = value; }
        public float mass { get => massValue; set => massValue = Math.Max(value, 1e-4f); }
        [field: SerializeField] public float drag { get; set; }
        [field: SerializeField] public float angularDrag { get; set; } = 0.05f;
        [field: SerializeField] public float gravityScale { get; set; } = 1;
        [field: SerializeField] public bool freezeRotation { get; set; }
        /// <summary>Kept for the scripts; the plain integration turns about the object's position.</summary>
        [field: SerializeField] public Vector2 centerOfMass { get; set; }
        public Vector2 velocity { get => velocityValue; set => velocityValue = type == RigidbodyType2D.Static ? Vector2.zero : value; }
        /// <summary>Degrees per second, counter-clockwise positive.</summary>
        public float angularVelocity { get => angularVelocityValue; set => angularVelocityValue = type == RigidbodyType2D.Static ? 0 : value; }

        /// <summary>Rotational inertia from the first collider on the object (circle m r²/2,
        /// box m (w² + h²) / 12), else that of a 1 x 1 box.</summary>
        public float inertia
        {
            get
            {
                Vector3 s = transform.lossyScale;
                switch (GetComponent<Collider2D>())
                {
                    case CircleCollider2D c:
                        float r = c.radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
                        return Math.Max(mass * r * r / 2, 1e-4f);
                    case BoxCollider2D b:
                        float w = b.size.x * s.x, h = b.size.y * s.y;
                        return Math.Max(mass * (w * w + h * h) / 12, 1e-4f);
                    default: return mass / 6;
                }
            }
        }

        /// <summary>Forces (Dynamic bodies only) act in the next physics step.</summary>
        public void AddForce(Vector2 f) { if (type == RigidbodyType2D.Dynamic) force += f; }
        public void AddRelativeForce(Vector2 f) => AddForce(transform.rotation * (Vector3)f);
        public void AddTorque(float t) { if (type == RigidbodyType2D.Dynamic && !freezeRotation) torque += t; }

        internal void IntegrateVelocity(float dt)
        {
            if (type == RigidbodyType2D.Dynamic)
            {
                velocityValue += (force / mass + Physics2D.gravity * gravityScale) * dt;
                velocityValue *= 1f / (1f + dt * drag);
                angularVelocityValue += torque / inertia * Mathf.Rad2Deg * dt;
                angularVelocityValue *= 1f / (1f + dt * angularDrag);
            }
            force = Vector2.zero;
            torque = 0;
            if (freezeRotation) angularVelocityValue = 0;
        }

        internal void IntegratePosition(float dt)
        {
            if (type == RigidbodyType2D.Static) return;
            transform.position += (Vector3)(velocityValue * dt);
            if (angularVelocityValue != 0) transform.rotation = Quaternion.Euler(0, 0, angularVelocityValue * dt) * transform.rotation;
        }
    }

    public sealed class Collision2D
    {
        internal Collision2D(Collider2D other) { collider = other; }
        /// <summary>The other object's collider.</summary>
        public Collider2D collider { get; }
        /// <summary>The other collider's body's object (its own object when it has no body), as Unity's.</summary>
        public GameObject gameObject => collider.attachedRigidbody != null ? collider.attachedRigidbody.gameObject : collider.gameObject;
    }

    public abstract class Collider2D : Behaviour
    {
        [SerializeField] bool trigger;
        [SerializeField] Vector2 offsetValue;

        public bool isTrigger { get => trigger; set => trigger = value; }
        public Vector2 offset { get => offsetValue; set => offsetValue = value; }
        /// <summary>The Rigidbody2D on this object or the nearest parent.</summary>
        public Rigidbody2D attachedRigidbody => gameObject.GetComponentInParent<Rigidbody2D>();

        /// <summary>Axis-aligned world box (lossy scale and rotation applied), z = the object's z.</summary>
        public Bounds bounds
        {
            get
            {
                WorldBox(out Vector2 min, out Vector2 max);
                var center = (min + max) * 0.5f;
                return new Bounds(new Vector3(center.x, center.y, transform.position.z), max - min);
            }
        }

        internal abstract void WorldBox(out Vector2 min, out Vector2 max);
        internal bool Contains(Vector2 p)
        {
            WorldBox(out var min, out var max);
            return p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y;
        }
    }

    public sealed class BoxCollider2D : Collider2D
    {
        [SerializeField] Vector2 sizeValue = Vector2.one;
        public Vector2 size { get => sizeValue; set => sizeValue = value; }

        internal override void WorldBox(out Vector2 min, out Vector2 max)
        {
            min = new Vector2(float.MaxValue, float.MaxValue); max = -min;
            Vector2 h = size * 0.5f;
            foreach (var corner in new[] { new Vector2(-h.x, -h.y), new Vector2(h.x, -h.y), new Vector2(-h.x, h.y), h })
            {
                Vector2 p = transform.TransformPoint(offset + corner);
                min = new Vector2(Math.Min(min.x, p.x), Math.Min(min.y, p.y));
                max = new Vector2(Math.Max(max.x, p.x), Math.Max(max.y, p.y));
            }
        }
    }

    public sealed class CircleCollider2D : Collider2D
    {
        [SerializeField] float radiusValue = 0.5f;
        public float radius { get => radiusValue; set => radiusValue = value; }

        internal override void WorldBox(out Vector2 min, out Vector2 max)
        {
            Vector2 c = transform.TransformPoint(offset);
            Vector3 s = transform.lossyScale;
            float r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
            min = c - new Vector2(r, r); max = c + new Vector2(r, r);
        }
    }

    public abstract class Joint2D : Behaviour
    {
        [SerializeField] Rigidbody2D connected;
        public Rigidbody2D connectedBody { get => connected; set => connected = value; }
        /// <summary>The Rigidbody2D on the joint's own object.</summary>
        public Rigidbody2D attachedRigidbody => GetComponent<Rigidbody2D>();
    }

    /// <summary>anchor is in this body's local space; connectedAnchor in the connected body's local space
    /// (world space when there is none). With autoConfigureConnectedAnchor (default) connectedAnchor is
    /// taken from the current placement when the joint first steps or its connectedBody changes.</summary>
    public abstract class AnchoredJoint2D : Joint2D
    {
        [field: SerializeField] public Vector2 anchor { get; set; }
        [field: SerializeField] public Vector2 connectedAnchor { get; set; }
        [field: SerializeField] public bool autoConfigureConnectedAnchor { get; set; } = true;
        Rigidbody2D configuredFor;
        bool configured;

        internal bool Ready => attachedRigidbody != null && attachedRigidbody.simulated;

        internal void AutoConfigure()
        {
            if (!autoConfigureConnectedAnchor || (configured && ReferenceEquals(configuredFor, connectedBody))) return;
            Vector3 world = transform.TransformPoint(anchor);
            connectedAnchor = connectedBody != null ? (Vector2)connectedBody.transform.InverseTransformPoint(world) : (Vector2)world;
            configured = true;
            configuredFor = connectedBody;
        }

        internal Vector2 ConnectedWorldAnchor() =>
            connectedBody != null ? (Vector2)connectedBody.transform.TransformPoint(connectedAnchor) : connectedAnchor;
    }

    /// <summary>While enabled, its Dynamic body is moved so that its anchor sits on the connected anchor
    /// (it keeps its offset to the connected body) and takes the connected body's velocity. It turns freely.</summary>
    public sealed class HingeJoint2D : AnchoredJoint2D
    {
        internal void Pin()
        {
            AutoConfigure();
            var body = attachedRigidbody;
            if (body.bodyType != RigidbodyType2D.Dynamic) return;
            Vector2 move = ConnectedWorldAnchor() - (Vector2)transform.TransformPoint(anchor);
            transform.position += (Vector3)move;
            body.velocity = connectedBody != null ? connectedBody.velocity : Vector2.zero;
        }
    }

    /// <summary>
    /// A wheel on a car, rolling on flat ground (Unity's set-up: the joint sits on the car, its own body;
    /// connectedBody is the wheel). Each step, after forces, for each car: the car and its wheels move
    /// along x as one vehicle that keeps its momentum — car mass × car x speed, plus for each wheel its
    /// mass × its x speed and inertia / r² × its rolling speed (−angularVelocity in radians × r) — spread
    /// over car mass + wheel masses + inertia / r². So a wheel's torque τ pushes the vehicle by −τ / r
    /// (clockwise drives right) and its angularDrag slows it a little. Then every wheel gets the car's
    /// velocity, spins to match (ω = −v / r) unless freezeRotation (a locked wheel just doesn't turn), and
    /// is put back on the car's anchor point. r: the wheel's CircleCollider2D radius × |lossy scale x|, else 0.5.
    /// </summary>
    public sealed class WheelJoint2D : AnchoredJoint2D
    {
        internal static void Roll(List<WheelJoint2D> joints)
        {
            var car = joints[0].attachedRigidbody;
            var wheels = joints.Select(j => j.connectedBody)
                .Where(w => w != null && w.simulated && !ReferenceEquals(w, car)).Distinct().ToList();
            if (wheels.Count == 0) return;
            float momentum = car.mass * car.velocity.x, mass = car.mass;
            foreach (var w in wheels)
            {
                float r = Radius(w), inertia = w.inertia;
                float rolling = -w.angularVelocity * Mathf.Deg2Rad * r;
                momentum += w.mass * w.velocity.x + inertia / (r * r) * rolling;
                mass += w.mass + inertia / (r * r);
            }
            float v = momentum / mass;
            car.velocity = new Vector2(v, car.velocity.y);
            foreach (var w in wheels)
            {
                w.velocity = car.velocity;
                if (!w.freezeRotation) w.angularVelocity = -v / Radius(w) * Mathf.Rad2Deg;
            }
        }

        static float Radius(Rigidbody2D wheel)
        {
            var c = wheel.GetComponent<CircleCollider2D>();
            float r = c != null ? c.radius * Math.Abs(wheel.transform.lossyScale.x) : 0.5f;
            return Math.Max(r, 1e-3f);
        }

        // The wheel's connected anchor is kept on the car's anchor.
        internal void Pin()
        {
            if (connectedBody == null) return;
            Vector2 move = (Vector2)transform.TransformPoint(anchor) - ConnectedWorldAnchor();
            connectedBody.transform.position += (Vector3)move;
        }
    }
}
