// Stand-in for the Unity engine (UnityEngine): yield instructions, Coroutine, AsyncOperation and the coroutine scheduler.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    /// <summary>Waits while keepWaiting is true; checked once per frame after Update.</summary>
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public virtual void Reset()
        {
        }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> m_Predicate;

        public WaitUntil(Func<bool> predicate)
        {
            m_Predicate = predicate;
        }

        public override bool keepWaiting
        {
            get { return !m_Predicate(); }
        }
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        private readonly Func<bool> m_Predicate;

        public WaitWhile(Func<bool> predicate)
        {
            m_Predicate = predicate;
        }

        public override bool keepWaiting
        {
            get { return m_Predicate(); }
        }
    }

    /// <summary>Waits in unscaled time; the clock starts when the coroutine yields it.</summary>
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        private double m_WaitUntil = -1;

        public WaitForSecondsRealtime(float time)
        {
            waitTime = time;
        }

        public float waitTime { get; set; }

        internal void Begin()
        {
            // The deadline is read from Time.s_UnscaledTime, whereas Unity's
            // WaitForSecondsRealtime measures it with Time.realtimeSinceStartup.
            m_WaitUntil = Time.s_UnscaledTime + waitTime;
        }

        public override bool keepWaiting
        {
            get
            {
                if (m_WaitUntil < 0)
                {
                    Begin();
                }
                if (Time.s_UnscaledTime + 1e-5 >= m_WaitUntil)
                {
                    m_WaitUntil = -1;
                    return false;
                }
                return true;
            }
        }

        public override void Reset()
        {
            m_WaitUntil = -1;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Routine;
        internal readonly string m_MethodName;
        internal bool m_Done;
        internal CoroutineRunner.WaitKind m_Kind;
        internal int m_WaitFrame;
        internal int m_Steps;
        internal double m_WaitUntil;
        internal object m_WaitObject;
        internal Coroutine m_Child;
        internal Coroutine m_Parent;
        internal readonly List<Coroutine> m_Waiters = new List<Coroutine>();

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            m_Owner = owner;
            m_Routine = routine;
            m_MethodName = methodName;
        }
    }

    /// <summary>A background operation (scene load/unload). Yield it or poll isDone.</summary>
    public class AsyncOperation : YieldInstruction
    {
        private bool m_AllowSceneActivation = true;

        public bool isDone { get; internal set; }

        public float progress { get; internal set; }

        public int priority { get; set; }

        public bool allowSceneActivation
        {
            get { return m_AllowSceneActivation; }
            set { m_AllowSceneActivation = value; }
        }

        /// <summary>
        /// Handlers are stored in a plain event field and run only from Complete, so a handler
        /// added after the operation is done is never called; Unity calls such a handler at once.
        /// </summary>
        public event Action<AsyncOperation> completed;

        internal void Complete()
        {
            progress = 1f;
            isDone = true;
            Action<AsyncOperation> handler = completed;
            if (handler != null)
            {
                try
                {
                    handler(this);
                }
                catch (Exception e)
                {
                    Host.ReportException(e);
                }
            }
        }
    }

    /// <summary>The scheduler behind StartCoroutine: runs the first step at once, then resumes each coroutine
    /// at the point of the frame its yield asks for.</summary>
    internal static class CoroutineRunner
    {
        internal enum WaitKind
        {
            NextFrame,
            Seconds,
            Custom,
            AsyncOperation,
            Coroutine,
            EndOfFrame,
            FixedUpdate
        }

        internal static readonly List<Coroutine> s_Running = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (owner.IsDestroyed || owner.m_GameObject == null || !owner.m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(owner, routine, methodName);
            owner.m_Coroutines.Add(c);
            s_Running.Add(c);
            Resume(c);
            return c;
        }

        internal static void Resume(Coroutine c)
        {
            while (true)
            {
                if (c.m_Done)
                {
                    return;
                }
                if (c.m_Owner.IsDestroyed)
                {
                    Stop(c);
                    return;
                }
                bool moved;
                object current = null;
                c.m_Steps++;
                try
                {
                    moved = c.m_Routine.MoveNext();
                    if (moved)
                    {
                        current = c.m_Routine.Current;
                    }
                }
                catch (Exception e)
                {
                    Host.ReportException(e);
                    Finish(c);
                    return;
                }
                if (c.m_Done)
                {
                    return;
                }
                if (!moved)
                {
                    Finish(c);
                    return;
                }
                if (current is Coroutine co)
                {
                    if (co.m_Done)
                    {
                        continue;
                    }
                    c.m_Kind = WaitKind.Coroutine;
                    c.m_Child = co;
                    co.m_Waiters.Add(c);
                    return;
                }
                if (current is IEnumerator nested && !(current is CustomYieldInstruction))
                {
                    Coroutine child = new Coroutine(c.m_Owner, nested, null);
                    child.m_Parent = c;
                    c.m_Owner.m_Coroutines.Add(child);
                    s_Running.Add(child);
                    c.m_Kind = WaitKind.Coroutine;
                    c.m_Child = child;
                    child.m_Waiters.Add(c);
                    // If the nested routine finishes at once, Finish resumes this one from there.
                    Resume(child);
                    return;
                }
                SetWait(c, current);
                return;
            }
        }

        private static void SetWait(Coroutine c, object current)
        {
            c.m_WaitFrame = Time.frameCount;
            c.m_WaitObject = current;
            if (current == null)
            {
                c.m_Kind = WaitKind.NextFrame;
            }
            else if (current is WaitForSeconds ws)
            {
                c.m_Kind = WaitKind.Seconds;
                c.m_WaitUntil = Time.s_Time + ws.m_Seconds;
            }
            else if (current is WaitForEndOfFrame)
            {
                c.m_Kind = WaitKind.EndOfFrame;
            }
            else if (current is WaitForFixedUpdate)
            {
                c.m_Kind = WaitKind.FixedUpdate;
            }
            else if (current is CustomYieldInstruction custom)
            {
                if (custom is WaitForSecondsRealtime real)
                {
                    real.Begin();
                }
                c.m_Kind = WaitKind.Custom;
            }
            else if (current is AsyncOperation)
            {
                c.m_Kind = WaitKind.AsyncOperation;
            }
            else
            {
                // Anything else (a number, a string...) waits one frame, as in Unity.
                c.m_Kind = WaitKind.NextFrame;
            }
        }

        private static void Finish(Coroutine c)
        {
            c.m_Done = true;
            s_Running.Remove(c);
            c.m_Owner.m_Coroutines.Remove(c);
            if (c.m_Waiters.Count == 0)
            {
                return;
            }
            Coroutine[] waiters = c.m_Waiters.ToArray();
            c.m_Waiters.Clear();
            foreach (Coroutine w in waiters)
            {
                if (!w.m_Done && w.m_Child == c)
                {
                    w.m_Child = null;
                    Resume(w);
                }
            }
        }

        internal static void Stop(Coroutine c)
        {
            if (c.m_Done)
            {
                return;
            }
            c.m_Done = true;
            s_Running.Remove(c);
            c.m_Owner.m_Coroutines.Remove(c);
            if (c.m_Child != null && c.m_Child.m_Parent == c)
            {
                Stop(c.m_Child);
            }
            foreach (Coroutine w in c.m_Waiters)
            {
                if (!w.m_Done && w.m_Child == c)
                {
                    // The waiter goes on in the next frame.
                    w.m_Child = null;
                    w.m_Kind = WaitKind.NextFrame;
                    w.m_WaitFrame = Time.frameCount;
                }
            }
            c.m_Waiters.Clear();
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine c in owner.m_Coroutines.ToArray())
            {
                Stop(c);
            }
        }

        private static bool IsReady(Coroutine c)
        {
            switch (c.m_Kind)
            {
                case WaitKind.NextFrame:
                    return Time.frameCount > c.m_WaitFrame;
                case WaitKind.Seconds:
                    return Time.frameCount > c.m_WaitFrame && Time.s_Time + 1e-5 >= c.m_WaitUntil;
                case WaitKind.Custom:
                    return Time.frameCount > c.m_WaitFrame && !((CustomYieldInstruction)c.m_WaitObject).keepWaiting;
                case WaitKind.AsyncOperation:
                    return Time.frameCount > c.m_WaitFrame && ((AsyncOperation)c.m_WaitObject).isDone;
                case WaitKind.Coroutine:
                    return c.m_Child == null || c.m_Child.m_Done;
                default:
                    return false;
            }
        }

        /// <summary>Resumes every coroutine whose wait is over (after Update).</summary>
        internal static void RunPass()
        {
            Coroutine[] snapshot = s_Running.ToArray();
            int[] steps = new int[snapshot.Length];
            for (int i = 0; i < snapshot.Length; i++)
            {
                steps[i] = snapshot[i].m_Steps;
            }
            for (int i = 0; i < snapshot.Length; i++)
            {
                Coroutine c = snapshot[i];
                if (c.m_Done || c.m_Steps != steps[i])
                {
                    continue;
                }
                bool ready;
                try
                {
                    ready = IsReady(c);
                }
                catch (Exception e)
                {
                    Host.ReportException(e);
                    Finish(c);
                    continue;
                }
                if (ready)
                {
                    c.m_Child = null;
                    Resume(c);
                }
            }
        }

        internal static void RunKind(WaitKind kind)
        {
            List<Coroutine> waiting = new List<Coroutine>();
            List<int> steps = new List<int>();
            foreach (Coroutine c in s_Running)
            {
                if (c.m_Kind == kind)
                {
                    waiting.Add(c);
                    steps.Add(c.m_Steps);
                }
            }
            for (int i = 0; i < waiting.Count; i++)
            {
                Coroutine c = waiting[i];
                if (!c.m_Done && c.m_Kind == kind && c.m_Steps == steps[i])
                {
                    Resume(c);
                }
            }
        }

        internal static void Clear()
        {
            foreach (Coroutine c in s_Running)
            {
                c.m_Done = true;
            }
            s_Running.Clear();
        }
    }
}
