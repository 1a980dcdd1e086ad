// Stand-in for the Unity engine (UnityEngine): the base Object (names, identity, destroyed-equals-null, Destroy, Instantiate, finds).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private static int s_nextId;

        private int m_InstanceID;
        private string m_Name;

        /// <summary>Set once the engine has destroyed the object; from then on it compares equal to null.</summary>
        internal bool IsDestroyed;

        public Object()
        {
            AssignInstanceID();
        }

        internal void AssignInstanceID()
        {
            m_InstanceID = ++s_nextId;
        }

        public virtual string name
        {
            // A destroyed object still returns its stored name here, whereas Unity throws a
            // MissingReferenceException when name is read on a destroyed object.
            get { return m_Name ?? string.Empty; }
            set { m_Name = value; }
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        /// <summary>Reference identity (so collections stay exact); a destroyed object also equals null.</summary>
        public override bool Equals(object other)
        {
            if (other == null)
            {
                return IsDestroyed;
            }
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return m_InstanceID;
        }

        private static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.IsDestroyed;
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = IsNull(x);
            bool yNull = IsNull(y);
            if (xNull || yNull)
            {
                return xNull && yNull;
            }
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public static implicit operator bool(Object exists)
        {
            return !IsNull(exists);
        }

        // ---- destruction -------------------------------------------------------------------------------

        /// <summary>Destroys at the end of the current frame (or after t seconds of scaled time).</summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            if (IsNull(obj))
            {
                return;
            }
            Host.ScheduleDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (IsNull(obj))
            {
                return;
            }
            Lifecycle.DestroyNow(obj, true);
        }

        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            // allowDestroyingAssets is ignored, so any object is destroyed at once. Unity refuses
            // to destroy assets unless this argument is true, and logs an error instead.
            DestroyImmediate(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            if (IsNull(target))
            {
                return;
            }
            GameObject go = target as GameObject;
            if (go == null && target is Component c)
            {
                go = c.gameObject;
            }
            if (go == null)
            {
                return;
            }
            // Here a child object moves its whole root hierarchy into the DontDestroyOnLoad scene.
            // Unity applies DontDestroyOnLoad only to root GameObjects or components on them, and
            // logs a warning otherwise.
            GameObject root = go.transform.root.gameObject;
            root.m_SceneHandle = SceneManagement.SceneManager.DontDestroyOnLoadHandle;
        }

        // ---- instantiation -----------------------------------------------------------------------------

        public static Object Instantiate(Object original)
        {
            return Cloner.Instantiate(original, null, true, false, default(Vector3), default(Quaternion));
        }

        public static Object Instantiate(Object original, Transform parent)
        {
            return Cloner.Instantiate(original, parent, false, false, default(Vector3), default(Quaternion));
        }

        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace)
        {
            return Cloner.Instantiate(original, parent, instantiateInWorldSpace, false, default(Vector3), default(Quaternion));
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Cloner.Instantiate(original, null, true, true, position, rotation);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent)
        {
            return Cloner.Instantiate(original, parent, true, true, position, rotation);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Instantiate((Object)original, parent);
        }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            return (T)Instantiate((Object)original, parent, worldPositionStays);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Instantiate((Object)original, position, rotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return (T)Instantiate((Object)original, position, rotation, parent);
        }

        // ---- finding -----------------------------------------------------------------------------------

        public static Object FindObjectOfType(Type type)
        {
            Object[] all = FindObjectsOfType(type);
            return all.Length > 0 ? all[0] : null;
        }

        /// <summary>
        /// Unlike Unity's generic version, T has no Object constraint here, so interface types are
        /// accepted and matched against the runtime types of the objects found.
        /// </summary>
        public static T FindObjectOfType<T>()
        {
            Object found = FindObjectOfType(typeof(T));
            if (found is T t)
            {
                return t;
            }
            return default(T);
        }

        /// <summary>Live objects of the type on active GameObjects; the array's element type is <paramref name="type"/>.</summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            List<object> found = new List<object>();
            if (type != null)
            {
                foreach (GameObject go in Host.s_Objects.ToArray())
                {
                    if (go.IsDestroyed || !go.activeInHierarchy)
                    {
                        continue;
                    }
                    if (type.IsInstanceOfType(go))
                    {
                        found.Add(go);
                    }
                    foreach (Component c in go.m_Components)
                    {
                        if (!c.IsDestroyed && type.IsInstanceOfType(c))
                        {
                            found.Add(c);
                        }
                    }
                }
                foreach (ScriptableObject so in Host.s_ScriptableObjects.ToArray())
                {
                    if (!so.IsDestroyed && type.IsInstanceOfType(so))
                    {
                        found.Add(so);
                    }
                }
            }
            Type elementType = type != null && typeof(Object).IsAssignableFrom(type) ? type : typeof(Object);
            Array result = Array.CreateInstance(elementType, found.Count);
            for (int i = 0; i < found.Count; i++)
            {
                result.SetValue(found[i], i);
            }
            return (Object[])result;
        }

        public static T[] FindObjectsOfType<T>()
        {
            Object[] all = FindObjectsOfType(typeof(T));
            List<T> result = new List<T>();
            foreach (Object o in all)
            {
                if (o is T t)
                {
                    result.Add(t);
                }
            }
            return result.ToArray();
        }
    }
}
