/*
 * Alternately sets the MovePoint outline on outlineObjs and turns it off, flipping isUseCheck on
 * every call; the first call uses base.action, later ones reCallnextAction.
 */
using UnityEngine;
/// <summary>
/// 아웃라인 켜고 꺼주기
/// </summary>

 [AddComponentMenu("ActionSolid/Change/ActionChangeOutLine")]
public class ActionChangeOutLine : ActionEvent
{

    public Renderer[] outlineObjs;

    public override void action()
    {
        if (isUseCheck)
            MovePoint.instens.outLineOff();
        else
            if (outlineObjs != null)
            MovePoint.instens.setOutLine(outlineObjs);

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
}
