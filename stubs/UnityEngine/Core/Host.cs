// Stand-in for the Unity engine (UnityEngine): the host's side — the frame loop, reset, scenes and input for tests and the start.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Drives the stand-in engine. One frame (Step): Start for behaviours not started yet, FixedUpdate steps
    /// (fixedDeltaTime 0.02 of scaled time; WaitForFixedUpdate resumes after each), Update, due Invokes, coroutines
    /// (yield null / WaitForSeconds / custom / nested), the Tick event (tweens), EngineTick of components, LateUpdate, OnGUI,
    /// WaitForEndOfFrame coroutines, scene loads, then the frame's destroys.
    /// Exceptions thrown by game code in messages and coroutines are printed with Debug.LogException and recorded in
    /// <see cref="Exceptions"/>; the loop goes on.
    /// </summary>
    public static class Host
    {
        private sealed class PendingDestroy
        {
            public Object Target;
            public double Due;
        }

        internal static readonly List<GameObject> s_Objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        internal static readonly List<ScriptableObject> s_ScriptableObjects = new List<ScriptableObject>();
        private static readonly List<PendingDestroy> s_PendingDestroys = new List<PendingDestroy>();
        private static double s_FixedAccumulator;

        /// <summary>Exceptions game code threw inside messages, coroutines, Invoke, Tick handlers or scene builders.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        /// <summary>Set by Application.Quit; Run stops when it is set.</summary>
        public static bool QuitRequested { get; set; }

        /// <summary>Raised at the end of Reset, so package stand-ins clear their static state. Survives Reset.</summary>
        public static event Action Resetting;

        /// <summary>Raised once a frame after coroutines (scaled dt, unscaled dt). Survives Reset.</summary>
        public static event Action<float, float> Tick;

        /// <summary>True while Step runs.</summary>
        internal static bool InFrame { get; private set; }

        // ---- the frame ---------------------------------------------------------------------------------

        public static void Step(float deltaTime = 1f / 30f)
        {
            if (InFrame)
            {
                throw new InvalidOperationException("Host.Step was called from inside a frame.");
            }
            InFrame = true;
            try
            {
                Time.BeginFrame(deltaTime);
                Input.BeginFrame();
                RunStarts();
                RunFixedSteps();
                RunStarts();
                ForEachBehaviour("Update", true);
                foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                {
                    if (!mb.IsDestroyed)
                    {
                        mb.RunInvokes();
                    }
                }
                CoroutineRunner.RunPass();
                RaiseTick();
                RunEngineTicks();
                ForEachBehaviour("LateUpdate", true);
                ForEachBehaviour("OnGUI", true);
                GUILayout.EndPass();
                CoroutineRunner.RunKind(CoroutineRunner.WaitKind.EndOfFrame);
                SceneManagement.SceneManager.EndOfFrame();
                RunDestroys();
            }
            finally
            {
                InFrame = false;
            }
        }

        /// <summary>Runs up to <paramref name="frames"/> frames; stops early once Application.Quit was called.</summary>
        public static void Run(int frames, float deltaTime = 1f / 30f)
        {
            for (int i = 0; i < frames && !QuitRequested; i++)
            {
                Step(deltaTime);
            }
        }

        private static void RunStarts()
        {
            for (int pass = 0; pass < 100; pass++)
            {
                bool any = false;
                foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                {
                    if (mb.IsDestroyed || mb.m_Started || !mb.m_Awoken || !mb.m_Enabled || !mb.m_GameObject.activeInHierarchy)
                    {
                        continue;
                    }
                    mb.m_Started = true;
                    any = true;
                    Messages.Call(mb, "Start");
                }
                if (!any)
                {
                    return;
                }
            }
        }

        private static void RunFixedSteps()
        {
            s_FixedAccumulator += Time.s_DeltaTime;
            double max = Math.Max(Time.maximumDeltaTime, Time.s_FixedDeltaTime);
            if (s_FixedAccumulator > max)
            {
                s_FixedAccumulator = max;
            }
            while (s_FixedAccumulator + 1e-6 >= Time.s_FixedDeltaTime)
            {
                s_FixedAccumulator -= Time.s_FixedDeltaTime;
                Time.s_FixedTime += Time.s_FixedDeltaTime;
                Time.s_InFixedStep = true;
                try
                {
                    ForEachBehaviour("FixedUpdate", true);
                    CoroutineRunner.RunKind(CoroutineRunner.WaitKind.FixedUpdate);
                }
                finally
                {
                    Time.s_InFixedStep = false;
                }
            }
        }

        private static void ForEachBehaviour(string message, bool startedOnly)
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (mb.IsDestroyed || !mb.m_Enabled || (startedOnly && !mb.m_Started) || !mb.m_GameObject.activeInHierarchy)
                {
                    continue;
                }
                Messages.Call(mb, message);
            }
        }

        private static void RaiseTick()
        {
            Action<float, float> tick = Tick;
            if (tick == null)
            {
                return;
            }
            foreach (Delegate d in tick.GetInvocationList())
            {
                try
                {
                    ((Action<float, float>)d)(Time.s_DeltaTime, Time.s_UnscaledDeltaTime);
                }
                catch (Exception e)
                {
                    ReportException(e);
                }
            }
        }

        private static void RunEngineTicks()
        {
            foreach (GameObject go in s_Objects.ToArray())
            {
                if (go.IsDestroyed || !go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in go.m_Components.ToArray())
                {
                    if (c.IsDestroyed || (c is Behaviour b && !b.m_Enabled))
                    {
                        continue;
                    }
                    try
                    {
                        c.EngineTick(Time.s_DeltaTime, Time.s_UnscaledDeltaTime);
                    }
                    catch (Exception e)
                    {
                        ReportException(e);
                    }
                }
            }
        }

        // ---- destruction -------------------------------------------------------------------------------

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            s_PendingDestroys.Add(new PendingDestroy { Target = obj, Due = delay > 0f ? Time.s_Time + delay : double.MinValue });
        }

        private static void RunDestroys()
        {
            for (int round = 0; round < 10 && s_PendingDestroys.Count > 0; round++)
            {
                List<PendingDestroy> due = new List<PendingDestroy>();
                foreach (PendingDestroy p in s_PendingDestroys)
                {
                    if (p.Due <= Time.s_Time + 1e-5)
                    {
                        due.Add(p);
                    }
                }
                if (due.Count == 0)
                {
                    return;
                }
                foreach (PendingDestroy p in due)
                {
                    s_PendingDestroys.Remove(p);
                }
                foreach (PendingDestroy p in due)
                {
                    if (!p.Target.IsDestroyed)
                    {
                        Lifecycle.DestroyNow(p.Target, true);
                    }
                }
            }
        }

        internal static void ReportException(Exception e)
        {
            Exceptions.Add(e);
            Debug.LogException(e);
        }

        // ---- reset -------------------------------------------------------------------------------------

        /// <summary>
        /// Destroys every object without sending messages, and resets time, input, screen, language, the quit flag,
        /// Exceptions, the Resources cache and the scenes — registered scene builders included (register them
        /// again after a Reset). PersistentDataPath is kept. Raises Resetting at the end.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in s_Objects)
            {
                foreach (Component c in go.m_Components)
                {
                    c.IsDestroyed = true;
                }
                go.IsDestroyed = true;
            }
            foreach (MonoBehaviour mb in s_Behaviours)
            {
                mb.m_Coroutines.Clear();
                mb.m_Invokes.Clear();
            }
            foreach (ScriptableObject so in s_ScriptableObjects)
            {
                so.IsDestroyed = true;
            }
            s_Objects.Clear();
            s_Behaviours.Clear();
            s_ScriptableObjects.Clear();
            s_PendingDestroys.Clear();
            s_FixedAccumulator = 0;
            CoroutineRunner.Clear();
            Time.Reset();
            Input.Reset();
            Screen.Reset();
            SceneManagement.SceneManager.Reset();
            Resources.ClearCache();
            Application.s_SystemLanguage = SystemLanguage.English;
            Application.targetFrameRate = -1;
            Application.backgroundLoadingPriority = ThreadPriority.BelowNormal;
            QuitRequested = false;
            Exceptions.Clear();
            InFrame = false;
            Action handler = Resetting;
            if (handler != null)
            {
                foreach (Delegate d in handler.GetInvocationList())
                {
                    try
                    {
                        ((Action)d)();
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
            }
        }

        // ---- scenes ------------------------------------------------------------------------------------

        /// <summary>What SceneManager.LoadScene(name or buildIndex) builds: <paramref name="build"/> runs after the
        /// old scene's objects are gone; the GameObjects it creates belong to the new scene.</summary>
        public static void RegisterScene(string name, int buildIndex, Action build)
        {
            SceneManagement.SceneManager.Register(name, buildIndex, build);
        }

        // ---- settings ----------------------------------------------------------------------------------

        public static string PersistentDataPath
        {
            get { return Application.persistentDataPath; }
            set { Application.s_PersistentDataPath = value; }
        }

        public static SystemLanguage SystemLanguage
        {
            get { return Application.s_SystemLanguage; }
            set { Application.s_SystemLanguage = value; }
        }

        public static void SetScreenSize(int width, int height)
        {
            Screen.s_Width = width;
            Screen.s_Height = height;
        }

        // ---- input (seen from the next Step on) --------------------------------------------------------

        public static void SetKey(KeyCode key, bool held)
        {
            if (held)
            {
                Input.s_HostHeld.Add(key);
            }
            else
            {
                Input.s_HostHeld.Remove(key);
            }
        }

        /// <summary>Down (and held) in the next frame, up in the frame after.</summary>
        public static void PressKey(KeyCode key)
        {
            Input.s_HostPressOnce.Add(key);
        }

        public static void SetMouseButton(int button, bool held)
        {
            SetKey(Input.MouseKey(button), held);
        }

        /// <summary>A click: down in the next frame, up in the frame after.</summary>
        public static void PressMouseButton(int button)
        {
            PressKey(Input.MouseKey(button));
        }

        public static Vector3 MousePosition
        {
            get { return Input.s_MousePosition; }
            set { Input.s_MousePosition = value; }
        }

        /// <summary>The touches Input reports until set again (none by default).</summary>
        public static void SetTouches(params Touch[] touches)
        {
            Input.s_Touches = touches != null ? (Touch[])touches.Clone() : new Touch[0];
        }
    }
}
