// Stand-in for Unity's 2D physics: colliders and bodies keep their state; Physics2D's queries answer from
// the colliders that exist (circle, box, capsule and polygon as their bounds). Each fixed step moves the bodies
// by their velocity (no gravity, no collision response) and tells the scripts of the trigger contacts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force = 0, Impulse = 1 }
    public enum CapsuleDirection2D { Vertical = 0, Horizontal = 1 }
    public enum RigidbodyType2D { Dynamic = 0, Kinematic = 1, Static = 2 }

    public sealed class Rigidbody2D : Component
    {
        internal static readonly List<Rigidbody2D> all = new List<Rigidbody2D>();
        public Rigidbody2D() { all.Add(this); }

        public Vector2 velocity { get; set; }
        public float angularVelocity { get; set; }
        /// <summary>
        /// Gravity scale and drag are only stored here, and Step never reads them, so bodies keep
        /// their velocity; Unity applies gravity times this scale and damps by drag on each step.
        /// </summary>
        public float gravityScale { get; set; } = 1f;
        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        public bool isKinematic { get => bodyType == RigidbodyType2D.Kinematic; set => bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
        public RigidbodyType2D bodyType { get; set; }
        public bool simulated { get; set; } = true;
        public Vector2 position { get => transform.position; set => transform.position = value; }
        /// <summary>
        /// In this stub the transform moves at once; Unity moves the body during the next physics
        /// step.
        /// </summary>
        public void MovePosition(Vector2 p) => transform.position = new Vector3(p.x, p.y, transform.position.z);
        public void AddForce(Vector2 force) => AddForce(force, ForceMode2D.Force);
        public void AddForce(Vector2 force, ForceMode2D mode) => velocity += mode == ForceMode2D.Impulse ? force / Math.Max(mass, 1e-4f) : force * Time.fixedDeltaTime / Math.Max(mass, 1e-4f);
    }

    public abstract class Collider2D : Behaviour
    {
        internal static readonly List<Collider2D> all = new List<Collider2D>();
        protected Collider2D() { all.Add(this); }

        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }
        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
        internal abstract Vector2 LocalSize { get; }
        public Bounds bounds
        {
            get
            {
                // The size is scaled but never rotated, so a rotated collider keeps an unrotated
                // box; Unity's bounds enclose the rotated shape.
                var s = Vector3.Scale(LocalSize, transform.lossyScale);
                return new Bounds(transform.TransformPoint(offset), new Vector3(Math.Abs(s.x), Math.Abs(s.y), 0f));
            }
        }
        public bool OverlapPoint(Vector2 point) => Contains(point);
        /// <summary>
        /// Box, capsule, polygon and edge colliders are tested against their bounds here, so a
        /// point in a corner counts as inside; Unity tests the real shape.
        /// </summary>
        internal virtual bool Contains(Vector2 p) { var b = bounds; return p.x >= b.min.x && p.x <= b.max.x && p.y >= b.min.y && p.y <= b.max.y; }
        public Vector2 ClosestPoint(Vector2 position) => bounds.ClosestPoint(position);
        /// <summary>
        /// In this stub this compares the current bounds; Unity answers from the contacts of the
        /// last physics step.
        /// </summary>
        public bool IsTouching(Collider2D other) => other != null && bounds.Intersects(other.bounds);
    }

    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
        internal override Vector2 LocalSize => size;
    }

    public sealed class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
        internal override Vector2 LocalSize => new Vector2(radius * 2f, radius * 2f);
        internal override bool Contains(Vector2 p)
        {
            var s = transform.lossyScale;
            return Vector2.Distance(p, transform.TransformPoint(offset)) <= radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
        }
    }

    public sealed class CapsuleCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
        public CapsuleDirection2D direction { get; set; }
        internal override Vector2 LocalSize => size;
    }

    public sealed class PolygonCollider2D : Collider2D
    {
        public Vector2[] points { get; set; } = { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) };
        internal override Vector2 LocalSize => points.Length == 0 ? Vector2.zero
            : new Vector2(points.Max(p => p.x) - points.Min(p => p.x), points.Max(p => p.y) - points.Min(p => p.y));
    }

    public sealed class EdgeCollider2D : Collider2D
    {
        public Vector2[] points { get; set; } = { new Vector2(-0.5f, 0f), new Vector2(0.5f, 0f) };
        public int pointCount => points.Length;
        internal override Vector2 LocalSize => points.Length == 0 ? Vector2.zero
            : new Vector2(points.Max(p => p.x) - points.Min(p => p.x), points.Max(p => p.y) - points.Min(p => p.y));
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public Collider2D otherCollider { get; internal set; }
        public GameObject gameObject => collider?.gameObject;
        public Transform transform => collider?.transform;
        public Rigidbody2D rigidbody => collider?.attachedRigidbody;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public Vector2 normal { get; internal set; }
        public float distance { get; internal set; }
        public float fraction { get; internal set; }
        public Transform transform => collider?.transform;
        public Rigidbody2D rigidbody => collider?.attachedRigidbody;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = -5;
        public const int AllLayers = -1;
        public static bool queriesHitTriggers { get; set; } = true;
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>The physics step after FixedUpdate: bodies move by their velocity; a trigger and another collider that
        /// overlap, one of them on a body (not both on the same), raise OnTriggerEnter2D, then OnTriggerStay2D each step, and
        /// OnTriggerExit2D when they part or one is disabled; on the collider's object and on its body's object.</summary>
        internal static void Step()
        {
            Rigidbody2D.all.RemoveAll(b => b.destroyed || b.gameObject.isAsset);
            // Angular velocity is never applied here, so bodies do not rotate, unlike in Unity.
            foreach (var b in Rigidbody2D.all.ToList())
                if (b.simulated && b.bodyType != RigidbodyType2D.Static && b.velocity != Vector2.zero && b.gameObject.activeInHierarchy)
                    b.transform.position += (Vector3)(b.velocity * Time.fixedDeltaTime);

            Collider2D.all.RemoveAll(c => c.destroyed || c.gameObject.isAsset);
            var live = Collider2D.all.Where(c => c.enabled && c.gameObject.activeInHierarchy)
                .Select(c => (collider: c, body: c.attachedRigidbody, bounds: c.bounds)).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            foreach (var t in live.Where(c => c.collider.isTrigger))
                foreach (var c in live)
                {
                    // Only trigger messages are sent; two overlapping non-trigger colliders raise
                    // no collision message here, unlike in Unity.
                    if (c.collider == t.collider || (c.collider.isTrigger && c.collider.GetInstanceID() < t.collider.GetInstanceID())) continue;
                    if ((t.body == null && c.body == null) || t.body == c.body || !Overlap(t.bounds, c.bounds)) continue;
                    now.Add(t.collider.GetInstanceID() < c.collider.GetInstanceID() ? (t.collider, c.collider) : (c.collider, t.collider));
                }
            var before = contacts;
            contacts = now;
            foreach (var p in now) Tell(p, before.Contains(p) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            foreach (var p in before) if (!now.Contains(p)) Tell(p, "OnTriggerExit2D");
        }

        static bool Overlap(Bounds a, Bounds b) => a.min.x <= b.max.x && a.max.x >= b.min.x && a.min.y <= b.max.y && a.max.y >= b.min.y;

        static void Tell((Collider2D a, Collider2D b) p, string message)
        {
            Send(p.a, p.b, message);
            Send(p.b, p.a, message);
        }

        static void Send(Collider2D c, Collider2D other, string message)
        {
            if (c.destroyed) return;
            var body = c.attachedRigidbody;
            foreach (var go in body != null && body.gameObject != c.gameObject ? new[] { c.gameObject, body.gameObject } : new[] { c.gameObject })
                foreach (var mb in go.GetComponents<MonoBehaviour>())
                {
                    var m = Lifecycle.FindMethod(mb.GetType(), message);
                    if (m == null || !mb.awoken || mb.destroyed) continue;
                    try { m.Invoke(mb, m.GetParameters().Length == 1 ? new object[] { other } : null); }
                    catch (System.Reflection.TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
                }
        }

        static IEnumerable<Collider2D> Colliders(int layerMask)
        {
            return Collider2D.all.Where(c => !c.destroyed && ((1 << c.gameObject.layer) & layerMask) != 0 && c.enabled && (queriesHitTriggers || !c.isTrigger) && c.gameObject.activeInHierarchy).ToList();
        }

        /// <summary>The distance along the ray at which it enters the box (expanded by a radius), or -1.</summary>
        static float Enter(Bounds b, Vector2 origin, Vector2 dir, float radius, float maxDistance)
        {
            Vector2 min = (Vector2)b.min - new Vector2(radius, radius), max = (Vector2)b.max + new Vector2(radius, radius);
            float t0 = 0f, t1 = maxDistance;
            for (int i = 0; i < 2; i++)
            {
                float o = i == 0 ? origin.x : origin.y, d = i == 0 ? dir.x : dir.y, lo = i == 0 ? min.x : min.y, hi = i == 0 ? max.x : max.y;
                if (Math.Abs(d) < 1e-8f) { if (o < lo || o > hi) return -1f; continue; }
                float a = (lo - o) / d, c = (hi - o) / d;
                if (a > c) (a, c) = (c, a);
                t0 = Math.Max(t0, a); t1 = Math.Min(t1, c);
                if (t0 > t1) return -1f;
            }
            return t0;
        }

        static RaycastHit2D[] Cast(Vector2 origin, Vector2 size, Vector2 direction, float distance, int layerMask)
        {
            var dir = direction.normalized;
            // The swept shape is a square whose half side is half the larger of the size's two
            // sides, so a circle or a box cast inflates each bounds by that amount.
            float radius = Math.Max(size.x, size.y) * 0.5f;
            var hits = new List<RaycastHit2D>();
            foreach (var c in Colliders(layerMask))
            {
                float t = Enter(c.bounds, origin, dir, radius, distance);
                if (t < 0f) continue;
                var p = origin + dir * t;
                // The normal is always the reverse of the cast direction here; Unity gives the
                // normal of the surface that was hit.
                hits.Add(new RaycastHit2D { collider = c, distance = t, point = p, fraction = distance > 0 && !float.IsInfinity(distance) ? t / distance : 0f, normal = -dir });
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) => Raycast(origin, direction, float.PositiveInfinity, DefaultRaycastLayers);
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) => Raycast(origin, direction, distance, DefaultRaycastLayers);
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
            => Cast(origin, Vector2.zero, direction, distance, layerMask).FirstOrDefault();
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance, int layerMask)
            => Cast(origin, Vector2.zero, direction, distance, layerMask);
        public static RaycastHit2D CircleCast(Vector2 origin, float radius, Vector2 direction) => CircleCast(origin, radius, direction, float.PositiveInfinity, DefaultRaycastLayers);
        public static RaycastHit2D CircleCast(Vector2 origin, float radius, Vector2 direction, float distance) => CircleCast(origin, radius, direction, distance, DefaultRaycastLayers);
        public static RaycastHit2D CircleCast(Vector2 origin, float radius, Vector2 direction, float distance, int layerMask)
            => Cast(origin, new Vector2(radius * 2f, radius * 2f), direction, distance, layerMask).FirstOrDefault();
        public static RaycastHit2D[] CircleCastAll(Vector2 origin, float radius, Vector2 direction, float distance, int layerMask)
            => Cast(origin, new Vector2(radius * 2f, radius * 2f), direction, distance, layerMask);
        public static RaycastHit2D[] CircleCastAll(Vector2 origin, float radius, Vector2 direction, float distance)
            => CircleCastAll(origin, radius, direction, distance, DefaultRaycastLayers);
        /// <summary>
        /// The angle is ignored in this stub; Unity rotates the box by it.
        /// </summary>
        public static RaycastHit2D BoxCast(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance, int layerMask)
            => Cast(origin, size, direction, distance, layerMask).FirstOrDefault();
        public static RaycastHit2D BoxCast(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance)
            => BoxCast(origin, size, angle, direction, distance, DefaultRaycastLayers);
        public static RaycastHit2D[] LinecastAll(Vector2 start, Vector2 end, int layerMask)
            => Cast(start, Vector2.zero, end - start, (end - start).magnitude, layerMask);
        public static RaycastHit2D[] LinecastAll(Vector2 start, Vector2 end) => LinecastAll(start, end, DefaultRaycastLayers);
        public static Collider2D OverlapPoint(Vector2 point, int layerMask = DefaultRaycastLayers)
            => Colliders(layerMask).FirstOrDefault(c => c.Contains(point));
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = DefaultRaycastLayers)
            => Colliders(layerMask).Where(c => Vector2.Distance(c.bounds.ClosestPoint(point), point) <= radius).ToArray();
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask = DefaultRaycastLayers)
            => OverlapCircleAll(point, radius, layerMask).FirstOrDefault();
    }
}
