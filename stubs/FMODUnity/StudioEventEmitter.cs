// Stand-in for FMOD for Unity (FMODUnity): StudioEventEmitter, with the game's own additions to it
// (static isMusic/isEffect, isMute, soundType, CONTENT, targetPos, PlayOne). No audio is made.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FMODUnity
{
    /// <summary>The game's own addition to FMODUnity: which mute switch an emitter obeys.</summary>
    public enum FMODSoundType
    {
        Effect,
        BGM
    }

    /// <summary>
    /// A sound emitter. Play starts it (it joins RuntimeManager.FSoundList) unless it is muted; Stop ends it.
    /// Muted means: isMute, or soundType BGM while isMusic is true, or soundType Effect while isEffect is true
    /// (the game sets isMusic/isEffect from GameData.IsMusicMute/IsEffectMute, so true = muted).
    /// Parameters set by name are kept and can be read back (GetParameter, Parameters).
    /// </summary>
    public class StudioEventEmitter : MonoBehaviour
    {
        /// <summary>The game's own addition: true = music (BGM emitters) is muted.</summary>
        public static bool isMusic;

        /// <summary>The game's own addition: true = sound effects (Effect emitters) are muted.</summary>
        public static bool isEffect;

        /// <summary>The game's own addition: the event's name/path (used as a label and a key).</summary>
        public string CONTENT = "";

        /// <summary>The game's own addition: this emitter is muted by itself.</summary>
        public bool isMute;

        /// <summary>The game's own addition: which mute switch applies.</summary>
        public FMODSoundType soundType = FMODSoundType.Effect;

        /// <summary>The game's own addition: where the sound sits.</summary>
        public Transform targetPos;

        [NonSerialized]
        bool playing;

        [NonSerialized]
        Dictionary<string, float> parameters;

        [NonSerialized]
        int playCount;

        [NonSerialized]
        int oneShotCount;

        static StudioEventEmitter()
        {
            Host.Resetting += OnResetting;
        }

        static void OnResetting()
        {
            isMusic = false;
            isEffect = false;
        }

        /// <summary>True when this emitter would stay silent if played.</summary>
        internal bool IsMuted
        {
            get
            {
                return isMute
                    || (soundType == FMODSoundType.BGM && isMusic)
                    || (soundType == FMODSoundType.Effect && isEffect);
            }
        }

        public void Play()
        {
            if (this == null || IsMuted)
            {
                return;
            }
            playing = true;
            playCount++;
            RuntimeManager.Started(this);
        }

        /// <summary>The game's own addition: plays the event once, fire and forget (it does not stay playing).</summary>
        public void PlayOne()
        {
            if (this == null || IsMuted)
            {
                return;
            }
            oneShotCount++;
        }

        public void Stop()
        {
            playing = false;
            RuntimeManager.Stopped(this);
        }

        public bool IsPlaying()
        {
            return playing;
        }

        public void SetParameter(string name, float value, bool ignoreSeekSpeed = false)
        {
            Params()[name] = value;
        }

        /// <summary>The last value set for the parameter, or 0 if it was never set.</summary>
        public float GetParameter(string name)
        {
            float v;
            return Params().TryGetValue(name, out v) ? v : 0f;
        }

        /// <summary>Every parameter set so far, by name (for tests).</summary>
        internal IReadOnlyDictionary<string, float> Parameters
        {
            get { return Params(); }
        }

        /// <summary>How many times Play started this emitter (for tests).</summary>
        internal int PlayCount
        {
            get { return playCount; }
        }

        /// <summary>How many PlayOne one-shots sounded (for tests).</summary>
        internal int OneShotCount
        {
            get { return oneShotCount; }
        }

        Dictionary<string, float> Params()
        {
            if (parameters == null)
            {
                parameters = new Dictionary<string, float>();
            }
            return parameters;
        }

        void OnDestroy()
        {
            playing = false;
            RuntimeManager.Stopped(this);
        }
    }
}
