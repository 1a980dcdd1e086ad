// Stand-in for the Unity engine (UnityEngine): Instantiate — copying a GameObject tree, a component or an asset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Copies like Unity's Instantiate: the game's scripts get their serialized fields copied (Unity's rule), the
    /// engine's own stand-in types (everything declared in this assembly) get all their fields copied; references to
    /// objects inside the copied hierarchy point at the copies, references outside stay as they are.
    /// </summary>
    internal static class Cloner
    {
        private sealed class RefComparer : IEqualityComparer<object>
        {
            public static readonly RefComparer Instance = new RefComparer();

            public new bool Equals(object x, object y)
            {
                return ReferenceEquals(x, y);
            }

            public int GetHashCode(object obj)
            {
                return RuntimeHelpers.GetHashCode(obj);
            }
        }

        private sealed class Context
        {
            /// <summary>Originals inside the copied hierarchy → their copies.</summary>
            public readonly Dictionary<object, object> Remap = new Dictionary<object, object>(RefComparer.Instance);

            /// <summary>Plain objects already deep-copied (for the engine types' state).</summary>
            public readonly Dictionary<object, object> Copied = new Dictionary<object, object>(RefComparer.Instance);
        }

        internal static Object Instantiate(Object original, Transform parent, bool worldSpace, bool hasPose, Vector3 position, Quaternion rotation)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            if (original is GameObject go)
            {
                return CloneTree(go, parent, worldSpace, hasPose, position, rotation, new Context());
            }
            if (original is Component c)
            {
                Context ctx = new Context();
                CloneTree(c.m_GameObject, parent, worldSpace, hasPose, position, rotation, ctx);
                return (Object)ctx.Remap[c];
            }
            return CloneAsset(original);
        }

        private static GameObject CloneTree(GameObject original, Transform parent, bool worldSpace, bool hasPose,
            Vector3 position, Quaternion rotation, Context ctx)
        {
            GameObject copy = CreateShell(original, ctx);
            copy.name = original.name + "(Clone)";
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            foreach (KeyValuePair<object, object> kv in ctx.Remap)
            {
                if (kv.Key is Component src)
                {
                    pairs.Add(new KeyValuePair<Component, Component>(src, (Component)kv.Value));
                }
            }
            foreach (KeyValuePair<Component, Component> pair in pairs)
            {
                CopyComponent(pair.Key, pair.Value, ctx);
            }

            // Placement of the root.
            Transform t = copy.m_Transform;
            Transform ot = original.m_Transform;
            Vector3 worldPos = ot.position;
            Quaternion worldRot = ot.rotation;
            if (parent != null && !parent.IsDestroyed)
            {
                t.m_Parent = parent;
                parent.m_Children.Add(t);
                if (hasPose)
                {
                    t.position = position;
                    t.rotation = rotation;
                }
                else if (worldSpace)
                {
                    t.position = worldPos;
                    t.rotation = worldRot;
                }
            }
            else
            {
                copy.m_SceneHandle = SceneManagement.SceneManager.HandleForNewObjects;
                t.m_LocalPosition = hasPose ? position : worldPos;
                t.m_LocalRotation = hasPose ? rotation : worldRot;
                t.m_LocalScale = ot.lossyScale;
            }

            // EngineAwake for every new component, then Awake/OnEnable down the (active) tree.
            foreach (KeyValuePair<Component, Component> pair in pairs)
            {
                try
                {
                    pair.Value.EngineAwake();
                }
                catch (Exception e)
                {
                    Host.ReportException(e);
                }
            }
            if (copy.activeInHierarchy)
            {
                Lifecycle.Activate(copy);
            }
            return copy;
        }

        /// <summary>The GameObjects and (not yet filled) components of the copy, children in order.</summary>
        private static GameObject CreateShell(GameObject original, Context ctx)
        {
            GameObject copy = new GameObject(original.name, false);
            copy.m_ActiveSelf = original.m_ActiveSelf;
            copy.tag = original.tag;
            copy.layer = original.layer;
            copy.isStatic = original.isStatic;
            ctx.Remap[original] = copy;
            foreach (Component c in original.m_Components)
            {
                if (c.IsDestroyed)
                {
                    continue;
                }
                Component cc = Lifecycle.Create(c.GetType());
                if (cc == null)
                {
                    continue;
                }
                Lifecycle.Attach(copy, cc);
                if (cc is Transform tt)
                {
                    copy.m_Transform = tt;
                }
                ctx.Remap[c] = cc;
            }
            if (copy.m_Transform == null)
            {
                Transform tt = new Transform();
                Lifecycle.Attach(copy, tt);
                copy.m_Transform = tt;
            }
            foreach (Transform child in original.m_Transform.m_Children)
            {
                if (child.IsDestroyed || child.m_GameObject.IsDestroyed)
                {
                    continue;
                }
                GameObject childCopy = CreateShell(child.m_GameObject, ctx);
                childCopy.m_Transform.m_Parent = copy.m_Transform;
                copy.m_Transform.m_Children.Add(childCopy.m_Transform);
            }
            return copy;
        }

        private static void CopyComponent(Component src, Component dst, Context ctx)
        {
            if (src is Transform st && dst is Transform dt)
            {
                dt.m_LocalPosition = st.m_LocalPosition;
                dt.m_LocalRotation = st.m_LocalRotation;
                dt.m_LocalScale = st.m_LocalScale;
            }
            if (src is Behaviour sb && dst is Behaviour db)
            {
                db.m_Enabled = sb.m_Enabled;
            }
            CopyFields(src, dst, ctx);
        }

        private static Object CloneAsset(Object original)
        {
            Type type = original.GetType();
            Object copy;
            if (original is ScriptableObject)
            {
                copy = ScriptableObject.CreateRaw(type);
            }
            else
            {
                copy = CreateObject(type);
            }
            if (copy == null)
            {
                return null;
            }
            Context ctx = new Context();
            ctx.Remap[original] = copy;
            CopyFields(original, copy, ctx);
            copy.name = original.name + "(Clone)";
            if (copy is ScriptableObject so)
            {
                ScriptableObject.Activate(so);
            }
            return copy;
        }

        private static Object CreateObject(Type type)
        {
            try
            {
                return (Object)Activator.CreateInstance(type, true);
            }
            catch (MissingMethodException)
            {
                Object o = (Object)RuntimeHelpers.GetUninitializedObject(type);
                o.AssignInstanceID();
                return o;
            }
            catch (TargetInvocationException)
            {
                Object o = (Object)RuntimeHelpers.GetUninitializedObject(type);
                o.AssignInstanceID();
                return o;
            }
        }

        private static void CopyFields(object src, object dst, Context ctx)
        {
            foreach (FieldInfo f in Serialization.AllFields(src.GetType()))
            {
                if (f.IsStatic || f.IsLiteral)
                {
                    continue;
                }
                bool engine = f.DeclaringType.Assembly == Serialization.EngineAssembly;
                if (engine)
                {
                    f.SetValue(dst, CopyAll(f.GetValue(src), ctx));
                }
                else if (Serialization.IsSerializedField(f))
                {
                    if (TryCopySerialized(f.GetValue(src), f.FieldType, ctx, 0, out object value))
                    {
                        f.SetValue(dst, value);
                    }
                }
            }
        }

        private static object Remap(Object o, Context ctx)
        {
            return ctx.Remap.TryGetValue(o, out object copy) ? copy : o;
        }

        private static bool IsShared(Type t)
        {
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal) || typeof(Delegate).IsAssignableFrom(t)
                || typeof(MemberInfo).IsAssignableFrom(t) || typeof(Type).IsAssignableFrom(t) || t.IsPointer
                || (Serialization.IsSystemType(t) && (IsComparer(t)));
        }

        private static bool IsComparer(Type t)
        {
            return typeof(IEqualityComparer).IsAssignableFrom(t) || typeof(IComparer).IsAssignableFrom(t)
                || ImplementsGeneric(t, typeof(IEqualityComparer<>)) || ImplementsGeneric(t, typeof(IComparer<>));
        }

        private static bool ImplementsGeneric(Type t, Type generic)
        {
            foreach (Type i in t.GetInterfaces())
            {
                if (i.IsGenericType && i.GetGenericTypeDefinition() == generic)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>Unity's by-value copy of a serialized field; false when Unity would not serialize the value
        /// (the copy then keeps what its constructor gave it).</summary>
        private static bool TryCopySerialized(object value, Type declared, Context ctx, int depth, out object result)
        {
            result = null;
            // A null value is copied as null into any reference-type field, including strings and
            // plain serializable classes, whereas Unity's serializer turns a null string into an
            // empty one and a null plain serializable class object into a new instance, so the
            // copy can differ from Unity's there.
            if (value == null)
            {
                return !declared.IsValueType;
            }
            Type t = value.GetType();
            if (value is Object o)
            {
                result = Remap(o, ctx);
                return true;
            }
            if (IsShared(t) || t.IsValueType)
            {
                result = value;
                return true;
            }
            if (depth > 10)
            {
                return false;
            }
            if (t.IsArray && t.GetArrayRank() == 1)
            {
                Array a = (Array)value;
                Type et = t.GetElementType();
                Array copy = Array.CreateInstance(et, a.Length);
                for (int i = 0; i < a.Length; i++)
                {
                    if (TryCopySerialized(a.GetValue(i), et, ctx, depth + 1, out object e))
                    {
                        copy.SetValue(e, i);
                    }
                }
                result = copy;
                return true;
            }
            if (Serialization.IsList(t))
            {
                Type et = t.GetGenericArguments()[0];
                IList list = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)value)
                {
                    TryCopySerialized(item, et, ctx, depth + 1, out object e);
                    list.Add(e);
                }
                result = list;
                return true;
            }
            if (Serialization.IsSerializableClass(t))
            {
                ISerializationCallbackReceiver receiver = value as ISerializationCallbackReceiver;
                if (receiver != null)
                {
                    try
                    {
                        receiver.OnBeforeSerialize();
                    }
                    catch (Exception e)
                    {
                        Host.ReportException(e);
                    }
                }
                object copy = Serialization.CreateInstance(t);
                if (copy == null)
                {
                    return false;
                }
                foreach (FieldInfo f in Serialization.SerializedFields(t))
                {
                    if (TryCopySerialized(f.GetValue(value), f.FieldType, ctx, depth + 1, out object fv))
                    {
                        f.SetValue(copy, fv);
                    }
                }
                if (copy is ISerializationCallbackReceiver copyReceiver)
                {
                    try
                    {
                        copyReceiver.OnAfterDeserialize();
                    }
                    catch (Exception e)
                    {
                        Host.ReportException(e);
                    }
                }
                result = copy;
                return true;
            }
            return false;
        }

        /// <summary>Deep copy of an engine stand-in's state: Objects re-pointed, plain objects copied field by field.</summary>
        private static object CopyAll(object value, Context ctx)
        {
            if (value == null)
            {
                return null;
            }
            if (value is Object o)
            {
                return Remap(o, ctx);
            }
            Type t = value.GetType();
            if (IsShared(t) || t.IsValueType)
            {
                return value;
            }
            if (ctx.Copied.TryGetValue(value, out object done))
            {
                return done;
            }
            if (t.IsArray)
            {
                Array a = (Array)value;
                Array copy = (Array)a.Clone();
                ctx.Copied[value] = copy;
                if (t.GetArrayRank() == 1 && !t.GetElementType().IsValueType)
                {
                    for (int i = 0; i < a.Length; i++)
                    {
                        copy.SetValue(CopyAll(a.GetValue(i), ctx), i);
                    }
                }
                return copy;
            }
            object clone;
            try
            {
                clone = RuntimeHelpers.GetUninitializedObject(t);
            }
            catch (Exception)
            {
                return value;
            }
            ctx.Copied[value] = clone;
            for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
            {
                foreach (FieldInfo f in bt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    f.SetValue(clone, CopyAll(f.GetValue(value), ctx));
                }
            }
            return clone;
        }
    }
}
