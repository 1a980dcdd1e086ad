// Stand-in for the Unity engine (UnityEngine): colliders (Collider, BoxCollider, SphereCollider, CapsuleCollider, MeshCollider).
// There is no physics simulation: a collider is a shape whose world bounds the Physics queries test.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        private bool m_Enabled = true;
        private bool m_IsTrigger;

        // Collider is not a Behaviour in Unity but can still be switched on and off.
        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        public bool isTrigger
        {
            get { return m_IsTrigger; }
            set { m_IsTrigger = value; }
        }

        public Rigidbody attachedRigidbody
        {
            get { return GetComponentInParent<Rigidbody>(); }
        }

        // World-space axis-aligned box around the shape (the local box's 8 corners taken through the transform).
        public Bounds bounds
        {
            get { return WorldBounds(); }
        }

        public Vector3 ClosestPoint(Vector3 position)
        {
            return ClosestPointOnShape(position);
        }

        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            float distance;
            Vector3 normal;
            if (!RayTest(ray, 0f, out distance, out normal) || distance > maxDistance)
            {
                return false;
            }
            hitInfo = new RaycastHit(this, ray.GetPoint(distance), normal, distance);
            return true;
        }

        // The shape in the collider's own space, as a box; subclasses give their own.
        internal virtual Bounds LocalBounds()
        {
            return new Bounds(Vector3.zero, Vector3.one);
        }

        internal virtual Bounds WorldBounds()
        {
            Bounds local = LocalBounds();
            Transform t = transform;
            if (t == null)
            {
                return local;
            }
            Vector3 c = local.center;
            Vector3 e = local.extents;
            Bounds world = new Bounds(t.TransformPoint(c - e), Vector3.zero);
            for (int i = 1; i < 8; i++)
            {
                Vector3 corner = new Vector3(
                    (i & 1) != 0 ? c.x + e.x : c.x - e.x,
                    (i & 2) != 0 ? c.y + e.y : c.y - e.y,
                    (i & 4) != 0 ? c.z + e.z : c.z - e.z);
                world.Encapsulate(t.TransformPoint(corner));
            }
            return world;
        }

        internal virtual Vector3 ClosestPointOnShape(Vector3 position)
        {
            return bounds.ClosestPoint(position);
        }

        // Whether a sphere of the given radius at the point touches the shape (radius 0: the point is inside).
        internal virtual bool OverlapsSphere(Vector3 point, float radius)
        {
            return bounds.SqrDistance(point) <= radius * radius;
        }

        // Ray (unit direction) against the shape grown by "expand". A ray that starts inside is no hit, as in Unity.
        internal virtual bool RayTest(Ray ray, float expand, out float distance, out Vector3 normal)
        {
            Bounds b = bounds;
            if (expand > 0f)
            {
                b.Expand(expand * 2f);
            }
            normal = Vector3.zero;
            if (b.Contains(ray.origin) || !b.IntersectRay(ray, out distance))
            {
                distance = 0f;
                return false;
            }
            normal = BoxFaceNormal(b, ray.GetPoint(distance));
            return true;
        }

        private static Vector3 BoxFaceNormal(Bounds b, Vector3 point)
        {
            Vector3 local = point - b.center;
            Vector3 e = b.extents;
            int axis = 0;
            float best = float.NegativeInfinity;
            for (int i = 0; i < 3; i++)
            {
                float d = e[i] > 0f ? Math.Abs(local[i]) / e[i] : float.PositiveInfinity;
                if (d > best)
                {
                    best = d;
                    axis = i;
                }
            }
            Vector3 n = Vector3.zero;
            n[axis] = local[axis] >= 0f ? 1f : -1f;
            return n;
        }
    }

    public class BoxCollider : Collider
    {
        private Vector3 m_Center = Vector3.zero;
        private Vector3 m_Size = Vector3.one;

        public Vector3 center
        {
            get { return m_Center; }
            set { m_Center = value; }
        }

        public Vector3 size
        {
            get { return m_Size; }
            set { m_Size = value; }
        }

        /// <summary>
        /// Queries use the world box that holds this box after rotation, so a rotated box reaches
        /// farther than in Unity, which tests the oriented box: a unit box turned 45 degrees about
        /// Y is tested as about 1.41 wide in X and Z.
        /// </summary>
        internal override Bounds LocalBounds()
        {
            return new Bounds(m_Center, new Vector3(Math.Abs(m_Size.x), Math.Abs(m_Size.y), Math.Abs(m_Size.z)));
        }
    }

    public class SphereCollider : Collider
    {
        private Vector3 m_Center = Vector3.zero;
        private float m_Radius = 0.5f;

        public Vector3 center
        {
            get { return m_Center; }
            set { m_Center = value; }
        }

        public float radius
        {
            get { return m_Radius; }
            set { m_Radius = value; }
        }

        internal override Bounds LocalBounds()
        {
            return new Bounds(m_Center, Vector3.one * (2f * m_Radius));
        }

        internal Vector3 WorldCenter()
        {
            return transform != null ? transform.TransformPoint(m_Center) : m_Center;
        }

        // The radius scaled by the largest axis of the world scale, as Unity does.
        internal float WorldRadius()
        {
            if (transform == null)
            {
                return Math.Abs(m_Radius);
            }
            Vector3 s = transform.lossyScale;
            return Math.Abs(m_Radius) * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
        }

        internal override Bounds WorldBounds()
        {
            return new Bounds(WorldCenter(), Vector3.one * (2f * WorldRadius()));
        }

        internal override Vector3 ClosestPointOnShape(Vector3 position)
        {
            Vector3 c = WorldCenter();
            float r = WorldRadius();
            Vector3 d = position - c;
            if (d.sqrMagnitude <= r * r)
            {
                return position;
            }
            return c + d.normalized * r;
        }

        internal override bool OverlapsSphere(Vector3 point, float radius)
        {
            float r = WorldRadius() + radius;
            return (point - WorldCenter()).sqrMagnitude <= r * r;
        }

        internal override bool RayTest(Ray ray, float expand, out float distance, out Vector3 normal)
        {
            Vector3 c = WorldCenter();
            float r = WorldRadius() + Math.Max(0f, expand);
            Vector3 oc = ray.origin - c;
            distance = 0f;
            normal = Vector3.zero;
            float cc = Vector3.Dot(oc, oc) - r * r;
            if (cc <= 0f)
            {
                return false;
            }
            float b = Vector3.Dot(oc, ray.direction);
            float disc = b * b - cc;
            if (disc < 0f)
            {
                return false;
            }
            float t = -b - (float)Math.Sqrt(disc);
            if (t < 0f)
            {
                return false;
            }
            distance = t;
            normal = (ray.GetPoint(t) - c).normalized;
            return true;
        }
    }

    public class CapsuleCollider : Collider
    {
        private Vector3 m_Center = Vector3.zero;
        private float m_Radius = 0.5f;
        private float m_Height = 2f;
        private int m_Direction = 1;

        public Vector3 center
        {
            get { return m_Center; }
            set { m_Center = value; }
        }

        public float radius
        {
            get { return m_Radius; }
            set { m_Radius = value; }
        }

        public float height
        {
            get { return m_Height; }
            set { m_Height = value; }
        }

        // 0 = X, 1 = Y, 2 = Z.
        public int direction
        {
            get { return m_Direction; }
            set { m_Direction = value; }
        }

        /// <summary>
        /// No ray, overlap or closest-point test is overridden, so the capsule is tested as this
        /// box, with its rounded ends counted as solid corners; Unity tests the capsule shape
        /// itself. Example: radius 0.5, height 2, direction 1 gives a box of size (1, 2, 1).
        /// </summary>
        internal override Bounds LocalBounds()
        {
            float r = Math.Abs(m_Radius);
            float half = Math.Max(Math.Abs(m_Height) * 0.5f, r);
            Vector3 size = Vector3.one * (2f * r);
            if (m_Direction >= 0 && m_Direction <= 2)
            {
                size[m_Direction] = 2f * half;
            }
            return new Bounds(m_Center, size);
        }
    }

    public class MeshCollider : Collider
    {
        private bool m_Convex;

        /// <summary>
        /// Only stored: every query uses the unit box below whether or not this is set, whereas
        /// Unity tests the assigned mesh, or its convex hull when this is set.
        /// </summary>
        public bool convex
        {
            get { return m_Convex; }
            set { m_Convex = value; }
        }

        // No mesh data is kept: the shape is taken as the unit box around the object, scaled by its transform.
        internal override Bounds LocalBounds()
        {
            return new Bounds(Vector3.zero, Vector3.one);
        }
    }
}
