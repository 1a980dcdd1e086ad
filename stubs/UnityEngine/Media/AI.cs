// Stand-in for the Unity engine (UnityEngine.AI): NavMeshAgent moving its transform straight toward its destination, and NavMeshObstacle. There is no navigation mesh: every point is reachable.
using System;

namespace UnityEngine.AI
{
    public enum NavMeshPathStatus
    {
        PathComplete = 0,
        PathPartial = 1,
        PathInvalid = 2
    }

    /// <summary>
    /// A navigation agent without a mesh. SetDestination gives it a straight path; each frame (scaled time) it moves its
    /// transform toward the destination by speed * deltaTime, stopping within stoppingDistance, unless isStopped or
    /// updatePosition is off. With updateRotation it turns toward its horizontal heading at angularSpeed degrees/second.
    /// </summary>
    public class NavMeshAgent : Behaviour
    {
        bool m_HasPath;
        Vector3 m_Destination;
        Vector3 m_Velocity;

        public float speed { get; set; } = 3.5f;
        public float angularSpeed { get; set; } = 120f;
        public float stoppingDistance { get; set; }
        public bool isStopped { get; set; }
        public bool updatePosition { get; set; } = true;
        public bool updateRotation { get; set; } = true;
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;

        public bool hasPath
        {
            get { return m_HasPath; }
        }

        public bool pathPending
        {
            // Always false in this stub, because SetDestination gives a path at once; in Unity it
            // is true while a path is still being computed.
            get { return false; }
        }

        public bool isOnNavMesh
        {
            // Only checks that the agent is active and enabled; Unity also requires the agent to
            // stand on a baked navigation mesh.
            get { return isActiveAndEnabled; }
        }

        public bool isPathStale
        {
            get { return false; }
        }

        public NavMeshPathStatus pathStatus
        {
            // Fixed at PathComplete in this stub, whereas Unity can report a partial or invalid
            // path.
            get { return NavMeshPathStatus.PathComplete; }
        }

        public Vector3 destination
        {
            get { return m_HasPath ? m_Destination : transform.position; }
            set { SetDestination(value); }
        }

        public Vector3 steeringTarget
        {
            get { return destination; }
        }

        /// <summary>Straight-line distance to the destination, or 0 without a path.</summary>
        public float remainingDistance
        {
            get { return m_HasPath ? (m_Destination - transform.position).magnitude : 0f; }
        }

        /// <summary>speed toward the destination while farther than stoppingDistance, otherwise zero.</summary>
        public Vector3 desiredVelocity
        {
            get
            {
                if (!m_HasPath || isStopped) return Vector3.zero;
                Vector3 d = m_Destination - transform.position;
                float dist = d.magnitude;
                if (dist <= stoppingDistance || dist < 1e-5f) return Vector3.zero;
                return d * (speed / dist);
            }
        }

        public Vector3 velocity
        {
            get { return m_Velocity; }
            set { m_Velocity = value; }
        }

        public Vector3 nextPosition
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        public bool SetDestination(Vector3 target)
        {
            if (!isActiveAndEnabled)
            {
                Debug.LogError("\"SetDestination\" can only be called on an active agent that has been placed on a NavMesh.");
                return false;
            }
            m_Destination = target;
            m_HasPath = true;
            return true;
        }

        public void ResetPath()
        {
            m_HasPath = false;
            m_Velocity = Vector3.zero;
        }

        public void Move(Vector3 offset)
        {
            // Adds the offset to the transform with no limit, unlike Unity, which keeps the agent
            // on the navigation mesh.
            transform.position = transform.position + offset;
        }

        public void Stop()
        {
            isStopped = true;
        }

        public void Resume()
        {
            isStopped = false;
        }

        internal override void EngineTick(float deltaTime, float unscaledDeltaTime)
        {
            if (!m_HasPath || isStopped || deltaTime <= 0f)
            {
                m_Velocity = Vector3.zero;
                return;
            }
            Vector3 pos = transform.position;
            Vector3 d = m_Destination - pos;
            float dist = d.magnitude;
            if (dist <= stoppingDistance || dist < 1e-5f)
            {
                m_Velocity = Vector3.zero;
                return;
            }
            float step = Math.Min(speed * deltaTime, dist - stoppingDistance);
            Vector3 dir = d * (1f / dist);
            Vector3 move = dir * step;
            m_Velocity = move * (1f / deltaTime);
            if (updatePosition)
            {
                transform.position = pos + move;
            }
            if (updateRotation)
            {
                Vector3 flat = new Vector3(dir.x, 0f, dir.z);
                if (flat.magnitude > 1e-5f)
                {
                    Quaternion target = Quaternion.LookRotation(flat);
                    transform.rotation = Quaternion.RotateTowards(transform.rotation, target, angularSpeed * deltaTime);
                }
            }
        }
    }

    public class NavMeshObstacle : Behaviour
    {
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        public Vector3 velocity { get; set; }
    }
}
