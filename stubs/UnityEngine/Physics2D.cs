// Stands in for the Unity engine's 2D physics: bodies, colliders and joints hold their values; forces change velocity; queries test collider bounds. No solver.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force = 0,
        Impulse = 1
    }

    public enum RigidbodyType2D
    {
        Dynamic = 0,
        Kinematic = 1
    }

    [Flags]
    public enum RigidbodyConstraints2D
    {
        FreezeRotation = 4
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float mass = 1f;
        public float drag;
        public float angularDrag = 0.05f;
        public float gravityScale = 1f;
        public RigidbodyType2D bodyType;
        public Vector2 centerOfMass;
        public RigidbodyConstraints2D constraints;
        float m_Inertia = -1f;

        public bool isKinematic
        {
            get { return bodyType == RigidbodyType2D.Kinematic; }
            set { bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
        }

        public bool freezeRotation
        {
            get { return (constraints & RigidbodyConstraints2D.FreezeRotation) != 0; }
            set { constraints = value ? constraints | RigidbodyConstraints2D.FreezeRotation : constraints & ~RigidbodyConstraints2D.FreezeRotation; }
        }

        // Rotational inertia: taken as the mass (a body of unit radius of gyration) unless set.
        public float inertia
        {
            // Unity instead works out the default inertia from the mass and the shapes of the
            // attached colliders.
            get { return m_Inertia >= 0f ? m_Inertia : mass; }
            set { m_Inertia = value; }
        }

        /// <summary>
        /// The angle is read from transform.eulerAngles.z, so it has whatever range that gives, and
        /// setting it writes the transform at once. Unity keeps the body's own unwrapped angle (370
        /// stays 370) and moves the transform only at the next simulation step.
        /// </summary>
        public float rotation
        {
            get { return transform.eulerAngles.z; }
            set { transform.rotation = Quaternion.Euler(0f, 0f, value); }
        }

        public void AddForce(Vector2 force) { AddForce(force, ForceMode2D.Force); }

        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            if (bodyType != RigidbodyType2D.Dynamic || mass <= 0f) return;
            // Velocity changes at once, for example a Force of (10,0) on mass 2 with a fixed step
            // of 0.02 adds (0.1,0). Unity applies the force during the next simulation step, so
            // velocity read right after the call is still unchanged there.
            velocity += force / mass * (mode == ForceMode2D.Impulse ? 1f : Time.fixedDeltaTime);
        }

        public void AddRelativeForce(Vector2 relativeForce, ForceMode2D mode)
        {
            AddForce(Quaternion.Euler(0f, 0f, rotation) * (Vector3)relativeForce, mode);
        }

        public void AddTorque(float torque) { AddTorque(torque, ForceMode2D.Force); }

        // Torque in N*m changes angularVelocity (degrees per second) by torque / inertia.
        public void AddTorque(float torque, ForceMode2D mode)
        {
            if (bodyType != RigidbodyType2D.Dynamic || freezeRotation || inertia <= 0f) return;
            // As with AddForce, the change is immediate rather than at Unity's next step. For
            // example, an Impulse of 1 on inertia 1 adds about 57.3 degrees per second.
            angularVelocity += torque / inertia * Mathf.Rad2Deg * (mode == ForceMode2D.Impulse ? 1f : Time.fixedDeltaTime);
        }
    }

    public class PhysicsMaterial2D : Object
    {
        public float friction = 0.4f;
        public float bounciness;

        public PhysicsMaterial2D() { }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public PhysicsMaterial2D sharedMaterial;

        public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }

        // The shape's half size in its own space, before the transform's scale.
        internal virtual Vector2 LocalExtents { get { return Vector2.zero; } }

        // World bounds: the shape (offset, scale, rotation) wrapped in an axis-aligned box.
        public virtual Bounds bounds
        {
            get
            {
                Transform t = transform;
                Vector3 s = t.lossyScale;
                Vector2 e = LocalExtents;
                Vector3 center = t.TransformPoint(offset);
                Quaternion q = t.rotation;
                Vector3 ax = q * new Vector3(e.x * s.x, 0f, 0f);
                Vector3 ay = q * new Vector3(0f, e.y * s.y, 0f);
                Vector3 ext = new Vector3(Math.Abs(ax.x) + Math.Abs(ay.x), Math.Abs(ax.y) + Math.Abs(ay.y), 0f);
                return new Bounds(new Vector3(center.x, center.y, t.position.z), ext * 2f);
            }
        }

        internal bool Live { get { return enabled && (object)gameObject != null && gameObject.activeInHierarchy && !gameObject.isPrefabAsset; } }

        // A ray against this shape: its bounds box here; edge shapes test their segments.
        internal virtual bool Raycast(Vector2 origin, Vector2 direction, float maxDistance, out float distance, out Vector2 normal)
        {
            return Physics2D.RayBox(origin, direction, bounds, maxDistance, out distance, out normal);
        }

        internal virtual bool OverlapCircle(Vector2 point, float radius)
        {
            Bounds b = bounds;
            Vector3 closest = b.ClosestPoint(new Vector3(point.x, point.y, b.center.z));
            return ((Vector2)closest - point).sqrMagnitude <= radius * radius;
        }

        // World points of a polyline shape.
        internal Vector2[] WorldPoints(Vector2[] pts)
        {
            Transform t = transform;
            Vector2[] w = new Vector2[pts.Length];
            for (int i = 0; i < pts.Length; i++) w[i] = t.TransformPoint(pts[i] + offset);
            return w;
        }

        internal static bool RaySegments(Vector2[] w, Vector2 o, Vector2 d, float maxDistance, out float distance, out Vector2 normal)
        {
            distance = float.PositiveInfinity;
            normal = Vector2.zero;
            for (int i = 0; i < w.Length - 1; i++)
            {
                Vector2 a = w[i], s = w[i + 1] - a, ao = a - o;
                float denom = d.x * s.y - d.y * s.x;
                if (Math.Abs(denom) < 1e-9f) continue;
                float t = (ao.x * s.y - ao.y * s.x) / denom;
                float u = (ao.x * d.y - ao.y * d.x) / denom;
                if (t < 0f || t > maxDistance || u < 0f || u > 1f || t >= distance) continue;
                distance = t;
                normal = new Vector2(-s.y, s.x).normalized;
                if (Vector2.Dot(normal, d) > 0f) normal = -normal;
            }
            return !float.IsInfinity(distance);
        }

        internal static float SegmentsDistance(Vector2[] w, Vector2 p)
        {
            float best = float.PositiveInfinity;
            if (w.Length == 1) return (p - w[0]).magnitude;
            for (int i = 0; i < w.Length - 1; i++)
            {
                Vector2 a = w[i], s = w[i + 1] - a;
                float u = s.sqrMagnitude > 0f ? Mathf.Clamp01(Vector2.Dot(p - a, s) / s.sqrMagnitude) : 0f;
                best = Math.Min(best, (a + s * u - p).magnitude);
            }
            return best;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        public float edgeRadius;

        /// <summary>
        /// Rays and circle overlaps test the axis-aligned bounds, so a rotated box can be hit in
        /// its empty corners, while Unity tests the rotated box itself. For example, a unit box
        /// turned 45 degrees has bounds about 1.41 wide.
        /// </summary>
        internal override Vector2 LocalExtents { get { return size * 0.5f + new Vector2(edgeRadius, edgeRadius); } }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        public override Bounds bounds
        {
            get
            {
                Transform t = transform;
                Vector3 s = t.lossyScale;
                float r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
                Vector3 c = t.TransformPoint(offset);
                return new Bounds(new Vector3(c.x, c.y, t.position.z), new Vector3(r * 2f, r * 2f, 0f));
            }
        }

        internal override bool OverlapCircle(Vector2 point, float radius) { return (point - (Vector2)bounds.center).magnitude <= bounds.extents.x + radius; }

        internal override bool Raycast(Vector2 origin, Vector2 direction, float maxDistance, out float distance, out Vector2 normal)
        {
            Vector2 c = bounds.center, oc = origin - c;
            float r = bounds.extents.x, b = Vector2.Dot(oc, direction), q = oc.sqrMagnitude - r * r, disc = b * b - q;
            distance = 0f;
            normal = Vector2.zero;
            if (q <= 0f) { normal = -direction; return Physics2D.queriesStartInColliders; }
            if (disc < 0f) return false;
            distance = -b - (float)Math.Sqrt(disc);
            if (distance < 0f || distance > maxDistance) return false;
            normal = (origin + direction * distance - c).normalized;
            return true;
        }
    }

    public class EdgeCollider2D : Collider2D
    {
        public Vector2[] points = { new Vector2(-0.5f, 0f), new Vector2(0.5f, 0f) };

        public override Bounds bounds
        {
            get
            {
                Transform t = transform;
                Bounds b = new Bounds(t.TransformPoint(offset), Vector3.zero);
                bool first = true;
                foreach (Vector2 p in points)
                {
                    Vector3 w = t.TransformPoint(p + offset);
                    w.z = t.position.z;
                    if (first) { b = new Bounds(w, Vector3.zero); first = false; }
                    else b.Encapsulate(w);
                }
                return b;
            }
        }

        // A ray hits the line where it crosses a segment (e.g. a vertical ray at x meets the road's height there).
        internal override bool Raycast(Vector2 origin, Vector2 direction, float maxDistance, out float distance, out Vector2 normal)
        {
            return RaySegments(WorldPoints(points), origin, direction, maxDistance, out distance, out normal);
        }

        internal override bool OverlapCircle(Vector2 point, float radius) { return SegmentsDistance(WorldPoints(points), point) <= radius; }
    }

    public struct ContactPoint2D
    {
        public Vector2 point;
        public Vector2 normal;
        public Vector2 relativeVelocity;
        public float separation;
        public Collider2D collider;
        public Collider2D otherCollider;

        public ContactPoint2D(Vector2 point, Vector2 normal, Collider2D collider = null, Collider2D otherCollider = null)
        {
            this.point = point;
            this.normal = normal;
            this.collider = collider;
            this.otherCollider = otherCollider;
            relativeVelocity = Vector2.zero;
            separation = 0f;
        }
    }

    // What a collision message carries: the other object's collider (collider), this object's (otherCollider).
    public class Collision2D
    {
        public Collider2D collider;
        public Collider2D otherCollider;
        public Vector2 relativeVelocity;
        public ContactPoint2D[] contacts;

        public Collision2D(Collider2D collider, Collider2D otherCollider = null, Vector2 relativeVelocity = default(Vector2), params ContactPoint2D[] contacts)
        {
            this.collider = collider;
            this.otherCollider = otherCollider;
            this.relativeVelocity = relativeVelocity;
            this.contacts = contacts ?? new ContactPoint2D[0];
        }

        public Rigidbody2D rigidbody { get { return collider ? collider.attachedRigidbody : null; } }
        // As in Unity: the incoming body's object (its rigidbody's, else its collider's).
        public GameObject gameObject { get { return rigidbody ? rigidbody.gameObject : collider ? collider.gameObject : null; } }
        public Transform transform { get { return gameObject ? gameObject.transform : null; } }
    }

    public struct RaycastHit2D
    {
        public Vector2 point;
        public Vector2 normal;
        public Vector2 centroid;
        public float distance;
        public float fraction;
        public Collider2D collider;
    }

    public static class Physics2D
    {
        public const int IgnoreRaycastLayer = 4;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;

        public static Vector2 gravity = new Vector2(0f, -9.81f);
        public static bool queriesHitTriggers = true;
        public static bool queriesStartInColliders = true;

        internal static void Reset()
        {
            gravity = new Vector2(0f, -9.81f);
        }

        /// <summary>
        /// Colliders are taken at their current transforms. Unity queries its physics world, which
        /// sees transform moves only after the next simulation step or Physics2D.SyncTransforms
        /// when autoSyncTransforms is off.
        /// </summary>
        static List<Collider2D> Candidates(int layerMask)
        {
            List<Collider2D> list = new List<Collider2D>();
            foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
            {
                if (!c.Live || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                if (c.isTrigger && !queriesHitTriggers) continue;
                list.Add(c);
            }
            return list;
        }

        // Ray against an axis-aligned box (slab test); a ray starting inside hits at distance 0.
        internal static bool RayBox(Vector2 o, Vector2 d, Bounds b, float maxDistance, out float dist, out Vector2 normal)
        {
            float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
            Vector2 nMin = Vector2.zero;
            for (int i = 0; i < 2; i++)
            {
                float lo = b.min[i], hi = b.max[i];
                if (Math.Abs(d[i]) < 1e-9f)
                {
                    if (o[i] < lo || o[i] > hi) { dist = 0f; normal = Vector2.zero; return false; }
                    continue;
                }
                float t1 = (lo - o[i]) / d[i], t2 = (hi - o[i]) / d[i];
                Vector2 n = Vector2.zero;
                n[i] = -1f;
                if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; n[i] = 1f; }
                if (t1 > tMin) { tMin = t1; nMin = n; }
                tMax = Math.Min(tMax, t2);
            }
            dist = 0f;
            normal = Vector2.zero;
            if (tMax < 0f || tMin > tMax) return false;
            if (tMin < 0f)
            {
                if (!queriesStartInColliders) return false;
                dist = 0f;
                normal = -d;
                return true;
            }
            if (tMin > maxDistance) return false;
            dist = tMin;
            normal = nMin;
            return true;
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit2D[] all = RaycastAll(origin, direction, distance, layerMask);
            return all.Length > 0 ? all[0] : default(RaycastHit2D);
        }

        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, float minDepth = Mathf.NegativeInfinity, float maxDepth = Mathf.Infinity)
        {
            Vector2 d = direction.normalized;
            List<RaycastHit2D> hits = new List<RaycastHit2D>();
            if (d == Vector2.zero) return hits.ToArray();
            foreach (Collider2D c in Candidates(layerMask))
            {
                float z = c.transform.position.z;
                if (z < minDepth || z > maxDepth) continue;
                float dist;
                Vector2 n;
                if (!c.Raycast(origin, d, distance, out dist, out n)) continue;
                RaycastHit2D h = new RaycastHit2D();
                h.collider = c;
                h.distance = dist;
                h.point = origin + d * dist;
                h.normal = n;
                h.centroid = h.point;
                h.fraction = float.IsInfinity(distance) ? 0f : (distance > 0f ? dist / distance : 0f);
                hits.Add(h);
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = DefaultRaycastLayers, float minDepth = Mathf.NegativeInfinity, float maxDepth = Mathf.Infinity)
        {
            List<Collider2D> found = new List<Collider2D>();
            foreach (Collider2D c in Candidates(layerMask))
            {
                float z = c.transform.position.z;
                if (z < minDepth || z > maxDepth) continue;
                if (c.OverlapCircle(point, radius)) found.Add(c);
            }
            return found.ToArray();
        }
    }

    // Joints: they hold their settings; nothing is solved.
    public class Joint2D : Behaviour
    {
        public Rigidbody2D connectedBody;
        public float breakForce = Mathf.Infinity;
        public float breakTorque = Mathf.Infinity;
    }

    public class AnchoredJoint2D : Joint2D
    {
        public Vector2 anchor;
    }

    public struct JointMotor2D
    {
        public float motorSpeed;
        public float maxMotorTorque;
    }

    public struct JointSuspension2D
    {
        public float dampingRatio;
        public float frequency;
        public float angle;
    }

    public class HingeJoint2D : AnchoredJoint2D
    {
        public bool useMotor;
    }

    public class WheelJoint2D : AnchoredJoint2D
    {
        public bool useMotor;
        JointMotor2D m_Motor = new JointMotor2D { motorSpeed = 0f, maxMotorTorque = 10000f };
        // As in Unity, setting the motor turns it on.
        public JointMotor2D motor { get { return m_Motor; } set { m_Motor = value; useMotor = true; } }
        public JointSuspension2D suspension = new JointSuspension2D { dampingRatio = 0.7f, frequency = 2f, angle = 90f };
    }

    public class FixedJoint2D : AnchoredJoint2D
    {
    }
}
