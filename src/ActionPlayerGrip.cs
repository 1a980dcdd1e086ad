/*
 * Turns the player's grip on and off on alternate calls, using the GetPlayerTran component on the
 * same object to find the player.
 */
using UnityEngine;



[AddComponentMenu("ActionSolid/ActionPlayerGrip")]
public class ActionPlayerGrip : ActionEvent
{

    #region 변수 선언

    GetPlayerTran thisEventObject;


    #endregion

    private void Awake()
    {
        thisEventObject = GetComponent<GetPlayerTran>();
    }
    public override void action()
    {
        Transform tempPlayer = thisEventObject.getPlayerTrans(this.GetComponent<Transform>());

        if (!isUseCheck)
        {
            tempPlayer.GetComponent<PlayerCtrl>().gripOn();
        }
        else
        {
            tempPlayer.GetComponent<PlayerCtrl>().gripOff();
        }

        // reCall is set on the first call and cleared only by reset, so after the first call every
        // call goes through reCallnextAction while isUseCheck keeps alternating the grip on and
        // off.
        if (!reCall)
        {
            isUseCheck = !isUseCheck;
            reCall = true;
            base.action();
        }
        else
        {
            isUseCheck = !isUseCheck;
            reCallnextAction();
        }

    }

    public override void reset()
    {
        isUseCheck = false;
        reCall = false;

        base.reset();
    }


}
