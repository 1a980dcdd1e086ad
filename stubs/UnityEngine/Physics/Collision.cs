// Stand-in for the Unity engine (UnityEngine): Collision and ContactPoint, the argument of OnCollisionEnter/Stay/Exit.
// The host (tests, the start) builds them when it sends collision messages, as the physics engine would.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Holds the other collider, relative velocity and contact points of a collision. When host
    /// code builds one with both colliders, it makes a single contact at the other collider's
    /// closest point to this collider's bounds centre. That contact has zero separation and a
    /// normal that points back toward the centre, whereas Unity reports the solver's real contacts.
    /// </summary>
    public struct ContactPoint
    {
        private Vector3 m_Point;
        private Vector3 m_Normal;
        private Collider m_ThisCollider;
        private Collider m_OtherCollider;
        private float m_Separation;

        internal ContactPoint(Vector3 point, Vector3 normal, Collider thisCollider, Collider otherCollider, float separation)
        {
            m_Point = point;
            m_Normal = normal;
            m_ThisCollider = thisCollider;
            m_OtherCollider = otherCollider;
            m_Separation = separation;
        }

        public Vector3 point { get { return m_Point; } }
        public Vector3 normal { get { return m_Normal; } }
        public Collider thisCollider { get { return m_ThisCollider; } }
        public Collider otherCollider { get { return m_OtherCollider; } }
        public float separation { get { return m_Separation; } }
    }

    public class Collision
    {
        private Collider m_Collider;
        private Vector3 m_RelativeVelocity;
        private ContactPoint[] m_Contacts;

        public Collision()
        {
            m_Contacts = new ContactPoint[0];
        }

        // The other collider; one contact point is made at its closest point to "self" when self is given.
        internal Collision(Collider other, Vector3 relativeVelocity = default(Vector3), Collider self = null)
        {
            m_Collider = other;
            m_RelativeVelocity = relativeVelocity;
            if (other != null && self != null)
            {
                Vector3 selfCenter = self.bounds.center;
                Vector3 p = other.ClosestPoint(selfCenter);
                Vector3 n = (selfCenter - p).normalized;
                m_Contacts = new[] { new ContactPoint(p, n, self, other, 0f) };
            }
            else
            {
                m_Contacts = new ContactPoint[0];
            }
        }

        internal Collision(Collider other, Vector3 relativeVelocity, ContactPoint[] contacts)
        {
            m_Collider = other;
            m_RelativeVelocity = relativeVelocity;
            m_Contacts = contacts ?? new ContactPoint[0];
        }

        public Collider collider { get { return m_Collider; } }
        public GameObject gameObject { get { return m_Collider != null ? m_Collider.gameObject : null; } }
        public Rigidbody rigidbody { get { return m_Collider != null ? m_Collider.attachedRigidbody : null; } }

        public Transform transform
        {
            get
            {
                Rigidbody body = rigidbody;
                if (body != null) return body.transform;
                return m_Collider != null ? m_Collider.transform : null;
            }
        }

        public Vector3 relativeVelocity { get { return m_RelativeVelocity; } }
        public ContactPoint[] contacts { get { return (ContactPoint[])m_Contacts.Clone(); } }
    }
}
