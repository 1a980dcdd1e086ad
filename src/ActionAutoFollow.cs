/*
 * Starts a per-frame coroutine that eases followTran toward leaderTran's position, keeping each
 * axis flagged in xyzLock at followTran's own value, until stopFollow clears the loop flag. The
 * chained next actions run straight after the coroutine starts, not after the following ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ActionAutoFollow : ActionEvent
{
    [SerializeField]
    private Transform leaderTran;
    private Vector3 nextPos;
    [SerializeField]
    private Transform followTran;
    [SerializeField, Range(0f, 1f)]
    private float followSpeed;
    [SerializeField]
    private XYZ xyzLock;

    bool isFollow;

    public override void action()
    {
        StartCoroutine(followCor());
        base.action();
    }

    public void stopFollow()
    {
        isFollow = false;
    }

    IEnumerator followCor()
    {
        isFollow = true;

        while (isFollow)
        {
            nextPos = leaderTran.position;
            if (xyzLock.x)
            {
                nextPos.x = followTran.position.x;
            }
            if (xyzLock.y)
            {
                nextPos.y = followTran.position.y;
            }
            if (xyzLock.z)
            {
                nextPos.z = followTran.position.z;
            }
            // Lerp with a fixed fraction closes that share of the remaining gap each frame:
            // followSpeed 0.5 halves the distance per frame, 0 never moves and 1 snaps to the
            // leader.
            followTran.position = Vector3.Lerp(followTran.position, nextPos, followSpeed);
            yield return solidTooth.WaitFrame;
        }
    }
}
