// Stand-in for the Unity engine (UnityEngine): LayerMask, a bit mask of the 32 layers.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) { return mask.value; }

        public static implicit operator LayerMask(int intVal)
        {
            LayerMask m;
            m.value = intVal;
            return m;
        }

        public override string ToString() { return value.ToString(); }
    }
}
