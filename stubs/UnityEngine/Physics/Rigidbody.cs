// Stand-in for the Unity engine (UnityEngine): Rigidbody and its enums. No simulation: the body keeps its values,
// forces change its velocity as one physics step would, and position/rotation are its transform's.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Rigidbody values are held but never integrated. Force and torque calls change velocity at
    /// once, clear frozen axes and do nothing on kinematic bodies, so the new velocity can be read
    /// straight away, while Unity applies added forces during its next physics step.
    /// </summary>
    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64,
        FreezePosition = 14,
        FreezeRotation = 112,
        FreezeAll = 126
    }

    public enum ForceMode
    {
        Force = 0,
        Impulse = 1,
        VelocityChange = 2,
        Acceleration = 5
    }

    public enum RigidbodyInterpolation
    {
        None = 0,
        Interpolate = 1,
        Extrapolate = 2
    }

    public class Rigidbody : Component
    {
        private Vector3 m_Velocity;
        private Vector3 m_AngularVelocity;
        private float m_Mass = 1f;
        private float m_Drag;
        private float m_AngularDrag = 0.05f;
        private bool m_UseGravity = true;
        private bool m_IsKinematic;
        private RigidbodyConstraints m_Constraints = RigidbodyConstraints.None;

        public Vector3 velocity
        {
            get { return m_Velocity; }
            set
            {
                m_Velocity = value;
            }
        }

        public Vector3 angularVelocity
        {
            get { return m_AngularVelocity; }
            set
            {
                m_AngularVelocity = value;
            }
        }

        public float mass
        {
            get { return m_Mass; }
            set { m_Mass = Math.Max(1E-07f, value); }
        }

        public float drag
        {
            get { return m_Drag; }
            set { m_Drag = value; }
        }

        public float angularDrag
        {
            get { return m_AngularDrag; }
            set { m_AngularDrag = value; }
        }

        public bool useGravity
        {
            get { return m_UseGravity; }
            set { m_UseGravity = value; }
        }

        public bool isKinematic
        {
            get { return m_IsKinematic; }
            set { m_IsKinematic = value; }
        }

        public RigidbodyConstraints constraints
        {
            get { return m_Constraints; }
            set { m_Constraints = value; }
        }

        public bool freezeRotation
        {
            get { return (m_Constraints & RigidbodyConstraints.FreezeRotation) == RigidbodyConstraints.FreezeRotation; }
            set
            {
                if (value) m_Constraints |= RigidbodyConstraints.FreezeRotation;
                else m_Constraints &= ~RigidbodyConstraints.FreezeRotation;
            }
        }

        public float maxAngularVelocity { get; set; } = 7f;
        public RigidbodyInterpolation interpolation { get; set; }

        public Vector3 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        public Quaternion rotation
        {
            get { return transform.rotation; }
            set { transform.rotation = value; }
        }

        public void MovePosition(Vector3 position)
        {
            // Moves the transform immediately. Unity instead moves the body to this position
            // during the next physics step.
            transform.position = position;
        }

        public void AddForce(Vector3 force)
        {
            AddForce(force, ForceMode.Force);
        }

        public void AddForce(float x, float y, float z)
        {
            AddForce(new Vector3(x, y, z), ForceMode.Force);
        }

        public void AddForce(float x, float y, float z, ForceMode mode)
        {
            AddForce(new Vector3(x, y, z), mode);
        }

        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (m_IsKinematic)
            {
                return;
            }
            Vector3 dv = VelocityChange(force, mode);
            m_Velocity = Freeze(m_Velocity + dv, RigidbodyConstraints.FreezePositionX, RigidbodyConstraints.FreezePositionY, RigidbodyConstraints.FreezePositionZ);
        }

        public void AddTorque(Vector3 torque)
        {
            AddTorque(torque, ForceMode.Force);
        }

        public void AddTorque(float x, float y, float z)
        {
            AddTorque(new Vector3(x, y, z), ForceMode.Force);
        }

        // Unit inertia is assumed.
        public void AddTorque(Vector3 torque, ForceMode mode)
        {
            if (m_IsKinematic)
            {
                return;
            }
            Vector3 dw = VelocityChange(torque, mode);
            m_AngularVelocity = Freeze(m_AngularVelocity + dw, RigidbodyConstraints.FreezeRotationX, RigidbodyConstraints.FreezeRotationY, RigidbodyConstraints.FreezeRotationZ);
            if (m_AngularVelocity.magnitude > maxAngularVelocity)
            {
                m_AngularVelocity = m_AngularVelocity.normalized * maxAngularVelocity;
            }
        }

        public void Sleep()
        {
            m_Velocity = Vector3.zero;
            m_AngularVelocity = Vector3.zero;
        }

        public void WakeUp()
        {
        }

        private Vector3 VelocityChange(Vector3 amount, ForceMode mode)
        {
            float dt = Time.fixedDeltaTime;
            switch (mode)
            {
                case ForceMode.Force: return amount * (dt / m_Mass);
                case ForceMode.Acceleration: return amount * dt;
                case ForceMode.Impulse: return amount / m_Mass;
                default: return amount;
            }
        }

        private Vector3 Freeze(Vector3 v, RigidbodyConstraints fx, RigidbodyConstraints fy, RigidbodyConstraints fz)
        {
            if ((m_Constraints & fx) != 0) v.x = 0f;
            if ((m_Constraints & fy) != 0) v.y = 0f;
            if ((m_Constraints & fz) != 0) v.z = 0f;
            return v;
        }
    }
}
