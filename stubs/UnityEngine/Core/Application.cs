// Stand-in for the Unity engine (UnityEngine): Application (paths, platform, language, quit, OpenURL).
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        internal static string s_PersistentDataPath;
        internal static SystemLanguage s_SystemLanguage = SystemLanguage.English;

        /// <summary>A writable folder, created when first asked for. Default: the user's local data folder
        /// (or the temp folder) + "/UnityStandIn/&lt;productName&gt;"; the host/tests can point it elsewhere.</summary>
        public static string persistentDataPath
        {
            get
            {
                if (string.IsNullOrEmpty(s_PersistentDataPath))
                {
                    string baseDir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                    if (string.IsNullOrEmpty(baseDir))
                    {
                        baseDir = Path.GetTempPath();
                    }
                    s_PersistentDataPath = Path.Combine(baseDir, "UnityStandIn", productName);
                }
                Directory.CreateDirectory(s_PersistentDataPath);
                return s_PersistentDataPath;
            }
            internal set { s_PersistentDataPath = value; }
        }

        public static string dataPath
        {
            get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); }
        }

        public static string streamingAssetsPath
        {
            get { return Path.Combine(dataPath, "StreamingAssets"); }
        }

        public static string temporaryCachePath
        {
            get
            {
                string p = Path.Combine(Path.GetTempPath(), "UnityStandIn", productName);
                Directory.CreateDirectory(p);
                return p;
            }
        }

        public static RuntimePlatform platform
        {
            // This always reports LinuxPlayer whatever machine it runs on, unlike Unity, which
            // reports the platform actually running.
            get { return RuntimePlatform.LinuxPlayer; }
        }

        public static bool isPlaying
        {
            get { return true; }
        }

        public static bool isEditor
        {
            get { return false; }
        }

        public static bool isMobilePlatform
        {
            get { return false; }
        }

        public static bool isFocused
        {
            get { return true; }
        }

        public static SystemLanguage systemLanguage
        {
            get { return s_SystemLanguage; }
        }

        public static string version
        {
            get { return "1.0"; }
        }

        public static string unityVersion
        {
            get { return "2019.4.0f1"; }
        }

        public static string productName
        {
            get { return "Game"; }
        }

        public static string companyName
        {
            get { return "DefaultCompany"; }
        }

        public static string identifier
        {
            get { return "com.DefaultCompany.Game"; }
        }

        public static int targetFrameRate { get; set; } = -1;

        public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.BelowNormal;

        /// <summary>Sends OnApplicationQuit to the live MonoBehaviours and asks the host's loop to end.</summary>
        public static void Quit()
        {
            Quit(0);
        }

        /// <summary>
        /// The exit code is ignored here; in Unity it becomes the process's exit code.
        /// </summary>
        public static void Quit(int exitCode)
        {
            if (Host.QuitRequested)
            {
                return;
            }
            Host.QuitRequested = true;
            foreach (MonoBehaviour mb in Host.s_Behaviours.ToArray())
            {
                if (!mb.IsDestroyed && mb.m_GameObject != null && mb.m_GameObject.activeInHierarchy)
                {
                    Messages.Call(mb, "OnApplicationQuit");
                }
            }
        }

        public static void OpenURL(string url)
        {
            // This only prints the URL to the console, whereas Unity hands it to the system to
            // open.
            Console.WriteLine("OpenURL: " + url);
        }
    }
}
