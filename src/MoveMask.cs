/*
 * Small serializable data types. SelectObj wraps one GameObjectParent. MoveMask pairs a PointState
 * with a LayerMask and writes it into a static lookup that MovePoint's raycasts read, keyed by the
 * pointer's current state.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Playables;

[System.Serializable]
public class SelectObj
{
    public GameObjectParent target;

    public SelectObj(GameObjectParent target)
    {
        this.target = target;
    }
}

[System.Serializable]
public class MoveMask
{
    public PointState pointState;
    public LayerMask layer;

    /// <summary>
    /// Shared across all instances and scenes; MovePoint.Awake fills it from its masks list.
    /// </summary>
    public static Dictionary<PointState, LayerMask> maskList = new Dictionary<PointState, LayerMask>();

    public void setMoveMask()
    {
        // Adds or overwrites the entry, so when two masks name the same state the last one
        // registered wins.
        if (!maskList.ContainsKey(pointState))
        {
            maskList.Add(pointState, layer);
        }
        else
        {
            maskList[pointState] = layer;
        }
    }
}
