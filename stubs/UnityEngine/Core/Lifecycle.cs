// Stand-in for the Unity engine (UnityEngine): component creation, activation (Awake/OnEnable/OnDisable) and destruction (OnDestroy).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Lifecycle
    {
        // ---- creation ----------------------------------------------------------------------------------

        internal static Component AddComponent(GameObject go, Type type, bool runMessages)
        {
            if (go == null || go.IsDestroyed)
            {
                return null;
            }
            if (type == null || type.IsAbstract || type.IsInterface || !typeof(Component).IsAssignableFrom(type))
            {
                Debug.LogError("AddComponent: '" + (type != null ? type.Name : "null") + "' is not a component type that can be added.");
                return null;
            }
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (go.m_Transform != null && type.IsInstanceOfType(go.m_Transform))
                {
                    return go.m_Transform;
                }
                return ReplaceTransform(go, type);
            }
            foreach (Type required in RequiredComponents(type))
            {
                if (go.GetComponent(required) == null && !required.IsAbstract && typeof(Component).IsAssignableFrom(required))
                {
                    AddComponent(go, required, runMessages);
                }
            }
            Component c = Create(type);
            if (c == null)
            {
                return null;
            }
            Attach(go, c);
            Serialization.CreateEmptyFields(c);
            if (runMessages)
            {
                Born(c);
            }
            return c;
        }

        internal static Component Create(Type type)
        {
            try
            {
                return (Component)Activator.CreateInstance(type, true);
            }
            catch (TargetInvocationException e)
            {
                Host.ReportException(e.InnerException ?? e);
            }
            catch (Exception e)
            {
                Host.ReportException(e);
            }
            return null;
        }

        internal static void Attach(GameObject go, Component c)
        {
            c.m_GameObject = go;
            go.m_Components.Add(c);
            if (c is MonoBehaviour mb)
            {
                Host.s_Behaviours.Add(mb);
            }
        }

        /// <summary>EngineAwake, then Awake/OnEnable if the GameObject is active.</summary>
        internal static void Born(Component c)
        {
            try
            {
                c.EngineAwake();
            }
            catch (Exception e)
            {
                Host.ReportException(e);
            }
            if (!c.IsDestroyed && c.m_GameObject.activeInHierarchy)
            {
                ActivateComponent(c);
            }
        }

        private static IEnumerable<Type> RequiredComponents(Type type)
        {
            List<Type> result = new List<Type>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (CustomAttributeData a in t.GetCustomAttributesData())
                {
                    if (a.AttributeType.Name != "RequireComponent" && a.AttributeType.Name != "RequireComponentAttribute")
                    {
                        continue;
                    }
                    foreach (CustomAttributeTypedArgument arg in a.ConstructorArguments)
                    {
                        if (arg.Value is Type required && !result.Contains(required))
                        {
                            result.Add(required);
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>Swaps the plain Transform for a subclass (RectTransform), keeping place, parent and children.</summary>
        private static Transform ReplaceTransform(GameObject go, Type type)
        {
            Transform old = go.m_Transform;
            Transform t = (Transform)Create(type);
            if (t == null)
            {
                return old;
            }
            t.m_GameObject = go;
            if (old != null)
            {
                t.m_LocalPosition = old.m_LocalPosition;
                t.m_LocalRotation = old.m_LocalRotation;
                t.m_LocalScale = old.m_LocalScale;
                t.m_Parent = old.m_Parent;
                if (old.m_Parent != null)
                {
                    int index = old.m_Parent.m_Children.IndexOf(old);
                    old.m_Parent.m_Children[index] = t;
                }
                foreach (Transform child in old.m_Children)
                {
                    child.m_Parent = t;
                    t.m_Children.Add(child);
                }
                old.m_Children.Clear();
                int at = go.m_Components.IndexOf(old);
                go.m_Components[at] = t;
                old.IsDestroyed = true;
            }
            else
            {
                go.m_Components.Insert(0, t);
            }
            go.m_Transform = t;
            Serialization.CreateEmptyFields(t);
            try
            {
                t.EngineAwake();
            }
            catch (Exception e)
            {
                Host.ReportException(e);
            }
            return t;
        }

        // ---- activation --------------------------------------------------------------------------------

        internal static void ActivateComponent(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null)
            {
                return;
            }
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                Messages.Call(mb, "Awake");
            }
            if (mb.IsDestroyed || !mb.m_GameObject.activeInHierarchy)
            {
                return;
            }
            if (mb.m_Enabled && !mb.m_OnEnableCalled)
            {
                mb.m_OnEnableCalled = true;
                Messages.Call(mb, "OnEnable");
            }
        }

        /// <summary>The GameObject has just become active in the hierarchy: Awake/OnEnable down the tree.</summary>
        internal static void Activate(GameObject go)
        {
            if (go.IsDestroyed || !go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c.IsDestroyed || !go.activeInHierarchy)
                {
                    continue;
                }
                ActivateComponent(c);
            }
            if (go.m_Transform == null)
            {
                return;
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
            {
                if (child.m_GameObject.m_ActiveSelf)
                {
                    Activate(child.m_GameObject);
                }
            }
        }

        /// <summary>The GameObject has just become inactive in the hierarchy: OnDisable down the tree, coroutines stop.</summary>
        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.IsDestroyed)
                {
                    if (mb.m_OnEnableCalled)
                    {
                        mb.m_OnEnableCalled = false;
                        Messages.Call(mb, "OnDisable");
                    }
                    CoroutineRunner.StopAll(mb);
                }
            }
            if (go.m_Transform == null)
            {
                return;
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
            {
                if (child.m_GameObject.m_ActiveSelf)
                {
                    Deactivate(child.m_GameObject);
                }
            }
        }

        internal static void EnableBehaviour(MonoBehaviour mb)
        {
            ActivateComponent(mb);
        }

        /// <summary>enabled = false: OnDisable. Coroutines go on, as in Unity (only deactivation or destruction stops them).</summary>
        internal static void DisableBehaviour(MonoBehaviour mb)
        {
            if (mb.m_OnEnableCalled)
            {
                mb.m_OnEnableCalled = false;
                Messages.Call(mb, "OnDisable");
            }
        }

        // ---- destruction -------------------------------------------------------------------------------

        internal static void DestroyNow(Object obj, bool messages)
        {
            if (obj == null)
            {
                return;
            }
            if (obj is GameObject go)
            {
                DestroyGameObject(go, messages);
            }
            else if (obj is Component c)
            {
                DestroyComponent(c, messages);
            }
            else if (obj is ScriptableObject so)
            {
                if (messages)
                {
                    if (so.m_OnEnableCalled)
                    {
                        so.m_OnEnableCalled = false;
                        Messages.Call(so, "OnDisable");
                    }
                    Messages.Call(so, "OnDestroy");
                }
                so.IsDestroyed = true;
                Host.s_ScriptableObjects.Remove(so);
            }
            else
            {
                obj.IsDestroyed = true;
            }
        }

        private static void DestroyGameObject(GameObject go, bool messages)
        {
            if (go.IsDestroyed)
            {
                return;
            }
            if (messages && go.activeInHierarchy)
            {
                Deactivate(go);
            }
            List<GameObject> all = new List<GameObject>();
            CollectTree(go, all);
            if (messages)
            {
                foreach (GameObject g in all)
                {
                    foreach (Component c in g.m_Components.ToArray())
                    {
                        if (c is MonoBehaviour mb && mb.m_Awoken && !mb.IsDestroyed)
                        {
                            mb.m_Awoken = false;
                            Messages.Call(mb, "OnDestroy");
                        }
                    }
                }
            }
            foreach (GameObject g in all)
            {
                foreach (Component c in g.m_Components)
                {
                    MarkComponentDestroyed(c);
                }
                g.IsDestroyed = true;
                Host.s_Objects.Remove(g);
            }
            Transform t = go.m_Transform;
            if (t != null && t.m_Parent != null)
            {
                t.m_Parent.m_Children.Remove(t);
                t.m_Parent = null;
            }
        }

        private static void CollectTree(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            if (go.m_Transform != null)
            {
                foreach (Transform child in go.m_Transform.m_Children)
                {
                    CollectTree(child.m_GameObject, all);
                }
            }
        }

        private static void MarkComponentDestroyed(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                CoroutineRunner.StopAll(mb);
                mb.CancelInvoke();
                Host.s_Behaviours.Remove(mb);
            }
            c.IsDestroyed = true;
        }

        private static void DestroyComponent(Component c, bool messages)
        {
            if (c.IsDestroyed)
            {
                return;
            }
            if (c is Transform)
            {
                Debug.LogError("Destroying the Transform component is not allowed; destroy the GameObject instead.");
                return;
            }
            if (messages && c is MonoBehaviour mb)
            {
                if (mb.m_OnEnableCalled)
                {
                    mb.m_OnEnableCalled = false;
                    Messages.Call(mb, "OnDisable");
                }
                if (mb.m_Awoken)
                {
                    mb.m_Awoken = false;
                    Messages.Call(mb, "OnDestroy");
                }
            }
            MarkComponentDestroyed(c);
            if (c.m_GameObject != null)
            {
                c.m_GameObject.m_Components.Remove(c);
            }
        }
    }
}
