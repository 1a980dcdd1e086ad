// Stand-in for the Unity engine (UnityEngine): which fields Unity serializes, and creating them empty as its serializer does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Serialization
    {
        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private static readonly Dictionary<Type, FieldInfo[]> s_AllFields = new Dictionary<Type, FieldInfo[]>();
        private static readonly Dictionary<Type, FieldInfo[]> s_SerializedFields = new Dictionary<Type, FieldInfo[]>();

        internal static readonly Assembly EngineAssembly = typeof(Object).Assembly;

        /// <summary>Types whose fields are the engine's own bookkeeping (never copied or filled).</summary>
        internal static bool IsCoreType(Type t)
        {
            return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)
                || t == typeof(Transform) || t == typeof(GameObject) || t == typeof(ScriptableObject) || t == typeof(object);
        }

        /// <summary>Every instance field of the type and its bases (private ones of generic bases too), most-derived first,
        /// leaving out the core engine classes' own fields.</summary>
        internal static FieldInfo[] AllFields(Type type)
        {
            lock (s_AllFields)
            {
                if (s_AllFields.TryGetValue(type, out FieldInfo[] cached))
                {
                    return cached;
                }
            }
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && !IsCoreType(t); t = t.BaseType)
            {
                if (t.Assembly == typeof(object).Assembly)
                {
                    // System base classes (Dictionary<,>, List<> ...) keep their own state; not Unity-serialized.
                    break;
                }
                list.AddRange(t.GetFields(Flags));
            }
            FieldInfo[] result = list.ToArray();
            lock (s_AllFields)
            {
                s_AllFields[type] = result;
            }
            return result;
        }

        /// <summary>
        /// Any attribute whose type is named SerializeField or SerializeReference counts, whatever
        /// its namespace. Unity's serializer only recognizes its own attribute types.
        /// </summary>
        internal static bool HasAttribute(MemberInfo m, string name)
        {
            foreach (CustomAttributeData a in m.GetCustomAttributesData())
            {
                string n = a.AttributeType.Name;
                if (n == name || n == name + "Attribute")
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>Unity's rule: public or [SerializeField], not static, const, readonly or [NonSerialized].</summary>
        internal static bool IsSerializedField(FieldInfo f)
        {
            if (f.IsStatic || f.IsLiteral || f.IsInitOnly || f.IsNotSerialized)
            {
                return false;
            }
            // A [SerializeReference] field counts as serialized here. If its type is a
            // [Serializable] class, CreateEmptyFields gives it a new instance, whereas Unity
            // leaves such fields null.
            return f.IsPublic || HasAttribute(f, "SerializeField") || HasAttribute(f, "SerializeReference");
        }

        internal static FieldInfo[] SerializedFields(Type type)
        {
            lock (s_SerializedFields)
            {
                if (s_SerializedFields.TryGetValue(type, out FieldInfo[] cached))
                {
                    return cached;
                }
            }
            List<FieldInfo> list = new List<FieldInfo>();
            foreach (FieldInfo f in AllFields(type))
            {
                if (IsSerializedField(f))
                {
                    list.Add(f);
                }
            }
            FieldInfo[] result = list.ToArray();
            lock (s_SerializedFields)
            {
                s_SerializedFields[type] = result;
            }
            return result;
        }

        internal static bool IsSystemType(Type t)
        {
            string asm = t.Assembly.GetName().Name ?? string.Empty;
            return t.Assembly == typeof(object).Assembly || asm.StartsWith("System", StringComparison.Ordinal)
                || asm == "mscorlib" || asm == "netstandard";
        }

        internal static bool IsList(Type t)
        {
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
        }

        /// <summary>A class Unity serializes by value: marked [Serializable], not an engine Object, not a delegate,
        /// not a System type, creatable.</summary>
        internal static bool IsSerializableClass(Type t)
        {
            if (!t.IsClass || t.IsAbstract || t.IsArray || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
                || typeof(Delegate).IsAssignableFrom(t) || IsSystemType(t) || t.ContainsGenericParameters)
            {
                return false;
            }
            return t.IsDefined(typeof(SerializableAttribute), false);
        }

        internal static object CreateInstance(Type t)
        {
            try
            {
                return Activator.CreateInstance(t, true);
            }
            catch (TargetInvocationException e)
            {
                Host.ReportException(e.InnerException ?? e);
            }
            catch (MissingMethodException)
            {
            }
            return null;
        }

        /// <summary>Fills null serialized fields as Unity's serializer leaves them: arrays empty, lists empty, strings "",
        /// [Serializable] classes new (recursively, cycle-guarded).</summary>
        internal static void CreateEmptyFields(object target)
        {
            CreateEmptyFields(target, new List<Type>());
        }

        private static void CreateEmptyFields(object target, List<Type> stack)
        {
            if (target == null)
            {
                return;
            }
            Type type = target.GetType();
            if (stack.Contains(type) || stack.Count > 10)
            {
                return;
            }
            stack.Add(type);
            foreach (FieldInfo f in SerializedFields(type))
            {
                Type ft = f.FieldType;
                object value;
                try
                {
                    value = f.GetValue(target);
                }
                catch (Exception)
                {
                    continue;
                }
                if (value != null)
                {
                    // Only class values are walked, so strings, arrays and lists inside a
                    // [Serializable] struct stay null here. Unity's serializer would leave them
                    // empty.
                    if (IsSerializableClass(value.GetType()))
                    {
                        CreateEmptyFields(value, stack);
                    }
                    continue;
                }
                object created = null;
                if (ft == typeof(string))
                {
                    created = string.Empty;
                }
                else if (ft.IsArray && ft.GetArrayRank() == 1)
                {
                    created = Array.CreateInstance(ft.GetElementType(), 0);
                }
                else if (IsList(ft))
                {
                    created = Activator.CreateInstance(ft);
                }
                else if (IsSerializableClass(ft) && !stack.Contains(ft))
                {
                    created = CreateInstance(ft);
                    if (created != null)
                    {
                        CreateEmptyFields(created, stack);
                    }
                }
                if (created != null)
                {
                    f.SetValue(target, created);
                }
            }
            stack.RemoveAt(stack.Count - 1);
        }
    }
}
