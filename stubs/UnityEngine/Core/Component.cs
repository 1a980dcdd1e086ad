// Stand-in for the Unity engine (UnityEngine): Component and Behaviour (what is attached to a GameObject).
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject
        {
            get { return m_GameObject; }
        }

        public Transform transform
        {
            get { return m_GameObject != null ? m_GameObject.m_Transform : null; }
        }

        public override string name
        {
            get { return m_GameObject != null ? m_GameObject.name : base.name; }
            set
            {
                if (m_GameObject != null)
                {
                    m_GameObject.name = value;
                }
                else
                {
                    base.name = value;
                }
            }
        }

        public string tag
        {
            get { return m_GameObject != null ? m_GameObject.tag : "Untagged"; }
            set
            {
                if (m_GameObject != null)
                {
                    m_GameObject.tag = value;
                }
            }
        }

        public bool CompareTag(string tag)
        {
            return m_GameObject != null && m_GameObject.CompareTag(tag);
        }

        /// <summary>
        /// With no GameObject these lookups return default, null or an empty array instead of
        /// failing. In Unity a live component always has a GameObject, so this case does not arise
        /// there.
        /// </summary>
        public T GetComponent<T>()
        {
            return m_GameObject != null ? m_GameObject.GetComponent<T>() : default(T);
        }

        public Component GetComponent(Type type)
        {
            return m_GameObject != null ? m_GameObject.GetComponent(type) : null;
        }

        public Component GetComponent(string type)
        {
            return m_GameObject != null ? m_GameObject.GetComponent(type) : null;
        }

        public T[] GetComponents<T>()
        {
            return m_GameObject != null ? m_GameObject.GetComponents<T>() : new T[0];
        }

        public Component[] GetComponents(Type type)
        {
            return m_GameObject != null ? m_GameObject.GetComponents(type) : new Component[0];
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return m_GameObject != null ? m_GameObject.GetComponentInChildren<T>(includeInactive) : default(T);
        }

        public Component GetComponentInChildren(Type type, bool includeInactive = false)
        {
            return m_GameObject != null ? m_GameObject.GetComponentInChildren(type, includeInactive) : null;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return m_GameObject != null ? m_GameObject.GetComponentsInChildren<T>(includeInactive) : new T[0];
        }

        public T GetComponentInParent<T>(bool includeInactive = false)
        {
            return m_GameObject != null ? m_GameObject.GetComponentInParent<T>(includeInactive) : default(T);
        }

        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            return m_GameObject != null ? m_GameObject.GetComponentsInParent<T>(includeInactive) : new T[0];
        }

        public void SendMessage(string methodName)
        {
            m_GameObject?.SendMessage(methodName);
        }

        public void SendMessage(string methodName, object value)
        {
            m_GameObject?.SendMessage(methodName, value);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            m_GameObject?.SendMessage(methodName, options);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            m_GameObject?.SendMessage(methodName, value, options);
        }

        public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            m_GameObject?.BroadcastMessage(methodName, parameter, options);
        }

        /// <summary>Called by the host once per frame (after Update and coroutines, before LateUpdate) on every
        /// component of an active GameObject; for a Behaviour only while enabled.</summary>
        internal virtual void EngineTick(float deltaTime, float unscaledDeltaTime)
        {
        }

        /// <summary>Called right after the component is created and attached (before Awake).</summary>
        internal virtual void EngineAwake()
        {
        }
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value)
                {
                    return;
                }
                m_Enabled = value;
                if (IsDestroyed || m_GameObject == null || !m_GameObject.activeInHierarchy)
                {
                    return;
                }
                if (this is MonoBehaviour mb)
                {
                    if (value)
                    {
                        Lifecycle.EnableBehaviour(mb);
                    }
                    else
                    {
                        Lifecycle.DisableBehaviour(mb);
                    }
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return !IsDestroyed && m_Enabled && m_GameObject != null && m_GameObject.activeInHierarchy; }
        }
    }
}
