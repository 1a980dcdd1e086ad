// Stand-in for FMOD for Unity (FMODUnity): RuntimeManager, only the game's own additions to it
// (FSoundList, FSoundStop).
using System.Collections.Generic;

namespace FMODUnity
{
    public class RuntimeManager
    {
        /// <summary>The game's own addition: the emitters that are playing now. Never null.</summary>
        public static List<StudioEventEmitter> FSoundList = new List<StudioEventEmitter>();

        static RuntimeManager()
        {
            UnityEngine.Host.Resetting += OnResetting;
        }

        /// <summary>The game's own addition: stops every playing emitter.</summary>
        public static void FSoundStop()
        {
            StudioEventEmitter[] now = FSoundList.ToArray();
            for (int i = 0; i < now.Length; i++)
            {
                if (!ReferenceEquals(now[i], null))
                {
                    now[i].Stop();
                }
            }
            FSoundList.Clear();
        }

        internal static void Started(StudioEventEmitter emitter)
        {
            if (!FSoundList.Contains(emitter))
            {
                FSoundList.Add(emitter);
            }
        }

        internal static void Stopped(StudioEventEmitter emitter)
        {
            FSoundList.Remove(emitter);
        }

        static void OnResetting()
        {
            FSoundList.Clear();
        }
    }
}
