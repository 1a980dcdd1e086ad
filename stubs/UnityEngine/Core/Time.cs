// Stand-in for the Unity engine (UnityEngine): Time (scaled and unscaled frame time, advanced by the host).
using System;

namespace UnityEngine
{
    public static class Time
    {
        internal static double s_Time;
        internal static double s_UnscaledTime;
        internal static double s_FixedTime;
        internal static double s_LevelLoadTime;
        internal static float s_DeltaTime;
        internal static float s_UnscaledDeltaTime;
        internal static float s_TimeScale = 1f;
        internal static float s_FixedDeltaTime = 0.02f;
        internal static int s_FrameCount;
        internal static bool s_InFixedStep;

        public static float time
        {
            get { return (float)(s_InFixedStep ? s_FixedTime : s_Time); }
        }

        public static float deltaTime
        {
            get { return s_InFixedStep ? s_FixedDeltaTime : s_DeltaTime; }
        }

        public static float unscaledTime
        {
            get { return (float)s_UnscaledTime; }
        }

        public static float unscaledDeltaTime
        {
            get { return s_UnscaledDeltaTime; }
        }

        public static float fixedDeltaTime
        {
            get { return s_FixedDeltaTime; }
            set { s_FixedDeltaTime = Math.Max(0.0001f, value); }
        }

        public static float fixedUnscaledDeltaTime
        {
            get { return s_FixedDeltaTime; }
        }

        public static float fixedTime
        {
            get { return (float)s_FixedTime; }
        }

        public static float smoothDeltaTime
        {
            // This returns the plain deltaTime, while Unity's smoothDeltaTime is smoothed over
            // several frames.
            get { return deltaTime; }
        }

        public static float maximumDeltaTime { get; set; } = 0.3333333f;

        /// <summary>0 stops scaled time (deltaTime 0, WaitForSeconds and Invoke pause); unscaled time goes on.</summary>
        public static float timeScale
        {
            get { return s_TimeScale; }
            set
            {
                // Only negative values are rejected here. Values above 100, which the message
                // names as the limit, are kept, though Unity does not accept them.
                if (value < 0f)
                {
                    throw new ArgumentException("Time.timeScale is out of range. Needs to be between 0 and 100.");
                }
                s_TimeScale = value;
            }
        }

        public static int frameCount
        {
            get { return s_FrameCount; }
        }

        /// <summary>Host time: the sum of the frame lengths given to Host.Step (not the wall clock), so runs repeat.</summary>
        public static float realtimeSinceStartup
        {
            get { return (float)s_UnscaledTime; }
        }

        public static float timeSinceLevelLoad
        {
            get { return (float)(s_Time - s_LevelLoadTime); }
        }

        public static bool inFixedTimeStep
        {
            get { return s_InFixedStep; }
        }

        internal static void BeginFrame(float unscaledDelta)
        {
            s_FrameCount++;
            s_UnscaledDeltaTime = unscaledDelta;
            // deltaTime is not capped by maximumDeltaTime here, unlike Unity, where
            // maximumDeltaTime is the most deltaTime can be in any frame.
            s_DeltaTime = unscaledDelta * s_TimeScale;
            s_UnscaledTime += unscaledDelta;
            s_Time += s_DeltaTime;
        }

        internal static void Reset()
        {
            s_Time = 0;
            s_UnscaledTime = 0;
            s_FixedTime = 0;
            s_LevelLoadTime = 0;
            s_DeltaTime = 0f;
            s_UnscaledDeltaTime = 0f;
            s_TimeScale = 1f;
            s_FixedDeltaTime = 0.02f;
            s_FrameCount = 0;
            s_InFixedStep = false;
            maximumDeltaTime = 0.3333333f;
        }
    }
}
