/*
 * Reacts to a trap only when the given GameOverType is listed in trapType. It breaks the
 * FracturedObject apart from the given transform's position with force 100, using this object's
 * transform when none is given, and then runs the optional ActionEvent.
 */
using System.Collections.Generic;
using UnityEngine;

public class TrapFractured : MonoBehaviour, TrapCatch
{
    public FracturedObject fractured;
    public ActionEvent Action;

    public List<GameOverType> trapType;

    public void trapCatchAction(GameOverType tag, Transform dirForceTran = null)
    {
        if (!trapType.Contains(tag))
        {
            return;
        }
        if (dirForceTran == null)
        {
            dirForceTran = this.transform;
        }

        if (fractured != null)
            fractured.Explode(dirForceTran.position, 100);

        if (Action != null)
        {
            Action.action();
        }
    }
}
