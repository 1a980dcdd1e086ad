// Stand-in for the Unity engine (UnityEngine): Debug (log to the console; drawing calls do nothing).
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static bool isDebugBuild
        {
            // Fixed to true here; in Unity this is true only in the Editor or in a development
            // build.
            get { return true; }
        }

        private static string Text(object message)
        {
            return message == null ? "Null" : message.ToString();
        }

        public static void Log(object message)
        {
            Console.WriteLine(Text(message));
        }

        /// <summary>
        /// The context object is ignored in this stub; Unity uses it to highlight that object when
        /// the message is selected in the Editor console.
        /// </summary>
        public static void Log(object message, Object context)
        {
            Log(message);
        }

        public static void LogFormat(string format, params object[] args)
        {
            Console.WriteLine(string.Format(format, args));
        }

        public static void LogFormat(Object context, string format, params object[] args)
        {
            LogFormat(format, args);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + Text(message));
        }

        public static void LogWarning(object message, Object context)
        {
            LogWarning(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + Text(message));
        }

        public static void LogError(object message, Object context)
        {
            LogError(message);
        }

        public static void LogErrorFormat(string format, params object[] args)
        {
            LogError(string.Format(format, args));
        }

        public static void LogErrorFormat(Object context, string format, params object[] args)
        {
            LogErrorFormat(format, args);
        }

        public static void LogException(Exception exception)
        {
            Console.WriteLine("Exception: " + exception);
        }

        public static void LogException(Exception exception, Object context)
        {
            LogException(exception);
        }

        public static void LogAssertion(object message)
        {
            Console.WriteLine("Assertion failed: " + Text(message));
        }

        public static void Assert(bool condition)
        {
            if (!condition)
            {
                LogAssertion("Assertion failed");
            }
        }

        public static void Assert(bool condition, object message)
        {
            if (!condition)
            {
                LogAssertion(message);
            }
        }

        public static void DrawLine(Vector3 start, Vector3 end)
        {
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f, bool depthTest = true)
        {
        }

        public static void DrawRay(Vector3 start, Vector3 dir)
        {
        }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0f, bool depthTest = true)
        {
        }
    }
}
