/*
 * Each call toggles isUseCheck between locking MovePoint input, optionally also stopping the
 * follow target, and undoing it, either by unlocking input alone when onlyLook is set or by
 * resetting the player; reset() restores the remembered state.
 */
using SolidLibray;
using UnityEngine;

[AddComponentMenu("ActionSolid/ActionMoveLock")]
public class ActionMoveLock : ActionEvent
{
    [SerializeField]
    [TooltipAttribute("입력정지 할때 이동도 정지할지")]
    bool isMoveStop;
    [SerializeField]
    [TooltipAttribute("입력잠금만 컨트롤할꺼면 체크")]
    bool onlyLook;
    [SerializeField]
    [TooltipAttribute("취소버튼을 없앨거면 체크")]
    bool isCloseBtnOff;

    public override void action()
    {
        if (!isUseCheck)
        {
            MovePoint.instens.inputLockOn();
            if (isMoveStop)
                MovePoint.instens.followObjStop(true);
        }
        else if (onlyLook)
        {
            MovePoint.instens.inputLockOff();
        }
        else
        {
            MovePoint.instens.resetPlayer(true, false, 0f, true);
        }

        if (isCloseBtnOff)
            GameManager.instens.gimmickCloseOff();

        // The first call runs the base action and sets reCall; later calls run reCallnextAction
        // instead, both after flipping isUseCheck.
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
        isUseCheck = rememberUseCheck;
        base.reset();
    }
}
