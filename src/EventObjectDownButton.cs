/*
 * A pressable button built on the move box. Triggering locks input, parents the player to the
 * button and locks rotation, and two seconds later it moves the button by moveRange. On arrival it
 * hands off to the next gimmick if there is one; otherwise resetPlayerIK undoes those locks.
 */
using UnityEngine;

public class EventObjectDownButton : EventObjectMoveBox
{
    [SerializeField] public Vector3 moveRange = Vector3.zero;

    public override void resetGimmic()
    {
        resetMoveGimmic();
    }

    protected override void eventTriggerAction()
    {
        MovePoint.instens.inputLockOn();
        playerCtrl.transform.SetParent(transform);
        playerCtrl.rotationLockOn();
        // Invoked by name, so renaming movingPosSet breaks this delayed call.
        Invoke("movingPosSet", 2f);

    }

    public void movingPosSet()
    {
        // The target is the current position plus moveRange: at (1,2,3) with moveRange (0,-0.5,0),
        // the button goes to (1,1.5,3).
        moveBoxPosInput(new Vector3(transform.position.x + moveRange.x, transform.position.y + moveRange.y, transform.position.z + moveRange.z));


    }

    public override void moveBoxPosInput(Vector3 movePos)
    {
        if (!movingCheck)
        {
            movingCheck = true;
        }
        base.moveBoxPosInput(movePos);
        StartCoroutine(movingButton());
    }

    protected override void moveEnd()
    {
        if (nextGimmick != null)
        {
            nextGimmick.nextGimmickReady(this);
        }
        else
        {
            resetPlayerIK();
        }
    }


    public override void resetPlayerIK()
    {
        MovePoint.instens.inputLockOff();
        MovePoint.instens.onPlayer(transform);
        playerCtrl.rotationLockOff();
        playerCtrl.transform.SetParent(null);
    }
    protected override void selectCancleChild()
    {
        throw new System.NotImplementedException();
    }
}
