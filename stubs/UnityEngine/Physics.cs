// Stand-in for the engine's physics (UnityEngine), plain: rigidbodies move under gravity each fixed
// step, colliders are boxes in the game's x-y plane with a depth along z, solid boxes stop moving
// bodies, and overlapping pairs get the trigger and collision messages as the engine sends them.
// Raycasts test the same boxes in the x-y plane.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Only Force exists in this stub; Unity's ForceMode also has Acceleration, Impulse and
    /// VelocityChange.
    /// </summary>
    public enum ForceMode { Force }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;
        public float drag;
        public bool isKinematic;
        public bool useGravity = true;
        /// <summary>
        /// Kept but never read here, as bodies are never rotated; in Unity it stops physics from
        /// turning the body.
        /// </summary>
        public bool freezeRotation;
        [NonSerialized] internal bool sleeping;
        [NonSerialized] Vector3 pendingAcceleration;

        public void AddForce(Vector3 force) { sleeping = false; pendingAcceleration += force / mass; }
        public void Sleep() { sleeping = true; velocity = Vector3.zero; }
        public void WakeUp() { sleeping = false; }

        internal void Integrate(float dt)
        {
            if (isKinematic || sleeping) { pendingAcceleration = Vector3.zero; return; }
            if (useGravity) velocity += Physics.gravity * dt;
            velocity += pendingAcceleration * dt;
            pendingAcceleration = Vector3.zero;
            if (drag > 0) velocity = velocity * Math.Max(0, 1 - drag * dt);
            transform.position += velocity * dt;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center;

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody r = t.gameObject.rigidbody;
                    if (r != null) return r;
                }
                return null;
            }
        }
        /// <summary>
        /// Every collider but a BoxCollider counts as a unit box in this stub, where Unity gives
        /// each collider type its own shape.
        /// </summary>
        internal virtual Vector3 Size { get { return Vector3.one; } }
        /// <summary>Centre and half size of the box in the world, its depth along z included.</summary>
        internal void Box(out Vector3 c, out Vector3 half)
        {
            Vector3 s = transform.lossyScale;
            c = transform.TransformPoint(center);
            Vector3 sz = Size;
            half = new Vector3(Math.Abs(sz.x * s.x) / 2, Math.Abs(sz.y * s.y) / 2, Math.Abs(sz.z * s.z) / 2);
        }
        public Bounds bounds
        {
            // These bounds leave the rotation out in this stub; Unity's bounds enclose the rotated
            // collider in world space.
            get { Vector3 c, h; Box(out c, out h); return new Bounds(c, h * 2); }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override Vector3 Size { get { return size; } }
    }

    public struct Bounds
    {
        public Vector3 center, size;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
        public Vector3 extents { get { return size / 2; } }
    }

    /// <summary>
    /// Holds only the other collider, where Unity's Collision also carries contact points, relative
    /// velocity, the rigidbody and the transform.
    /// </summary>
    public class Collision
    {
        public Collider collider;
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public struct LayerMask
    {
        /// <summary>Layer names by index, as the project's settings would hold them; the host may add its own.</summary>
        public static readonly string[] names = new string[32];
        static LayerMask() { names[0] = "Default"; names[1] = "TransparentFX"; names[2] = "Ignore Raycast"; names[4] = "Water"; }
        public int value;
        public static implicit operator int(LayerMask m) { return m.value; }
        public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
        public static int NameToLayer(string name) { return Array.IndexOf(names, name); }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        public const int DefaultRaycastLayers = ~(1 << 2);
        static readonly HashSet<(int, int)> ignoredLayers = new HashSet<(int, int)>();
        static Dictionary<(Collider, Collider), bool> contacts = new Dictionary<(Collider, Collider), bool>();

        public static void IgnoreLayerCollision(int a, int b, bool ignore = true)
        {
            if (ignore) { ignoredLayers.Add((a, b)); ignoredLayers.Add((b, a)); }
            else { ignoredLayers.Remove((a, b)); ignoredLayers.Remove((b, a)); }
        }

        internal static void Reset() { gravity = new Vector3(0, -9.81f, 0); ignoredLayers.Clear(); contacts.Clear(); }

        static List<Collider> LiveColliders()
        {
            return Host.LiveComponents(typeof(Collider)).Cast<Collider>().Where(c => c.enabled).ToList();
        }

        static bool Overlap(Collider a, Collider b, float slack, out Vector2 push)
        {
            Vector3 ca, ha, cb, hb;
            a.Box(out ca, out ha); b.Box(out cb, out hb);
            float dx = ha.x + hb.x - Math.Abs(ca.x - cb.x), dy = ha.y + hb.y - Math.Abs(ca.y - cb.y), dz = ha.z + hb.z - Math.Abs(ca.z - cb.z);
            push = dx < dy ? new Vector2(ca.x < cb.x ? -dx : dx, 0) : new Vector2(0, ca.y < cb.y ? -dy : dy);
            return dx > -slack && dy > -slack && dz > -slack;
        }

        static bool SameBody(Collider a, Collider b)
        {
            if (a.gameObject == b.gameObject) return true;
            Rigidbody ra = a.attachedRigidbody;
            return ra != null && ra == b.attachedRigidbody;
        }

        /// <summary>One fixed step: move the bodies, find the boxes that meet, stop the bodies at solid boxes, then send the contact messages.</summary>
        internal static void Step(float dt)
        {
            List<Rigidbody> bodies = Host.LiveComponents(typeof(Rigidbody)).Cast<Rigidbody>().ToList();
            foreach (Rigidbody r in bodies) r.Integrate(dt);
            List<Collider> all = LiveColliders();
            var now = new Dictionary<(Collider, Collider), bool>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if (SameBody(a, b) || ra == null && rb == null) continue;
                    if (ignoredLayers.Contains((a.gameObject.layer, b.gameObject.layer))) continue;
                    // Two solid boxes collide only when one of them has a body that is not kinematic.
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (!trigger && (ra == null || ra.isKinematic) && (rb == null || rb.isKinematic)) continue;
                    Vector2 push;
                    if (!Overlap(a, b, 0.01f, out push)) continue;
                    var key = a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a);
                    now[key] = trigger;
                }

            foreach (Rigidbody r in bodies)
            {
                if (r.isKinematic || r.destroyed) continue;
                Collider own = r.gameObject.collider;
                if (own == null || !own.enabled || own.isTrigger) continue;
                foreach (Collider other in all)
                {
                    if (other.isTrigger || SameBody(own, other) || ignoredLayers.Contains((own.gameObject.layer, other.gameObject.layer))) continue;
                    Rigidbody or = other.attachedRigidbody;
                    // Two moving bodies are never pushed apart in this stub, unlike Unity, where
                    // they collide with each other.
                    if (or != null && !or.isKinematic) continue;
                    Vector2 push;
                    if (!Overlap(own, other, 0, out push) || push.magnitude < 1e-5f) continue;
                    r.transform.position += new Vector3(push.x, push.y, 0);
                    if (push.x != 0 && Math.Sign(r.velocity.x) == -Math.Sign(push.x)) r.velocity.x = 0;
                    if (push.y != 0 && Math.Sign(r.velocity.y) == -Math.Sign(push.y)) r.velocity.y = 0;
                }
            }
            foreach (var pair in now)
            {
                bool was = contacts.ContainsKey(pair.Key);
                if (pair.Value) Send(pair.Key, was ? "OnTriggerStay" : "OnTriggerEnter", true);
                else if (!was) Send(pair.Key, "OnCollisionEnter", false);
            }
            // Only OnCollisionEnter is ever sent for solid boxes here; Unity also sends
            // OnCollisionStay while they touch and OnCollisionExit when they part.
            foreach (var pair in contacts)
                if (!now.ContainsKey(pair.Key) && pair.Value) Send(pair.Key, "OnTriggerExit", true);
            contacts = now;
        }

        static void Send((Collider, Collider) pair, string message, bool trigger)
        {
            Deliver(pair.Item1, pair.Item2, message, trigger);
            Deliver(pair.Item2, pair.Item1, message, trigger);
        }
        static void Deliver(Collider self, Collider other, string message, bool trigger)
        {
            if (self.destroyed || other.destroyed || self.gameObject.destroyed || !self.gameObject.active) return;
            object arg = other;
            if (!trigger) arg = new Collision { collider = other };
            foreach (Component c in self.gameObject.components.ToList())
                if (c is MonoBehaviour && !c.destroyed && ((MonoBehaviour)c).enabled) Messages.Call(c, message, arg);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float distance) { RaycastHit h; return Raycast(origin, direction, out h, distance, DefaultRaycastLayers); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance) { return Raycast(origin, direction, out hit, distance, DefaultRaycastLayers); }
        /// <summary>The nearest box in the x-y plane that the ray enters within the distance; boxes holding the origin are passed over.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask)
        {
            hit = new RaycastHit();
            Vector2 d = ((Vector2)direction).normalized;
            float best = distance;
            foreach (Collider c in LiveColliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Vector3 cc, h;
                c.Box(out cc, out h);
                float tmin = 0, tmax = best;
                bool miss = false;
                for (int axis = 0; axis < 2 && !miss; axis++)
                {
                    float o = axis == 0 ? origin.x : origin.y, dir = axis == 0 ? d.x : d.y;
                    float lo = (axis == 0 ? cc.x : cc.y) - (axis == 0 ? h.x : h.y), hi = (axis == 0 ? cc.x : cc.y) + (axis == 0 ? h.x : h.y);
                    if (Math.Abs(dir) < 1e-7f) { if (o < lo || o > hi) miss = true; continue; }
                    float t1 = (lo - o) / dir, t2 = (hi - o) / dir;
                    if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
                    tmin = Math.Max(tmin, t1); tmax = Math.Min(tmax, t2);
                    if (tmin > tmax) miss = true;
                }
                if (miss || tmin <= 0 || tmin > best) continue;
                best = tmin;
                hit = new RaycastHit { collider = c, distance = tmin, point = origin + (Vector3)(d * tmin) };
            }
            return hit.collider != null;
        }
    }
}
