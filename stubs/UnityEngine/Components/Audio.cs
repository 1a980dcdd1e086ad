// Stand-in for the Unity engine (UnityEngine): AudioSource and AudioClip. No sound device: sources keep their settings and their play time passes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>An audio clip: a name and a length. Create gives one of a chosen length (samples / frequency seconds).</summary>
    public class AudioClip : Object
    {
        public int samples { get; private set; }
        public int channels { get; private set; }
        public int frequency { get; private set; }
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            AudioClip c = new AudioClip();
            c.name = name;
            // Non-positive sample counts are clamped to zero and channels and frequency to one,
            // where Unity's AudioClip.Create throws an exception for these values.
            c.samples = Math.Max(0, lengthSamples);
            c.channels = Math.Max(1, channels);
            c.frequency = Math.Max(1, frequency);
            c.length = (float)c.samples / c.frequency;
            return c;
        }
    }

    /// <summary>
    /// An audio source. Play starts the clip; each frame its time advances by unscaled deltaTime * pitch (audio does
    /// not follow Time.timeScale); a clip that does not loop stops at its end. PlayOneShot sounds count towards isPlaying
    /// until their clip's length has passed.
    /// </summary>
    public class AudioSource : Behaviour
    {
        bool m_Playing;
        bool m_Paused;
        float m_Delay;
        float m_Time;
        AudioSource m_Owner;
        List<float> m_OwnOneShots;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public int priority { get; set; } = 128;

        List<float> OneShots
        {
            get
            {
                if (!ReferenceEquals(m_Owner, this))
                {
                    m_OwnOneShots = new List<float>();
                    m_Owner = this;
                }
                return m_OwnOneShots;
            }
        }

        public bool isPlaying
        {
            get { return (m_Playing && !m_Paused) || OneShots.Count > 0; }
        }

        public float time
        {
            get { return m_Time; }
            set { m_Time = Math.Max(0f, value); }
        }

        public void Play()
        {
            m_Playing = true;
            m_Paused = false;
            m_Delay = 0f;
            m_Time = 0f;
        }

        public void Stop()
        {
            m_Playing = false;
            m_Paused = false;
            m_Delay = 0f;
            m_Time = 0f;
            OneShots.Clear();
        }

        public void Pause()
        {
            if (m_Playing)
            {
                m_Paused = true;
            }
        }

        public void UnPause()
        {
            m_Paused = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
            PlayOneShot(clip, 1f);
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            // The volumeScale argument is ignored. Only the clip's length is kept, as a countdown
            // that EngineTick runs down.
            if (clip != null && clip.length > 0f)
            {
                OneShots.Add(clip.length);
            }
        }

        internal override void EngineTick(float deltaTime, float unscaledDeltaTime)
        {
            float step = unscaledDeltaTime * Math.Abs(pitch);
            List<float> shots = OneShots;
            for (int i = shots.Count - 1; i >= 0; i--)
            {
                shots[i] -= step;
                if (shots[i] <= 0f)
                {
                    shots.RemoveAt(i);
                }
            }

            if (!m_Playing || m_Paused)
            {
                return;
            }
            if (m_Delay > 0f)
            {
                m_Delay -= unscaledDeltaTime;
                if (m_Delay > 0f) return;
                step = -m_Delay * Math.Abs(pitch);
                m_Delay = 0f;
            }
            float len = clip != null ? clip.length : 0f;
            m_Time += step;
            if (len <= 0f)
            {
                if (!loop)
                {
                    Stop();
                }
                else
                {
                    m_Time = 0f;
                }
                return;
            }
            if (m_Time >= len)
            {
                if (loop)
                {
                    m_Time %= len;
                }
                else
                {
                    Stop();
                }
            }
        }
    }
}
