// Stand-in for the Unity engine (UnityEngine): finding and calling message methods (Awake, Update, SendMessage...) by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private static readonly Dictionary<(Type, string, int), MethodInfo> s_Cache = new Dictionary<(Type, string, int), MethodInfo>();

        private static bool IsEngineBase(Type t)
        {
            return t == typeof(MonoBehaviour) || t == typeof(Behaviour) || t == typeof(Component) || t == typeof(Object)
                || t == typeof(ScriptableObject) || t == typeof(object);
        }

        /// <summary>The method of that name with that many parameters, any access level, most-derived class first.</summary>
        internal static MethodInfo Find(Type type, string name, int parameterCount)
        {
            if (type == null || string.IsNullOrEmpty(name))
            {
                return null;
            }
            var key = (type, name, parameterCount);
            lock (s_Cache)
            {
                if (s_Cache.TryGetValue(key, out MethodInfo cached))
                {
                    return cached;
                }
            }
            MethodInfo found = null;
            for (Type t = type; t != null && !IsEngineBase(t); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(Flags))
                {
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == parameterCount)
                    {
                        found = m;
                        break;
                    }
                }
                if (found != null)
                {
                    break;
                }
            }
            lock (s_Cache)
            {
                s_Cache[key] = found;
            }
            return found;
        }

        /// <summary>Calls a parameterless message; false when the target has no such method. Exceptions are
        /// logged and recorded, as Unity logs them.</summary>
        internal static bool Call(object target, string name)
        {
            MethodInfo m = Find(target.GetType(), name, 0);
            if (m == null)
            {
                return false;
            }
            Invoke(target, m, null);
            return true;
        }

        /// <summary>SendMessage: prefers a one-parameter method when a value is given, else a parameterless one.</summary>
        internal static bool SendWithArgument(object target, string name, object value)
        {
            Type type = target.GetType();
            MethodInfo m;
            if (value != null)
            {
                m = Find(type, name, 1);
                if (m != null && m.GetParameters()[0].ParameterType.IsInstanceOfType(value))
                {
                    Invoke(target, m, new object[] { value });
                    return true;
                }
            }
            m = Find(type, name, 0);
            if (m != null)
            {
                Invoke(target, m, null);
                return true;
            }
            m = Find(type, name, 1);
            if (m != null)
            {
                Type p = m.GetParameters()[0].ParameterType;
                object arg = value;
                if (arg == null || !p.IsInstanceOfType(arg))
                {
                    if (arg != null)
                    {
                        try
                        {
                            arg = Convert.ChangeType(arg, p);
                        }
                        catch (Exception)
                        {
                            Debug.LogError("SendMessage " + name + ": the argument does not fit " + p.Name);
                            return true;
                        }
                    }
                    else if (p.IsValueType)
                    {
                        arg = Activator.CreateInstance(p);
                    }
                }
                Invoke(target, m, new object[] { arg });
                return true;
            }
            return false;
        }

        private static void Invoke(object target, MethodInfo m, object[] args)
        {
            object result;
            try
            {
                result = m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Host.ReportException(e.InnerException ?? e);
                return;
            }
            catch (Exception e)
            {
                Host.ReportException(e);
                return;
            }
            // A message written as an IEnumerator (e.g. IEnumerator Start) runs as a coroutine, as in Unity.
            if (result is IEnumerator routine && target is MonoBehaviour mb && !mb.IsDestroyed)
            {
                // Any message found here, Awake and Update included, is started as a coroutine
                // when it returns an IEnumerator; Unity instead reports a script error for
                // messages that can not be coroutines, such as Awake and Update.
                mb.StartCoroutine(routine);
            }
        }
    }
}
