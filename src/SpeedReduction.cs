/*
 * Serializable holder for one reduction factor, limited to 0 to 1 in the inspector.
 */
using UnityEngine;

[System.Serializable]
public class SpeedReduction
{
    [Range(0f, 1f)]
    public float reductionSpeed;
}
