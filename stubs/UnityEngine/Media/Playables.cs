// Stand-in for the Unity engine (UnityEngine.Playables, UnityEngine.Timeline): PlayableDirector playing a PlayableAsset whose time passes, and TimelineAsset with a set duration.
using System;

namespace UnityEngine.Playables
{
    public enum PlayState
    {
        Paused = 0,
        Playing = 1,
        Delayed = 2
    }

    public enum DirectorWrapMode
    {
        Hold = 0,
        Loop = 1,
        None = 2
    }

    public enum DirectorUpdateMode
    {
        DSPClock = 0,
        GameTime = 1,
        UnscaledGameTime = 2,
        Manual = 3
    }

    /// <summary>A playable asset: a duration in seconds (0 unless a subclass gives one).</summary>
    public class PlayableAsset : ScriptableObject
    {
        public virtual double duration
        {
            get { return 0.0; }
        }
    }

    /// <summary>
    /// Plays a PlayableAsset. While playing, time advances each frame by scaled deltaTime (GameTime), unscaled
    /// deltaTime (UnscaledGameTime, DSPClock) or not at all (Manual: the caller sets time). At the asset's duration
    /// it loops (Loop), stays at the end still playing (Hold) or stops and goes back to initialTime (None).
    /// </summary>
    public class PlayableDirector : Behaviour
    {
        double m_Time;
        PlayState m_State = PlayState.Paused;

        public PlayableAsset playableAsset { get; set; }
        public DirectorWrapMode extrapolationMode { get; set; } = DirectorWrapMode.None;
        public DirectorUpdateMode timeUpdateMode { get; set; } = DirectorUpdateMode.GameTime;
        public double initialTime { get; set; }
        public bool playOnAwake { get; set; } = true;

        public event Action<PlayableDirector> played;
        public event Action<PlayableDirector> paused;
        public event Action<PlayableDirector> stopped;

        public double time
        {
            get { return m_Time; }
            set { m_Time = value; }
        }

        public double duration
        {
            get { return playableAsset != null ? playableAsset.duration : 0.0; }
        }

        public PlayState state
        {
            get { return m_State; }
        }

        public void Play()
        {
            m_State = PlayState.Playing;
            Action<PlayableDirector> h = played;
            if (h != null) h(this);
        }

        public void Play(PlayableAsset asset)
        {
            if (!ReferenceEquals(asset, playableAsset))
            {
                playableAsset = asset;
                m_Time = initialTime;
            }
            Play();
        }

        public void Play(PlayableAsset asset, DirectorWrapMode mode)
        {
            extrapolationMode = mode;
            Play(asset);
        }

        public void Pause()
        {
            m_State = PlayState.Paused;
            Action<PlayableDirector> h = paused;
            if (h != null) h(this);
        }

        public void Resume()
        {
            m_State = PlayState.Playing;
        }

        public void Stop()
        {
            m_State = PlayState.Paused;
            m_Time = initialTime;
            Action<PlayableDirector> h = stopped;
            if (h != null) h(this);
        }

        /// <summary>Applies the asset at the current time (nothing to apply here).</summary>
        public void Evaluate()
        {
        }

        internal override void EngineTick(float deltaTime, float unscaledDeltaTime)
        {
            if (m_State != PlayState.Playing) return;
            double step;
            switch (timeUpdateMode)
            {
                case DirectorUpdateMode.GameTime:
                    step = deltaTime;
                    break;
                case DirectorUpdateMode.UnscaledGameTime:
                case DirectorUpdateMode.DSPClock:
                    step = unscaledDeltaTime;
                    break;
                default:
                    return;
            }
            m_Time += step;
            double d = duration;
            if (m_Time < d) return;
            switch (extrapolationMode)
            {
                case DirectorWrapMode.Loop:
                    m_Time = d > 0.0 ? m_Time % d : 0.0;
                    break;
                case DirectorWrapMode.Hold:
                    m_Time = d;
                    break;
                default:
                    Stop();
                    break;
            }
        }
    }
}

namespace UnityEngine.Timeline
{
    using UnityEngine.Playables;

    /// <summary>A timeline: its duration is fixedDuration (set by the host; 0 by default).</summary>
    public class TimelineAsset : PlayableAsset
    {
        public double fixedDuration { get; set; }

        public override double duration
        {
            get { return fixedDuration; }
        }
    }
}
