// Stand-in for the Unity engine (UnityEngine): ScriptableObject and ISerializationCallbackReceiver.
using System;
using System.Reflection;

namespace UnityEngine
{
    public interface ISerializationCallbackReceiver
    {
        void OnBeforeSerialize();

        void OnAfterDeserialize();
    }

    public class ScriptableObject : Object
    {
        internal bool m_OnEnableCalled;

        public ScriptableObject()
        {
        }

        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }

        /// <summary>A new instance with empty serialized fields; Awake and OnEnable run at once.</summary>
        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject so = CreateRaw(type);
            if (so == null)
            {
                return null;
            }
            Serialization.CreateEmptyFields(so);
            Activate(so);
            return so;
        }

        public static ScriptableObject CreateInstance(string className)
        {
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = a.GetType(className);
                if (t != null && typeof(ScriptableObject).IsAssignableFrom(t))
                {
                    return CreateInstance(t);
                }
            }
            return null;
        }

        /// <summary>Creates and registers the instance without running any message.</summary>
        internal static ScriptableObject CreateRaw(Type type)
        {
            if (type == null || type.IsAbstract || !typeof(ScriptableObject).IsAssignableFrom(type))
            {
                Debug.LogError("CreateInstance: '" + (type != null ? type.Name : "null") + "' is not a ScriptableObject type that can be created.");
                return null;
            }
            ScriptableObject so;
            try
            {
                so = (ScriptableObject)Activator.CreateInstance(type, true);
            }
            catch (TargetInvocationException e)
            {
                Host.ReportException(e.InnerException ?? e);
                return null;
            }
            so.name = string.Empty;
            Host.s_ScriptableObjects.Add(so);
            return so;
        }

        /// <summary>Awake then OnEnable, once.</summary>
        internal static void Activate(ScriptableObject so)
        {
            Messages.Call(so, "Awake");
            if (!so.IsDestroyed && !so.m_OnEnableCalled)
            {
                so.m_OnEnableCalled = true;
                Messages.Call(so, "OnEnable");
            }
        }
    }
}
