/*
 * Lets callers send a world destination for the implementer to move toward.
 */
using UnityEngine;

public interface SMove
{
    void SetDestinationMove(Vector3 target);
}
