// Stand-in for the Unity engine (UnityEngine): Physics, the scene queries. No simulation: queries test every
// enabled collider on an active GameObject, by its world bounds (spheres exactly), against the layer mask.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Every Raycast, Linecast and SphereCast form goes through one cast routine, which gathers
    /// hits from a filtered collider list and sorts them by distance; the single-hit forms keep
    /// only the nearest. The overlap and box checks walk the same filtered list. Unity tests each
    /// collider's true shape, but here the box checks compare axis-aligned bounds, so rotated
    /// shapes can be reported where Unity would find nothing.
    /// </summary>
    public static class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public const int AllLayers = ~0;

        private static readonly Vector3 DefaultGravity = new Vector3(0f, -9.81f, 0f);

        public static Vector3 gravity { get; set; } = DefaultGravity;
        public static bool queriesHitTriggers { get; set; } = true;
        /// <summary>
        /// Stored and reset, but no query here ever reads it. In Unity it decides whether queries
        /// hit the back faces of mesh collider triangles.
        /// </summary>
        public static bool queriesHitBackfaces { get; set; }

        static Physics()
        {
            Host.Resetting += ResetState;
        }

        private static void ResetState()
        {
            gravity = DefaultGravity;
            queriesHitTriggers = true;
            queriesHitBackfaces = false;
        }

        // ---- Raycast ----

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            RaycastHit hit;
            return Cast(origin, direction, 0f, out hit, maxDistance, layerMask, queryTriggerInteraction);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return Cast(origin, direction, 0f, out hitInfo, maxDistance, layerMask, queryTriggerInteraction);
        }

        public static bool Raycast(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            RaycastHit hit;
            return Cast(ray.origin, ray.direction, 0f, out hit, maxDistance, layerMask, queryTriggerInteraction);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return Cast(ray.origin, ray.direction, 0f, out hitInfo, maxDistance, layerMask, queryTriggerInteraction);
        }

        // Nearest hit first (Unity leaves the order unspecified).
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return CastAll(ray.origin, ray.direction, 0f, maxDistance, layerMask, queryTriggerInteraction);
        }

        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return CastAll(origin, direction, 0f, maxDistance, layerMask, queryTriggerInteraction);
        }

        public static bool Linecast(Vector3 start, Vector3 end, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            RaycastHit hit;
            return Linecast(start, end, out hit, layerMask, queryTriggerInteraction);
        }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            Vector3 d = end - start;
            return Cast(start, d, 0f, out hitInfo, d.magnitude, layerMask, queryTriggerInteraction);
        }

        // ---- SphereCast: the ray against each shape grown by the radius ----

        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return Cast(origin, direction, radius, out hitInfo, maxDistance, layerMask, queryTriggerInteraction);
        }

        public static bool SphereCast(Ray ray, float radius, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            RaycastHit hit;
            return Cast(ray.origin, ray.direction, radius, out hit, maxDistance, layerMask, queryTriggerInteraction);
        }

        public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return Cast(ray.origin, ray.direction, radius, out hitInfo, maxDistance, layerMask, queryTriggerInteraction);
        }

        public static RaycastHit[] SphereCastAll(Ray ray, float radius, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return CastAll(ray.origin, ray.direction, radius, maxDistance, layerMask, queryTriggerInteraction);
        }

        public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return CastAll(origin, direction, radius, maxDistance, layerMask, queryTriggerInteraction);
        }

        // ---- Overlaps ----

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            List<Collider> result = new List<Collider>();
            foreach (Collider c in Candidates(layerMask, queryTriggerInteraction))
            {
                if (c.OverlapsSphere(position, radius))
                {
                    result.Add(c);
                }
            }
            return result.ToArray();
        }

        // The box is taken axis-aligned around its rotated corners.
        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents, Quaternion orientation, int layerMask = AllLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            Bounds box = RotatedBox(center, halfExtents, orientation);
            List<Collider> result = new List<Collider>();
            foreach (Collider c in Candidates(layerMask, queryTriggerInteraction))
            {
                // Both sides are axis-aligned bounds, so a rotated collider counts wherever its
                // bounds reach, not only where its real shape is, unlike Unity's exact overlap
                // test.
                if (c.bounds.Intersects(box))
                {
                    result.Add(c);
                }
            }
            return result.ToArray();
        }

        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents)
        {
            return OverlapBox(center, halfExtents, Quaternion.identity);
        }

        public static bool CheckBox(Vector3 center, Vector3 halfExtents, Quaternion orientation, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            Bounds box = RotatedBox(center, halfExtents, orientation);
            foreach (Collider c in Candidates(layerMask, queryTriggerInteraction))
            {
                if (c.bounds.Intersects(box))
                {
                    return true;
                }
            }
            return false;
        }

        public static bool CheckBox(Vector3 center, Vector3 halfExtents)
        {
            return CheckBox(center, halfExtents, Quaternion.identity);
        }

        // ---- internals ----

        private static bool Cast(Vector3 origin, Vector3 direction, float radius, out RaycastHit hitInfo, float maxDistance, int layerMask, QueryTriggerInteraction query)
        {
            hitInfo = new RaycastHit();
            RaycastHit[] hits = CastAll(origin, direction, radius, maxDistance, layerMask, query);
            if (hits.Length == 0)
            {
                return false;
            }
            hitInfo = hits[0];
            return true;
        }

        private static RaycastHit[] CastAll(Vector3 origin, Vector3 direction, float radius, float maxDistance, int layerMask, QueryTriggerInteraction query)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            if (direction.sqrMagnitude < 1E-12f || maxDistance < 0f)
            {
                return hits.ToArray();
            }
            Ray ray = new Ray(origin, direction);
            radius = Math.Max(0f, radius);
            foreach (Collider c in Candidates(layerMask, query))
            {
                // A shape that already holds the start (sphere) is not reported, as in Unity.
                if (radius > 0f && c.OverlapsSphere(origin, radius))
                {
                    continue;
                }
                float distance;
                Vector3 normal;
                if (!c.RayTest(ray, radius, out distance, out normal) || distance > maxDistance)
                {
                    continue;
                }
                Vector3 centerAtHit = ray.GetPoint(distance);
                Vector3 point = radius > 0f ? c.ClosestPoint(centerAtHit) : centerAtHit;
                hits.Add(new RaycastHit(c, point, normal, distance));
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }

        private static List<Collider> Candidates(int layerMask, QueryTriggerInteraction query)
        {
            bool hitTriggers = query == QueryTriggerInteraction.Collide
                || (query == QueryTriggerInteraction.UseGlobal && queriesHitTriggers);
            List<Collider> result = new List<Collider>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (c == null || !c.enabled)
                {
                    continue;
                }
                GameObject go = c.gameObject;
                if (go == null || !go.activeInHierarchy)
                {
                    continue;
                }
                if ((layerMask & (1 << go.layer)) == 0)
                {
                    continue;
                }
                if (c.isTrigger && !hitTriggers)
                {
                    continue;
                }
                result.Add(c);
            }
            return result;
        }

        private static Bounds RotatedBox(Vector3 center, Vector3 halfExtents, Quaternion orientation)
        {
            // The eight corners are rotated and wrapped in one axis-aligned box, which grows when
            // rotated. For example, half extents (1, 1, 1) turned 45 degrees about y give bounds
            // reaching about 1.414 along x and z, where Unity would test the true oriented box.
            Bounds box = new Bounds(center + orientation * (-halfExtents), Vector3.zero);
            for (int i = 1; i < 8; i++)
            {
                Vector3 corner = new Vector3(
                    (i & 1) != 0 ? halfExtents.x : -halfExtents.x,
                    (i & 2) != 0 ? halfExtents.y : -halfExtents.y,
                    (i & 4) != 0 ? halfExtents.z : -halfExtents.z);
                box.Encapsulate(center + orientation * corner);
            }
            return box;
        }
    }
}
