/*
 * A switch that, when triggered, locks player input and starts a coroutine making the player look
 * at it. When its gimmick ends, it restores the player, turns on the next navigation and retags
 * itself "NULL".
 */
using UnityEngine;

public class EventObjectSwitchBox : EventObject
{
    protected override void eventTriggerAction()
    {
        //스위치가 말을 걸었을때
        MovePoint.instens.inputLockOn();
        StartCoroutine(lookAtMe(playerCtrl.transform));
    }

    public override void resetPlayerIK()
    {
        MovePoint.instens.onPlayer(transform);
        // The player is detached from any parent before being reset.
        playerCtrl.transform.SetParent(null);

        playerCtrl.resetPlayer(playerIKName(), true);
    }

    public override void resetGimmic()
    {

    }

    protected override void lookOnChild()
    {

    }

    protected override void nextGimmickReadyChild(EventObject eventObject)
    {
        Debug.Log("이 기믹은 해당 로직을 사용하지 않습니다.");
    }

    protected override bool endGimmickActionChild()
    {
        resetPlayerIK();
        nextNavOn();
        gameObject.tag = "NULL";
        return false;
    }

    protected override bool endGimmickActionChild(EventObject eventObject)
    {
        Debug.Log("이 기믹은 해당 로직을 사용하지 않습니다.");

        // Both end overloads take the same path.
        return endGimmickActionChild();
    }

    protected override void selectCancleChild()
    {
    }
}
