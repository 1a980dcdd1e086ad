// Stand-in for the Unity engine (UnityEngine): ParticleSystem as a play state whose time passes. No particles are simulated.
using System;

namespace UnityEngine
{
    /// <summary>
    /// A particle system: Play/Pause/Stop and a time that advances by scaled deltaTime while playing. It plays on
    /// creation, like Unity's default "play on awake". A system that does not loop stops after its duration
    /// (default 5 s, looping); the host may change both through engineDuration / engineLoop.
    /// </summary>
    public class ParticleSystem : Component
    {
        bool m_Playing;
        bool m_Paused;
        float m_Time;

        internal float engineDuration = 5f;
        internal bool engineLoop = true;
        internal bool enginePlayOnAwake = true;

        public bool isPlaying
        {
            get { return m_Playing && !m_Paused; }
        }

        public bool isPaused
        {
            get { return m_Playing && m_Paused; }
        }

        public bool isStopped
        {
            get { return !m_Playing; }
        }

        public bool isEmitting
        {
            get { return isPlaying; }
        }

        public float time
        {
            get { return m_Time; }
            set { m_Time = Math.Max(0f, value); }
        }

        public float duration
        {
            get { return engineDuration; }
        }

        internal override void EngineAwake()
        {
            if (enginePlayOnAwake)
            {
                m_Playing = true;
            }
        }

        public void Play()
        {
            Play(true);
        }

        public void Play(bool withChildren)
        {
            foreach (ParticleSystem p in Targets(withChildren))
            {
                if (!p.m_Playing)
                {
                    p.m_Time = 0f;
                }
                p.m_Playing = true;
                p.m_Paused = false;
            }
        }

        public void Pause()
        {
            Pause(true);
        }

        public void Pause(bool withChildren)
        {
            foreach (ParticleSystem p in Targets(withChildren))
            {
                if (p.m_Playing)
                {
                    p.m_Paused = true;
                }
            }
        }

        public void Stop()
        {
            Stop(true);
        }

        public void Stop(bool withChildren)
        {
            foreach (ParticleSystem p in Targets(withChildren))
            {
                // This stops and rewinds at once. Unity's default Stop only stops emitting, so
                // isStopped turns true only after the last particles die.
                p.m_Playing = false;
                p.m_Paused = false;
                p.m_Time = 0f;
            }
        }

        public void Clear()
        {
        }

        public void Clear(bool withChildren)
        {
        }

        ParticleSystem[] Targets(bool withChildren)
        {
            if (!withChildren)
            {
                return new ParticleSystem[] { this };
            }
            ParticleSystem[] all = GetComponentsInChildren<ParticleSystem>(true);
            return all != null && all.Length > 0 ? all : new ParticleSystem[] { this };
        }

        internal override void EngineTick(float deltaTime, float unscaledDeltaTime)
        {
            if (!m_Playing || m_Paused)
            {
                return;
            }
            m_Time += deltaTime;
            if (m_Time >= engineDuration)
            {
                if (engineLoop && engineDuration > 0f)
                {
                    m_Time %= engineDuration;
                }
                else
                {
                    // A non-looping system stops as soon as its duration passes. In Unity it stays
                    // playing until its remaining particles are gone.
                    m_Playing = false;
                    m_Time = 0f;
                }
            }
        }
    }
}
