/*
 * Makes the player crouch under a ceiling, either as a timed crouch or as an on/off toggle across
 * two calls.
 */
using UnityEngine;

[AddComponentMenu("ActionSolid/ActionPlayerCeiling")]
public class ActionPlayerCeiling : ActionEvent
{
    [SerializeField]
    [Tooltip("숙였다가 일어나는 대기시간\n0 이하일 경우 재호출로 Ceiling 제거")]
    private float delayTime;

    PlayerCtrl playerCtrl;
    public override void action()
    {
        if (playerCtrl == null)
            playerCtrl = GameManager.instens.getPlayerTran().GetComponent<PlayerCtrl>();

        // With no delay, the first call turns the ceiling on, sets both flags and continues the
        // chain; the second call turns it off, clears both flags and continues through
        // reCallnextAction.
        if (delayTime <= 0)
        {
            if (!isUseCheck) {
                playerCtrl.ceilingOn();
            }
            else
            {
                playerCtrl.ceilingOff();
            }


            if (!reCall)
            {                
                reCall = true;
                isUseCheck = true;
                base.action();
            }
            else
            {
                isUseCheck = false;
                reCall = false;
                reCallnextAction();
            }
        }
        else
        {
            // A positive delay leaves the crouch-and-rise timing to PlayerCtrl and continues the
            // chain at once.
            playerCtrl.ceilingOnOff(delayTime);
            base.action();
        }
        
    }

    public override void reset()
    {


        base.reset();
    }
}
