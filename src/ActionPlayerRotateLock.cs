/*
 * Locks the player's rotation and unlocks it on alternate calls; the starting value of isUseCheck
 * picks the first direction.
 */
using UnityEngine;




[AddComponentMenu("ActionSolid/ActionPlayerRotateLock")]
public class ActionPlayerRotateLock : ActionEvent
{
    [SerializeField,Header("Use를 체크하면 회전 잠금을 해제합니다")]
    PlayerCtrl playerCtrl;

    void init()
    {
        if (playerCtrl == null)
            playerCtrl = GameManager.instens.getPlayerTran().GetComponent<PlayerCtrl>();
    }
    public override void action()
    {
        init();

        if (!isUseCheck)
        {
            playerCtrl.rotationLockOn();
        }
        else
        {
            playerCtrl.rotationLockOff();
        }

        // The first call continues the chain through base.action and the next through
        // reCallnextAction, with both flags flipping each time.
        if (!reCall)
        {
            reCall = true;
            isUseCheck = !isUseCheck;
            base.action();
        }
        else
        {
            reCall = false;
            isUseCheck = !isUseCheck;
            reCallnextAction();
        }
    }
}
