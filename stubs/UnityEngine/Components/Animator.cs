// Stand-in for the Unity engine (UnityEngine): Animator (parameters by name, a current state whose normalized time advances), AnimatorStateInfo, RuntimeAnimatorController and the legacy Animation.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>An animator controller asset: only its name is kept.</summary>
    public class RuntimeAnimatorController : Object
    {
        public RuntimeAnimatorController()
        {
        }

        internal RuntimeAnimatorController(string name)
        {
            this.name = name;
        }
    }

    /// <summary>A snapshot of the animator's current state.</summary>
    public struct AnimatorStateInfo
    {
        internal int m_Hash;
        internal int m_FullPathHash;
        internal int m_TagHash;
        internal float m_NormalizedTime;
        internal float m_Length;
        internal float m_Speed;
        internal bool m_Loop;

        public bool IsName(string name)
        {
            int h = Animator.StringToHash(name);
            return h == m_Hash || h == m_FullPathHash;
        }

        public bool IsTag(string tag)
        {
            return Animator.StringToHash(tag) == m_TagHash;
        }

        public int nameHash { get { return m_FullPathHash; } }
        public int tagHash { get { return m_TagHash; } }
        public float normalizedTime { get { return m_NormalizedTime; } }
        public float length { get { return m_Length; } }
        public float speed { get { return m_Speed; } }
        public bool loop { get { return m_Loop; } }
    }

    /// <summary>
    /// Animator. There is no state machine: Play/CrossFade set the current state, whose normalized time advances by
    /// speed * deltaTime / length each frame (times the state's speed parameter, if it has one). The host may describe
    /// states with SetStateTag / SetStateLength / SetStateSpeedParameter.
    /// A state hash is StringToHash of the state's short name; "Base Layer.&lt;name&gt;" also matches IsName.
    /// </summary>
    public class Animator : Behaviour
    {
        static readonly Dictionary<int, string> knownNames = new Dictionary<int, string>();

        Animator m_Owner;
        Dictionary<int, float> m_Floats;
        Dictionary<int, int> m_Ints;
        Dictionary<int, bool> m_Bools;
        Dictionary<int, string> m_StateTags;
        Dictionary<int, float> m_StateLengths;
        Dictionary<int, string> m_StateSpeedParameters;

        int m_StateHash;
        float m_NormalizedTime;

        public float speed { get; set; } = 1f;
        public bool applyRootMotion { get; set; }
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public Vector3 deltaPosition { get; internal set; }

        public Vector3 rootPosition
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        public Quaternion rootRotation
        {
            get { return transform.rotation; }
            set { transform.rotation = value; }
        }

        /// <summary>A stable hash of a name (CRC-32 of its UTF-8 bytes).</summary>
        public static int StringToHash(string name)
        {
            int h = EngineCrc32.HashString(name);
            lock (knownNames)
            {
                if (name != null && !knownNames.ContainsKey(h))
                {
                    knownNames[h] = name;
                }
            }
            return h;
        }

        // The parameter tables belong to this animator. A member-wise copy (Instantiate) still points at the
        // original's tables, so they are copied on first use by the copy.
        void Own()
        {
            if (ReferenceEquals(m_Owner, this)) return;
            m_Floats = m_Floats != null ? new Dictionary<int, float>(m_Floats) : new Dictionary<int, float>();
            m_Ints = m_Ints != null ? new Dictionary<int, int>(m_Ints) : new Dictionary<int, int>();
            m_Bools = m_Bools != null ? new Dictionary<int, bool>(m_Bools) : new Dictionary<int, bool>();
            m_StateTags = m_StateTags != null ? new Dictionary<int, string>(m_StateTags) : new Dictionary<int, string>();
            m_StateLengths = m_StateLengths != null ? new Dictionary<int, float>(m_StateLengths) : new Dictionary<int, float>();
            m_StateSpeedParameters = m_StateSpeedParameters != null ? new Dictionary<int, string>(m_StateSpeedParameters) : new Dictionary<int, string>();
            m_Owner = this;
        }

        // --- parameters -----------------------------------------------------------------------

        public void SetFloat(string name, float value) { SetFloat(StringToHash(name), value); }

        public void SetFloat(string name, float value, float dampTime, float deltaTime) { SetFloat(StringToHash(name), value, dampTime, deltaTime); }

        /// <summary>
        /// A parameter name that was never set is created on the spot, and the getters below answer
        /// 0 or false for it with no warning; Unity knows only the controller's own parameters and
        /// logs a warning for an unknown one.
        /// </summary>
        public void SetFloat(int id, float value)
        {
            Own();
            m_Floats[id] = value;
        }

        public void SetFloat(int id, float value, float dampTime, float deltaTime)
        {
            Own();
            if (dampTime <= 0f)
            {
                m_Floats[id] = value;
                return;
            }
            // Unity damps the value toward the target over dampTime, but this stub takes one
            // linear step of the fraction deltaTime / dampTime, capped at 1: current 0, value 10,
            // deltaTime 0.1 and dampTime 0.5 give 2.
            float current;
            m_Floats.TryGetValue(id, out current);
            float k = Math.Min(1f, Math.Max(0f, deltaTime / dampTime));
            m_Floats[id] = current + (value - current) * k;
        }

        public float GetFloat(string name) { return GetFloat(StringToHash(name)); }

        public float GetFloat(int id)
        {
            Own();
            float v;
            return m_Floats.TryGetValue(id, out v) ? v : 0f;
        }

        public void SetBool(string name, bool value) { SetBool(StringToHash(name), value); }

        public void SetBool(int id, bool value)
        {
            Own();
            m_Bools[id] = value;
        }

        public bool GetBool(string name) { return GetBool(StringToHash(name)); }

        public bool GetBool(int id)
        {
            Own();
            bool v;
            return m_Bools.TryGetValue(id, out v) && v;
        }

        public void SetInteger(string name, int value) { SetInteger(StringToHash(name), value); }

        public void SetInteger(int id, int value)
        {
            Own();
            m_Ints[id] = value;
        }

        public int GetInteger(string name) { return GetInteger(StringToHash(name)); }

        public int GetInteger(int id)
        {
            Own();
            int v;
            return m_Ints.TryGetValue(id, out v) ? v : 0;
        }

        /// <summary>Sets the trigger; it stays set (GetBool answers true) until ResetTrigger, as nothing consumes it.</summary>
        public void SetTrigger(string name) { SetTrigger(StringToHash(name)); }

        public void SetTrigger(int id)
        {
            Own();
            m_Bools[id] = true;
        }

        public void ResetTrigger(string name) { ResetTrigger(StringToHash(name)); }

        public void ResetTrigger(int id)
        {
            Own();
            m_Bools[id] = false;
        }

        /// <summary>
        /// Always false here; in Unity it is true when an animation curve drives the parameter.
        /// </summary>
        public bool IsParameterControlledByCurve(string name)
        {
            return false;
        }

        public bool IsParameterControlledByCurve(int id)
        {
            return false;
        }

        // --- states ---------------------------------------------------------------------------

        /// <summary>Host side: gives a state a tag (IsTag / tagHash answer it while that state is current).</summary>
        internal void SetStateTag(string state, string tag)
        {
            Own();
            m_StateTags[StringToHash(state)] = tag;
        }

        /// <summary>Host side: gives a state a length in seconds (default 1).</summary>
        internal void SetStateLength(string state, float length)
        {
            Own();
            m_StateLengths[StringToHash(state)] = length;
        }

        /// <summary>Host side: the state's speed is multiplied by the float parameter (Unity's "Multiplier" parameter).</summary>
        internal void SetStateSpeedParameter(string state, string parameter)
        {
            Own();
            m_StateSpeedParameters[StringToHash(state)] = parameter;
        }

        /// <summary>Host side: the current state's short name, or null if only its hash is known.</summary>
        internal string CurrentStateName
        {
            get
            {
                string n;
                lock (knownNames)
                {
                    return knownNames.TryGetValue(m_StateHash, out n) ? n : null;
                }
            }
        }

        float StateLength(int hash)
        {
            Own();
            float len;
            return m_StateLengths.TryGetValue(hash, out len) && len > 0f ? len : 1f;
        }

        void SetState(int stateHash, float normalizedTime)
        {
            // Hash 0 keeps the current state (as Unity does); a full path "Layer.State" is reduced to its state.
            if (stateHash != 0)
            {
                string n;
                bool known;
                lock (knownNames)
                {
                    known = knownNames.TryGetValue(stateHash, out n);
                }
                if (known && n.IndexOf('.') >= 0)
                {
                    stateHash = StringToHash(n.Substring(n.LastIndexOf('.') + 1));
                }
                m_StateHash = stateHash;
            }
            if (!float.IsNegativeInfinity(normalizedTime))
            {
                m_NormalizedTime = normalizedTime;
            }
        }

        public void Play(string stateName) { Play(StringToHash(stateName), -1, float.NegativeInfinity); }

        public void Play(string stateName, int layer) { Play(StringToHash(stateName), layer, float.NegativeInfinity); }

        public void Play(string stateName, int layer, float normalizedTime) { Play(StringToHash(stateName), layer, normalizedTime); }

        public void Play(int stateNameHash) { Play(stateNameHash, -1, float.NegativeInfinity); }

        public void Play(int stateNameHash, int layer) { Play(stateNameHash, layer, float.NegativeInfinity); }

        /// <summary>Makes the state current. Without a normalized time a new state starts at 0 and the current one keeps its time.</summary>
        public void Play(int stateNameHash, int layer, float normalizedTime)
        {
            // layer is ignored, so the animator has one current state for all layers, where Unity
            // keeps one per layer.
            if (float.IsNegativeInfinity(normalizedTime) && stateNameHash != 0 && stateNameHash != m_StateHash)
            {
                normalizedTime = 0f;
            }
            SetState(stateNameHash, normalizedTime);
        }

        public void PlayInFixedTime(string stateName) { PlayInFixedTime(StringToHash(stateName), -1, float.NegativeInfinity); }

        public void PlayInFixedTime(string stateName, int layer, float fixedTime) { PlayInFixedTime(StringToHash(stateName), layer, fixedTime); }

        public void PlayInFixedTime(int stateNameHash, int layer, float fixedTime)
        {
            if (float.IsNegativeInfinity(fixedTime))
            {
                Play(stateNameHash, layer, fixedTime);
                return;
            }
            int target = stateNameHash != 0 ? stateNameHash : m_StateHash;
            Play(stateNameHash, layer, fixedTime / StateLength(target));
        }

        /// <summary>
        /// The transition duration is ignored and the state switches at once; Unity blends into it
        /// over that time.
        /// </summary>
        public void CrossFade(string stateName, float normalizedTransitionDuration) { Play(StringToHash(stateName), -1, float.NegativeInfinity); }

        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer) { Play(StringToHash(stateName), layer, float.NegativeInfinity); }

        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer, float normalizedTimeOffset) { Play(StringToHash(stateName), layer, normalizedTimeOffset); }

        public void CrossFade(int stateHashName, float normalizedTransitionDuration) { Play(stateHashName, -1, float.NegativeInfinity); }

        public void CrossFade(int stateHashName, float normalizedTransitionDuration, int layer, float normalizedTimeOffset) { Play(stateHashName, layer, normalizedTimeOffset); }

        public void CrossFadeInFixedTime(string stateName, float fixedTransitionDuration) { PlayInFixedTime(StringToHash(stateName), -1, float.NegativeInfinity); }

        public void CrossFadeInFixedTime(string stateName, float fixedTransitionDuration, int layer, float fixedTimeOffset) { PlayInFixedTime(StringToHash(stateName), layer, fixedTimeOffset); }

        public void CrossFadeInFixedTime(int stateHashName, float fixedTransitionDuration, int layer, float fixedTimeOffset) { PlayInFixedTime(stateHashName, layer, fixedTimeOffset); }

        /// <summary>
        /// layerIndex is ignored, speed is always 1 and loop is always false, where Unity reports
        /// the state's own speed and whether it loops.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            Own();
            AnimatorStateInfo info = new AnimatorStateInfo();
            info.m_Hash = m_StateHash;
            string n = CurrentStateName;
            info.m_FullPathHash = m_StateHash;
            string tag;
            info.m_TagHash = m_StateTags.TryGetValue(m_StateHash, out tag) ? StringToHash(tag) : 0;
            info.m_NormalizedTime = m_NormalizedTime;
            info.m_Length = StateLength(m_StateHash);
            info.m_Speed = 1f;
            info.m_Loop = false;
            if (n != null)
            {
                // lets IsName("Base Layer.<state>") match too
                info.m_FullPathHash = StringToHash("Base Layer." + n);
            }
            return info;
        }

        /// <summary>Advances the current state by deltaTime (scaled by speed).</summary>
        public void Update(float deltaTime)
        {
            Advance(deltaTime);
        }

        void Advance(float deltaTime)
        {
            float len = StateLength(m_StateHash);
            string multiplier;
            float stateSpeed = m_StateSpeedParameters.TryGetValue(m_StateHash, out multiplier) ? GetFloat(multiplier) : 1f;
            m_NormalizedTime += speed * stateSpeed * deltaTime / len;
        }

        internal override void EngineTick(float deltaTime, float unscaledDeltaTime)
        {
            Advance(deltaTime);
        }
    }

    public enum AnimatorUpdateMode
    {
        Normal = 0,
        AnimatePhysics = 1,
        UnscaledTime = 2
    }

    /// <summary>The legacy Animation component: the clip playing by name.</summary>
    public class Animation : Behaviour
    {
        string m_Clip;
        bool m_Playing;

        /// <summary>
        /// Stays true until Stop, because nothing ends a clip here; in Unity it turns false when a
        /// clip that does not loop finishes.
        /// </summary>
        public bool isPlaying
        {
            get { return m_Playing; }
        }

        public bool IsPlaying(string name)
        {
            return m_Playing && m_Clip == name;
        }

        /// <summary>The name of the clip last played.</summary>
        internal string currentClip
        {
            get { return m_Clip; }
        }

        /// <summary>
        /// With no name this keeps whatever clip was last named (null at first); Unity plays the
        /// component's default clip.
        /// </summary>
        public bool Play()
        {
            m_Playing = true;
            return true;
        }

        /// <summary>
        /// Always true for any name; Unity returns false when the component has no clip of that
        /// name.
        /// </summary>
        public bool Play(string animation)
        {
            m_Clip = animation;
            m_Playing = true;
            return true;
        }

        public void CrossFade(string animation)
        {
            Play(animation);
        }

        public void CrossFade(string animation, float fadeLength)
        {
            Play(animation);
        }

        public void Stop()
        {
            m_Playing = false;
        }

        public void Stop(string name)
        {
            if (m_Clip == name)
            {
                m_Playing = false;
            }
        }
    }
}
