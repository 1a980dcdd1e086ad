// Stand-in for the Unity engine (UnityEngine): GameObject (activation, tags, layers, components, finds, SendMessage).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true;
        internal int m_SceneHandle;
        private string m_Tag = "Untagged";
        private int m_Layer;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, true)
        {
        }

        public GameObject(string name, params Type[] components) : this(name, true)
        {
            if (components != null)
            {
                foreach (Type t in components)
                {
                    AddComponent(t);
                }
            }
        }

        /// <summary>Creates a registered GameObject; with a Transform unless the cloner builds the components itself.</summary>
        internal GameObject(string name, bool withTransform)
        {
            this.name = name;
            m_SceneHandle = SceneManagement.SceneManager.HandleForNewObjects;
            Host.s_Objects.Add(this);
            if (withTransform)
            {
                Transform t = new Transform();
                t.m_GameObject = this;
                m_Transform = t;
                m_Components.Add(t);
            }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public Transform transform
        {
            get { return m_Transform; }
        }

        public bool activeSelf
        {
            get { return m_ActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (IsDestroyed || !m_ActiveSelf)
                {
                    return false;
                }
                Transform p = m_Transform != null ? m_Transform.m_Parent : null;
                return p == null || p.m_GameObject.activeInHierarchy;
            }
        }

        [Obsolete("GameObject.active is obsolete. Use GameObject.SetActive(), GameObject.activeSelf or GameObject.activeInHierarchy.")]
        public bool active
        {
            get { return activeInHierarchy; }
            set { SetActive(value); }
        }

        public bool isStatic { get; set; }

        public void SetActive(bool value)
        {
            if (IsDestroyed || m_ActiveSelf == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            m_ActiveSelf = value;
            bool now = activeInHierarchy;
            if (was != now)
            {
                if (now)
                {
                    Lifecycle.Activate(this);
                }
                else
                {
                    Lifecycle.Deactivate(this);
                }
            }
        }

        public string tag
        {
            get { return m_Tag; }
            // Any string is accepted here and null becomes Untagged, whereas Unity throws when the
            // tag is not defined in its tag list.
            set { m_Tag = value ?? "Untagged"; }
        }

        public int layer
        {
            get { return m_Layer; }
            // Any int is stored here; Unity accepts only layers 0 to 31 and logs an error for any
            // other value.
            set { m_Layer = value; }
        }

        public SceneManagement.Scene scene
        {
            get
            {
                GameObject root = m_Transform != null ? m_Transform.root.m_GameObject : this;
                return new SceneManagement.Scene(root.m_SceneHandle);
            }
        }

        public bool CompareTag(string tag)
        {
            return m_Tag == tag;
        }

        // ---- components --------------------------------------------------------------------------------

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            return Lifecycle.AddComponent(this, componentType, true);
        }

        public T GetComponent<T>()
        {
            // Any T is accepted here and one that matches nothing gives default; Unity throws an
            // ArgumentException when T is neither a Component type nor an interface.
            foreach (Component c in m_Components)
            {
                if (!c.IsDestroyed && c is T t)
                {
                    return t;
                }
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            if (type == null)
            {
                return null;
            }
            foreach (Component c in m_Components)
            {
                if (!c.IsDestroyed && type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public Component GetComponent(string type)
        {
            foreach (Component c in m_Components)
            {
                if (!c.IsDestroyed && c.GetType().Name == type)
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> result = new List<T>();
            foreach (Component c in m_Components)
            {
                if (!c.IsDestroyed && c is T t)
                {
                    result.Add(t);
                }
            }
            return result.ToArray();
        }

        public Component[] GetComponents(Type type)
        {
            List<Component> result = new List<Component>();
            foreach (Component c in m_Components)
            {
                if (!c.IsDestroyed && type.IsInstanceOfType(c))
                {
                    result.Add(c);
                }
            }
            return result.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return FindInChildren<T>(this, includeInactive);
        }

        public Component GetComponentInChildren(Type type, bool includeInactive = false)
        {
            foreach (Component c in CollectInChildren(includeInactive))
            {
                if (type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> result = new List<T>();
            foreach (Component c in CollectInChildren(includeInactive))
            {
                if (c is T t)
                {
                    result.Add(t);
                }
            }
            return result.ToArray();
        }

        public T GetComponentInParent<T>(bool includeInactive = false)
        {
            Transform t = m_Transform;
            while (t != null)
            {
                GameObject go = t.m_GameObject;
                if (includeInactive || go.activeInHierarchy)
                {
                    T found = go.GetComponent<T>();
                    if (found != null)
                    {
                        return found;
                    }
                }
                t = t.m_Parent;
            }
            return default(T);
        }

        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            List<T> result = new List<T>();
            Transform t = m_Transform;
            while (t != null)
            {
                GameObject go = t.m_GameObject;
                if (includeInactive || go.activeInHierarchy)
                {
                    result.AddRange(go.GetComponents<T>());
                }
                t = t.m_Parent;
            }
            return result.ToArray();
        }

        private static T FindInChildren<T>(GameObject go, bool includeInactive)
        {
            if (!includeInactive && !go.activeInHierarchy)
            {
                return default(T);
            }
            T here = go.GetComponent<T>();
            if (here != null)
            {
                return here;
            }
            if (go.m_Transform != null)
            {
                foreach (Transform child in go.m_Transform.m_Children)
                {
                    T found = FindInChildren<T>(child.m_GameObject, includeInactive);
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return default(T);
        }

        internal List<Component> CollectInChildren(bool includeInactive)
        {
            List<Component> result = new List<Component>();
            Collect(this, includeInactive, result);
            return result;
        }

        private static void Collect(GameObject go, bool includeInactive, List<Component> result)
        {
            if (!includeInactive && !go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.m_Components)
            {
                if (!c.IsDestroyed)
                {
                    result.Add(c);
                }
            }
            if (go.m_Transform != null)
            {
                foreach (Transform child in go.m_Transform.m_Children)
                {
                    Collect(child.m_GameObject, includeInactive, result);
                }
            }
        }

        // ---- messages ----------------------------------------------------------------------------------

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value)
        {
            SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            SendMessage(methodName, null, options);
        }

        /// <summary>Calls the named method (any access level, 0 or 1 parameter) on every MonoBehaviour of this
        /// GameObject. Like Unity, nothing is sent to an inactive GameObject.</summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (IsDestroyed || !activeInHierarchy)
            {
                return;
            }
            bool received = false;
            foreach (Component c in m_Components.ToArray())
            {
                if (c.IsDestroyed || !(c is MonoBehaviour))
                {
                    continue;
                }
                if (Messages.SendWithArgument(c, methodName, value))
                {
                    received = true;
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver! (" + name + ")");
            }
        }

        public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            // The options argument is ignored, so nothing is logged when no behaviour receives the
            // message, unlike Unity, which logs an error under RequireReceiver.
            foreach (Component c in CollectInChildren(false))
            {
                if (c is MonoBehaviour)
                {
                    Messages.SendWithArgument(c, methodName, parameter);
                }
            }
        }

        // ---- static finds ------------------------------------------------------------------------------

        public static GameObject FindWithTag(string tag)
        {
            // A tag that is not defined just finds nothing and gives null here, while Unity throws
            // for an undefined tag.
            foreach (GameObject go in Host.s_Objects)
            {
                if (!go.IsDestroyed && go.activeInHierarchy && go.m_Tag == tag)
                {
                    return go;
                }
            }
            return null;
        }

        /// <summary>An active GameObject by name; a name with '/' is a path from a root object.</summary>
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            if (name.Contains("/"))
            {
                string path = name.TrimStart('/');
                int slash = path.IndexOf('/');
                string first = slash < 0 ? path : path.Substring(0, slash);
                foreach (GameObject go in Host.s_Objects)
                {
                    if (go.IsDestroyed || go.m_Transform.m_Parent != null || go.name != first || !go.activeInHierarchy)
                    {
                        continue;
                    }
                    if (slash < 0)
                    {
                        return go;
                    }
                    Transform t = go.m_Transform.Find(path.Substring(slash + 1));
                    if (t != null && t.m_GameObject.activeInHierarchy)
                    {
                        return t.m_GameObject;
                    }
                }
                return null;
            }
            foreach (GameObject go in Host.s_Objects)
            {
                if (!go.IsDestroyed && go.activeInHierarchy && go.name == name)
                {
                    return go;
                }
            }
            return null;
        }
    }
}
