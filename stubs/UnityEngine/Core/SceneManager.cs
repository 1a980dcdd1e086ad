// Stand-in for the Unity engine (UnityEngine.SceneManagement): scenes, loading (sync/async), the active scene.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    public struct Scene : IEquatable<Scene>
    {
        internal readonly int m_Handle;

        internal Scene(int handle)
        {
            m_Handle = handle;
        }

        private SceneManager.SceneData Data
        {
            get { return SceneManager.GetData(m_Handle); }
        }

        public string name
        {
            get { return Data != null ? Data.Name : null; }
        }

        public string path
        {
            // The path is built from the name under Assets/Scenes/, because scenes in this stub
            // are not files. Unity returns the scene asset's real path, which may be in any
            // folder.
            get { return Data != null ? "Assets/Scenes/" + Data.Name + ".unity" : null; }
        }

        public int buildIndex
        {
            get { return Data != null ? Data.BuildIndex : -1; }
        }

        public bool isLoaded
        {
            get { return Data != null && Data.IsLoaded; }
        }

        public int handle
        {
            get { return m_Handle; }
        }

        public int rootCount
        {
            get { return GetRootGameObjects().Length; }
        }

        public GameObject[] GetRootGameObjects()
        {
            List<GameObject> roots = new List<GameObject>();
            foreach (GameObject go in Host.s_Objects)
            {
                if (!go.IsDestroyed && go.m_Transform.m_Parent == null && go.m_SceneHandle == m_Handle)
                {
                    roots.Add(go);
                }
            }
            return roots.ToArray();
        }

        public bool Equals(Scene other)
        {
            return m_Handle == other.m_Handle;
        }

        public override bool Equals(object obj)
        {
            return obj is Scene s && s.m_Handle == m_Handle;
        }

        public override int GetHashCode()
        {
            return m_Handle;
        }

        public static bool operator ==(Scene a, Scene b)
        {
            return a.m_Handle == b.m_Handle;
        }

        public static bool operator !=(Scene a, Scene b)
        {
            return a.m_Handle != b.m_Handle;
        }
    }

    /// <summary>
    /// Scenes are not files here: a scene holds what the builder registered with Host.RegisterScene creates, or
    /// nothing. LoadScene completes at the end of the current frame (at once when called outside Host.Step);
    /// LoadSceneAsync reaches progress 0.9 on the next frame's end and activates (isDone) on a later frame's end once
    /// allowSceneActivation is true.
    /// </summary>
    public static class SceneManager
    {
        internal sealed class SceneData
        {
            public int Handle;
            public string Name;
            public int BuildIndex;
            public bool IsLoaded;
        }

        private sealed class PendingOperation
        {
            public AsyncOperation Operation;
            public bool Unload;
            public bool Sync;
            public string Name;
            public int BuildIndex;
            public LoadSceneMode Mode;
            public int UnloadHandle;
            public int Frame;
            public int ReadyFrame = -1;
        }

        private sealed class Registration
        {
            public string Name;
            public int BuildIndex;
            public Action Build;
        }

        internal const int DontDestroyOnLoadHandle = -1;

        private static readonly Dictionary<int, SceneData> s_Scenes = new Dictionary<int, SceneData>();
        private static readonly List<SceneData> s_Loaded = new List<SceneData>();
        private static readonly List<PendingOperation> s_Pending = new List<PendingOperation>();
        private static readonly List<Registration> s_Registered = new List<Registration>();
        private static int s_NextHandle;
        private static int s_Active;
        private static int s_Building;

        static SceneManager()
        {
            Reset();
        }

        internal static SceneData GetData(int handle)
        {
            return handle != 0 && s_Scenes.TryGetValue(handle, out SceneData d) ? d : null;
        }

        /// <summary>The scene new GameObjects go into: the one being built, else the active one.</summary>
        internal static int HandleForNewObjects
        {
            get { return s_Building != 0 ? s_Building : s_Active; }
        }

        internal static void Reset()
        {
            s_Scenes.Clear();
            s_Loaded.Clear();
            s_Pending.Clear();
            s_Registered.Clear();
            s_NextHandle = 0;
            s_Building = 0;
            s_Scenes[DontDestroyOnLoadHandle] = new SceneData
            {
                Handle = DontDestroyOnLoadHandle, Name = "DontDestroyOnLoad", BuildIndex = -1, IsLoaded = true
            };
            SceneData first = NewScene(string.Empty, -1);
            s_Loaded.Add(first);
            s_Active = first.Handle;
        }

        private static SceneData NewScene(string name, int buildIndex)
        {
            SceneData d = new SceneData { Handle = ++s_NextHandle, Name = name, BuildIndex = buildIndex, IsLoaded = true };
            s_Scenes[d.Handle] = d;
            return d;
        }

        internal static void Register(string name, int buildIndex, Action build)
        {
            s_Registered.RemoveAll(r => r.Name == name || (buildIndex >= 0 && r.BuildIndex == buildIndex));
            s_Registered.Add(new Registration { Name = name, BuildIndex = buildIndex, Build = build });
        }

        private static Registration FindByName(string name)
        {
            foreach (Registration r in s_Registered)
            {
                if (r.Name == name)
                {
                    return r;
                }
            }
            // Unity also accepts a scene path or a name differing in case.
            foreach (Registration r in s_Registered)
            {
                if (string.Equals(r.Name, name, StringComparison.OrdinalIgnoreCase) || name.EndsWith("/" + r.Name + ".unity", StringComparison.Ordinal))
                {
                    return r;
                }
            }
            return null;
        }

        private static Registration FindByIndex(int index)
        {
            foreach (Registration r in s_Registered)
            {
                if (r.BuildIndex == index)
                {
                    return r;
                }
            }
            return null;
        }

        // ---- queries -----------------------------------------------------------------------------------

        public static int sceneCount
        {
            get { return s_Loaded.Count; }
        }

        public static int sceneCountInBuildSettings
        {
            get
            {
                int max = -1;
                foreach (Registration r in s_Registered)
                {
                    max = Math.Max(max, r.BuildIndex);
                }
                // This is the highest registered build index plus one, not the number of
                // registrations. With indices 0 and 3 registered it gives 4, and with none
                // registered it gives 0. Unity counts the scenes listed in the build settings.
                return max + 1;
            }
        }

        public static Scene GetActiveScene()
        {
            return new Scene(s_Active);
        }

        public static Scene GetSceneByName(string name)
        {
            foreach (SceneData d in s_Loaded)
            {
                if (d.Name == name)
                {
                    return new Scene(d.Handle);
                }
            }
            return new Scene(0);
        }

        public static Scene GetSceneByBuildIndex(int buildIndex)
        {
            foreach (SceneData d in s_Loaded)
            {
                if (d.BuildIndex == buildIndex)
                {
                    return new Scene(d.Handle);
                }
            }
            return new Scene(0);
        }

        // ---- loading -----------------------------------------------------------------------------------

        public static void LoadScene(string sceneName)
        {
            LoadScene(sceneName, LoadSceneMode.Single);
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            Registration r = FindByName(sceneName ?? string.Empty);
            // A name that matches no registration still queues a load, with build index -1. A
            // Single load of such a name then destroys the current roots and makes an empty scene.
            // Unity instead logs an error and loads nothing.
            QueueLoad(r != null ? r.Name : sceneName, r != null ? r.BuildIndex : -1, mode, true);
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            LoadScene(sceneBuildIndex, LoadSceneMode.Single);
        }

        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode)
        {
            Registration r = FindByIndex(sceneBuildIndex);
            if (r == null)
            {
                Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded because it has not been registered.");
                return;
            }
            QueueLoad(r.Name, r.BuildIndex, mode, true);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return LoadSceneAsync(sceneName, LoadSceneMode.Single);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            Registration r = FindByName(sceneName ?? string.Empty);
            // As in LoadScene, an unregistered name still queues a load here. Unity logs an error
            // for such a name and returns null.
            return QueueLoad(r != null ? r.Name : sceneName, r != null ? r.BuildIndex : -1, mode, false);
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            return LoadSceneAsync(sceneBuildIndex, LoadSceneMode.Single);
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode)
        {
            Registration r = FindByIndex(sceneBuildIndex);
            if (r == null)
            {
                Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded because it has not been registered.");
                return null;
            }
            return QueueLoad(r.Name, r.BuildIndex, mode, false);
        }

        private static AsyncOperation QueueLoad(string name, int buildIndex, LoadSceneMode mode, bool sync)
        {
            AsyncOperation op = new AsyncOperation();
            PendingOperation p = new PendingOperation
            {
                Operation = op, Name = name ?? string.Empty, BuildIndex = buildIndex, Mode = mode, Sync = sync, Frame = Time.frameCount
            };
            if (sync && !Host.InFrame)
            {
                LoadNow(p.Name, p.BuildIndex, p.Mode);
                op.Complete();
                return op;
            }
            s_Pending.Add(p);
            return op;
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            return QueueUnload(GetSceneByName(sceneName));
        }

        public static AsyncOperation UnloadSceneAsync(int sceneBuildIndex)
        {
            return QueueUnload(GetSceneByBuildIndex(sceneBuildIndex));
        }

        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            return QueueUnload(scene);
        }

        private static AsyncOperation QueueUnload(Scene scene)
        {
            SceneData d = GetData(scene.m_Handle);
            // Unloading the only loaded scene is allowed in this stub. It leaves no loaded scene
            // and, through UnloadNow, an active handle of 0. Unity refuses to unload the last
            // loaded scene.
            if (d == null || !d.IsLoaded || d.Handle == DontDestroyOnLoadHandle)
            {
                Debug.LogError("Scene to unload is invalid");
                return null;
            }
            AsyncOperation op = new AsyncOperation();
            s_Pending.Add(new PendingOperation { Operation = op, Unload = true, UnloadHandle = d.Handle, Frame = Time.frameCount });
            return op;
        }

        /// <summary>The host calls this at the end of every frame, before the frame's destroys.</summary>
        internal static void EndOfFrame()
        {
            foreach (PendingOperation p in s_Pending.ToArray())
            {
                if (!s_Pending.Contains(p))
                {
                    continue;
                }
                if (p.Sync)
                {
                    s_Pending.Remove(p);
                    LoadNow(p.Name, p.BuildIndex, p.Mode);
                    p.Operation.Complete();
                    continue;
                }
                if (Time.frameCount <= p.Frame)
                {
                    continue;
                }
                if (p.Unload)
                {
                    s_Pending.Remove(p);
                    UnloadNow(p.UnloadHandle);
                    p.Operation.Complete();
                    continue;
                }
                if (p.ReadyFrame < 0)
                {
                    p.ReadyFrame = Time.frameCount;
                    p.Operation.progress = 0.9f;
                    continue;
                }
                if (p.Operation.allowSceneActivation && Time.frameCount > p.ReadyFrame)
                {
                    s_Pending.Remove(p);
                    LoadNow(p.Name, p.BuildIndex, p.Mode);
                    p.Operation.Complete();
                }
            }
        }

        /// <summary>Single: destroys every root object not marked DontDestroyOnLoad and unloads the other scenes;
        /// then makes the new scene, runs its registered builder and sends OnLevelWasLoaded.</summary>
        private static void LoadNow(string name, int buildIndex, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                foreach (GameObject go in Host.s_Objects.ToArray())
                {
                    if (!go.IsDestroyed && go.m_Transform.m_Parent == null && go.m_SceneHandle != DontDestroyOnLoadHandle)
                    {
                        Lifecycle.DestroyNow(go, true);
                    }
                }
                foreach (SceneData d in s_Loaded)
                {
                    d.IsLoaded = false;
                }
                s_Loaded.Clear();
            }
            SceneData scene = NewScene(name, buildIndex);
            s_Loaded.Add(scene);
            if (mode == LoadSceneMode.Single)
            {
                s_Active = scene.Handle;
                Time.s_LevelLoadTime = Time.s_Time;
            }
            Registration r = name != null ? FindByName(name) : null;
            if (r != null && r.Build != null)
            {
                int previous = s_Building;
                s_Building = scene.Handle;
                try
                {
                    r.Build();
                }
                catch (Exception e)
                {
                    Host.ReportException(e);
                }
                finally
                {
                    s_Building = previous;
                }
            }
            if (mode == LoadSceneMode.Single)
            {
                foreach (MonoBehaviour mb in Host.s_Behaviours.ToArray())
                {
                    if (!mb.IsDestroyed && mb.m_GameObject.activeInHierarchy)
                    {
                        Messages.SendWithArgument(mb, "OnLevelWasLoaded", buildIndex);
                    }
                }
            }
        }

        private static void UnloadNow(int handle)
        {
            SceneData d = GetData(handle);
            if (d == null || !d.IsLoaded)
            {
                return;
            }
            foreach (GameObject go in Host.s_Objects.ToArray())
            {
                if (!go.IsDestroyed && go.m_Transform.m_Parent == null && go.m_SceneHandle == handle)
                {
                    Lifecycle.DestroyNow(go, true);
                }
            }
            d.IsLoaded = false;
            s_Loaded.Remove(d);
            if (s_Active == handle)
            {
                s_Active = s_Loaded.Count > 0 ? s_Loaded[0].Handle : 0;
            }
        }
    }
}
