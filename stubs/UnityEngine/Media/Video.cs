// Stand-in for the Unity engine (UnityEngine.Video): VideoPlayer playing a VideoClip whose time passes; nothing is decoded.
using System;

namespace UnityEngine.Video
{
    /// <summary>A video clip: a name, a length in seconds and a frame rate. VideoClip.Create makes one.</summary>
    public sealed class VideoClip : Object
    {
        public double length { get; private set; }
        public double frameRate { get; private set; } = 30.0;
        /// <summary>
        /// Create never sets width or height, so every clip here reports 1920 by 1080; a Unity clip
        /// reports the size of its own video.
        /// </summary>
        public uint width { get; private set; } = 1920;
        public uint height { get; private set; } = 1080;

        public ulong frameCount
        {
            get { return (ulong)Math.Round(length * frameRate); }
        }

        internal static VideoClip Create(string name, double length, double frameRate = 30.0)
        {
            VideoClip c = new VideoClip();
            c.name = name;
            c.length = Math.Max(0.0, length);
            c.frameRate = frameRate > 0.0 ? frameRate : 30.0;
            return c;
        }
    }

    /// <summary>
    /// Plays its clip: time advances by unscaled deltaTime while playing; at the clip's end loopPointReached is raised
    /// and the player loops (isLooping) or stops.
    /// </summary>
    public class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);

        bool m_Playing;
        bool m_Paused;
        bool m_Prepared;
        double m_Time;

        public VideoClip clip { get; set; }
        public bool isLooping { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float playbackSpeed { get; set; } = 1f;
        /// <summary>
        /// Only stored; nothing here reads it, so a player without a clip ends on its first tick,
        /// whereas Unity can play a video from this address.
        /// </summary>
        public string url { get; set; } = string.Empty;
        public RenderTexture targetTexture { get; set; }

        public event EventHandler loopPointReached;
        public event EventHandler prepareCompleted;
        public event EventHandler started;

        public bool isPlaying
        {
            get { return m_Playing && !m_Paused; }
        }

        public bool isPaused
        {
            get { return m_Paused || !m_Playing; }
        }

        public bool isPrepared
        {
            get { return m_Prepared; }
        }

        public double time
        {
            get { return m_Time; }
            set { m_Time = Math.Max(0.0, value); }
        }

        public long frame
        {
            get { return (long)Math.Floor(m_Time * (clip != null ? clip.frameRate : 30.0)); }
            set { m_Time = value / (clip != null ? clip.frameRate : 30.0); }
        }

        public ulong frameCount
        {
            get { return clip != null ? clip.frameCount : 0; }
        }

        public double length
        {
            get { return clip != null ? clip.length : 0.0; }
        }

        public void Prepare()
        {
            if (m_Prepared) return;
            // Prepares at once and raises prepareCompleted within this call, whereas Unity
            // prepares asynchronously and raises it on a later frame.
            m_Prepared = true;
            EventHandler h = prepareCompleted;
            if (h != null) h(this);
        }

        public void Play()
        {
            Prepare();
            bool wasPlaying = isPlaying;
            m_Playing = true;
            m_Paused = false;
            if (!wasPlaying)
            {
                EventHandler h = started;
                if (h != null) h(this);
            }
        }

        public void Pause()
        {
            if (!m_Playing)
            {
                Prepare();
                m_Playing = true;
            }
            m_Paused = true;
        }

        public void Stop()
        {
            m_Playing = false;
            m_Paused = false;
            m_Prepared = false;
            m_Time = 0.0;
        }

        internal override void EngineTick(float deltaTime, float unscaledDeltaTime)
        {
            if (!m_Playing || m_Paused) return;
            m_Time += unscaledDeltaTime * playbackSpeed;
            double len = clip != null ? clip.length : 0.0;
            if (m_Time < len) return;
            EventHandler h = loopPointReached;
            if (isLooping && len > 0.0)
            {
                m_Time %= len;
                if (h != null) h(this);
            }
            else
            {
                m_Time = len;
                m_Playing = false;
                if (h != null) h(this);
            }
        }
    }
}
