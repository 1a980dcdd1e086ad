// Stand-in for the Unity engine (UnityEngine): MonoBehaviour (coroutines, Invoke by name, print).
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken;
        internal bool m_Started;
        internal bool m_OnEnableCalled;
        internal readonly List<Coroutine> m_Coroutines = new List<Coroutine>();
        internal readonly List<InvokeEntry> m_Invokes = new List<InvokeEntry>();

        public static void print(object message)
        {
            Debug.Log(message);
        }

        // ---- coroutines --------------------------------------------------------------------------------

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
            {
                Debug.LogError("StartCoroutine: routine is null");
                return null;
            }
            return CoroutineRunner.Start(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        /// <summary>Starts the IEnumerator method of that name (any access level, 0 or 1 parameter).</summary>
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo method = null;
            object[] args = null;
            if (value != null)
            {
                method = Messages.Find(GetType(), methodName, 1);
                if (method != null)
                {
                    args = new object[] { value };
                }
            }
            if (method == null)
            {
                method = Messages.Find(GetType(), methodName, 0);
            }
            if (method == null && value == null)
            {
                method = Messages.Find(GetType(), methodName, 1);
                if (method != null)
                {
                    args = new object[] { null };
                }
            }
            if (method == null || !typeof(IEnumerator).IsAssignableFrom(method.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            IEnumerator routine;
            try
            {
                routine = (IEnumerator)method.Invoke(this, args);
            }
            catch (TargetInvocationException e)
            {
                Host.ReportException(e.InnerException ?? e);
                return null;
            }
            if (routine == null)
            {
                return null;
            }
            return CoroutineRunner.Start(this, routine, methodName);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            if (routine == null)
            {
                return;
            }
            foreach (Coroutine c in m_Coroutines.ToArray())
            {
                if (ReferenceEquals(c.m_Routine, routine))
                {
                    CoroutineRunner.Stop(c);
                }
            }
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine == null)
            {
                return;
            }
            CoroutineRunner.Stop(routine);
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in m_Coroutines.ToArray())
            {
                if (c.m_MethodName == methodName)
                {
                    CoroutineRunner.Stop(c);
                }
            }
        }

        // ---- Invoke ------------------------------------------------------------------------------------

        /// <summary>Calls the named method (any access level, no parameters) after time seconds of scaled time.</summary>
        public void Invoke(string methodName, float time)
        {
            // Each entry is given a repeat rate of -1, so it runs once. This stub has no
            // InvokeRepeating, which Unity provides for repeated calls.
            m_Invokes.Add(new InvokeEntry(methodName, Time.s_Time + time, -1f));
        }

        public void CancelInvoke()
        {
            foreach (InvokeEntry e in m_Invokes)
            {
                e.Cancelled = true;
            }
            m_Invokes.Clear();
        }

        public void CancelInvoke(string methodName)
        {
            foreach (InvokeEntry e in m_Invokes)
            {
                if (e.MethodName == methodName)
                {
                    e.Cancelled = true;
                }
            }
            m_Invokes.RemoveAll(e => e.MethodName == methodName);
        }

        public bool IsInvoking()
        {
            return m_Invokes.Count > 0;
        }

        public bool IsInvoking(string methodName)
        {
            foreach (InvokeEntry e in m_Invokes)
            {
                if (e.MethodName == methodName)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>Runs the due Invoke calls; the host calls it once per frame after Update.</summary>
        internal void RunInvokes()
        {
            if (m_Invokes.Count == 0)
            {
                return;
            }
            foreach (InvokeEntry e in m_Invokes.ToArray())
            {
                if (e.Cancelled || IsDestroyed || Time.frameCount <= e.Frame || Time.s_Time + 1e-5 < e.Due)
                {
                    continue;
                }
                if (e.RepeatRate < 0f)
                {
                    e.Cancelled = true;
                    m_Invokes.Remove(e);
                }
                else
                {
                    e.Due += e.RepeatRate;
                    e.Frame = Time.frameCount;
                }
                if (!Messages.Call(this, e.MethodName))
                {
                    Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + e.MethodName + " couldn't be called.");
                }
            }
        }
    }

    internal sealed class InvokeEntry
    {
        public readonly string MethodName;
        public double Due;
        public readonly float RepeatRate;
        public int Frame;
        public bool Cancelled;

        public InvokeEntry(string methodName, double due, float repeatRate)
        {
            MethodName = methodName;
            Due = due;
            RepeatRate = repeatRate;
            Frame = Time.frameCount;
        }
    }
}
