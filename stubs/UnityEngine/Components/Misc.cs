// Stand-in for the Unity engine (UnityEngine): Cursor, SystemInfo, WWW (no network) and the Android bridge classes (never reached: the platform is not Android).
using System;
using System.Text;

namespace UnityEngine
{
    public enum CursorLockMode
    {
        None = 0,
        Locked = 1,
        Confined = 2
    }

    public class Cursor
    {
        static Cursor()
        {
            Host.Resetting += () =>
            {
                lockState = CursorLockMode.None;
                visible = true;
            };
        }

        public static CursorLockMode lockState { get; set; } = CursorLockMode.None;
        public static bool visible { get; set; } = true;
    }

    public class SystemInfo
    {
        public static string deviceModel
        {
            get { return "Headless stand-in"; }
        }

        /// <summary>
        /// The stub reads the host machine and OS from .NET, not from a device.
        /// </summary>
        public static string deviceName
        {
            get { return Environment.MachineName; }
        }

        public static string operatingSystem
        {
            get { return Environment.OSVersion.ToString(); }
        }

        public static string deviceUniqueIdentifier
        {
            // This is the same fixed value on every machine, whereas Unity returns an identifier
            // particular to the device.
            get { return "00000000-0000-0000-0000-000000000000"; }
        }

        public static int systemMemorySize
        {
            // This is a fixed figure, not the host's memory. Unity reports the device's RAM in
            // megabytes.
            get { return 4096; }
        }
    }

    /// <summary>
    /// A web request that never reaches the network: it is done at once with an error and empty text.
    /// A coroutine may yield it (core treats it like yield return null).
    /// </summary>
    public class WWW : IDisposable
    {
        public WWW(string url)
        {
            this.url = url;
        }

        public string url { get; private set; }

        public bool isDone
        {
            get { return true; }
        }

        public float progress
        {
            get { return 1f; }
        }

        public string error
        {
            get { return "no network in the stand-in"; }
        }

        public string text
        {
            get { return string.Empty; }
        }

        public byte[] bytes
        {
            get { return new byte[0]; }
        }

        public void Dispose()
        {
        }

        /// <summary>Form-URL escaping: spaces become '+', other reserved bytes %XX (upper-case hex) of their UTF-8 form.</summary>
        public static string EscapeURL(string s)
        {
            if (s == null) return null;
            StringBuilder sb = new StringBuilder();
            foreach (byte b in Encoding.UTF8.GetBytes(s))
            {
                char c = (char)b;
                if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '-' || c == '_' || c == '.' || c == '*')
                {
                    sb.Append(c);
                }
                else if (c == ' ')
                {
                    sb.Append('+');
                }
                else
                {
                    sb.Append('%').Append(((int)b).ToString("X2"));
                }
            }
            return sb.ToString();
        }
    }

    /// <summary>The Java bridge object. Only Android builds reach it; here every call fails.</summary>
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
        }

        internal readonly string className;

        public void Call(string methodName, params object[] args)
        {
            throw new NotSupportedException("AndroidJavaObject." + methodName + ": the platform is not Android");
        }

        public T Call<T>(string methodName, params object[] args)
        {
            throw new NotSupportedException("AndroidJavaObject." + methodName + ": the platform is not Android");
        }

        public T Get<T>(string fieldName)
        {
            throw new NotSupportedException("AndroidJavaObject." + fieldName + ": the platform is not Android");
        }

        public T GetStatic<T>(string fieldName)
        {
            throw new NotSupportedException("AndroidJavaObject." + fieldName + ": the platform is not Android");
        }

        public void CallStatic(string methodName, params object[] args)
        {
            throw new NotSupportedException("AndroidJavaObject." + methodName + ": the platform is not Android");
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            throw new NotSupportedException("AndroidJavaObject." + methodName + ": the platform is not Android");
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
            : base(className)
        {
        }
    }
}
