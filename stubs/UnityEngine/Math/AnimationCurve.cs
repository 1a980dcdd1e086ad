// Stand-in for the Unity engine (UnityEngine): AnimationCurve and Keyframe, a curve of keys evaluated by Hermite interpolation.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Serializable]
    public struct Keyframe
    {
        // Public fields (Unity shows these as properties) so that serialized data fills them by name.
        public float time;
        public float value;
        public float inTangent;
        public float outTangent;

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
            inTangent = 0f;
            outTangent = 0f;
        }

        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time;
            this.value = value;
            this.inTangent = inTangent;
            this.outTangent = outTangent;
        }
    }

    [Serializable]
    public class AnimationCurve : IEquatable<AnimationCurve>
    {
        // A public field here (a property in Unity) so that serialized data fills it; kept sorted by time.
        public Keyframe[] keys;

        public AnimationCurve()
        {
            keys = new Keyframe[0];
        }

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys == null ? new Keyframe[0] : (Keyframe[])keys.Clone();
            SortKeys();
        }

        public int length { get { return keys == null ? 0 : keys.Length; } }

        public Keyframe this[int index] { get { return keys[index]; } }

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            if (timeStart == timeEnd) return new AnimationCurve(new Keyframe(timeStart, valueStart));
            float tangent = (valueEnd - valueStart) / (timeEnd - timeStart);
            return new AnimationCurve(
                new Keyframe(timeStart, valueStart, 0f, tangent),
                new Keyframe(timeEnd, valueEnd, tangent, 0f));
        }

        public static AnimationCurve Constant(float timeStart, float timeEnd, float value)
        {
            return new AnimationCurve(
                new Keyframe(timeStart, value, 0f, 0f),
                new Keyframe(timeEnd, value, 0f, 0f));
        }

        // Before the first key and after the last the end values hold (Unity's default clamp).
        public float Evaluate(float time)
        {
            if (keys == null || keys.Length == 0) return 0f;
            Keyframe[] k = keys;
            if (!IsSorted(k))
            {
                k = (Keyframe[])k.Clone();
                Array.Sort(k, CompareTime);
            }
            if (k.Length == 1 || time <= k[0].time) return k[0].value;
            int last = k.Length - 1;
            if (time >= k[last].time) return k[last].value;

            int i = 0;
            while (i < last - 1 && time >= k[i + 1].time) i++;
            Keyframe a = k[i];
            Keyframe b = k[i + 1];
            float dt = b.time - a.time;
            if (dt <= 0f) return b.value;
            if (float.IsInfinity(a.outTangent) || float.IsInfinity(b.inTangent)) return a.value;

            float s = (time - a.time) / dt;
            float s2 = s * s;
            float s3 = s2 * s;
            float h00 = 2f * s3 - 3f * s2 + 1f;
            float h10 = s3 - 2f * s2 + s;
            float h01 = -2f * s3 + 3f * s2;
            float h11 = s3 - s2;
            return h00 * a.value + h10 * dt * a.outTangent + h01 * b.value + h11 * dt * b.inTangent;
        }

        /// <summary>
        /// The new key keeps tangents of 0 here, whereas Unity's AddKey(time, value) computes
        /// smooth tangents for it.
        /// </summary>
        public int AddKey(float time, float value)
        {
            return AddKey(new Keyframe(time, value));
        }

        // Returns the index of the new key, or -1 when a key already stands at that time.
        public int AddKey(Keyframe key)
        {
            List<Keyframe> list = new List<Keyframe>(keys ?? new Keyframe[0]);
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].time == key.time) return -1;
            }
            int index = 0;
            while (index < list.Count && list[index].time < key.time) index++;
            list.Insert(index, key);
            keys = list.ToArray();
            return index;
        }

        public bool Equals(AnimationCurve other)
        {
            if (ReferenceEquals(other, null)) return false;
            if (ReferenceEquals(this, other)) return true;
            if (length != other.length) return false;
            for (int i = 0; i < length; i++)
            {
                if (!keys[i].Equals(other.keys[i])) return false;
            }
            return true;
        }

        public override bool Equals(object o) { return Equals(o as AnimationCurve); }
        public override int GetHashCode() { return length; }

        private void SortKeys()
        {
            if (!IsSorted(keys)) Array.Sort(keys, CompareTime);
        }

        private static bool IsSorted(Keyframe[] k)
        {
            for (int i = 1; i < k.Length; i++)
            {
                if (k[i].time < k[i - 1].time) return false;
            }
            return true;
        }

        private static int CompareTime(Keyframe a, Keyframe b) { return a.time.CompareTo(b.time); }
    }
}
