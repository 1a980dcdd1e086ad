/*
 * Runs trueAction when checkPlayer is the current player transform and falseAction otherwise, then
 * always runs the base action.
 */
using UnityEngine;

[AddComponentMenu("ActionSolid/Check/ActionCheckPlayer")]
public class ActionCheckPlayer : ActionEvent
{

    [SerializeField]
    Transform checkPlayer;

    [SerializeField]
    ActionEvent trueAction;

    [SerializeField]
    ActionEvent falseAction;

    public override void action()
    {
        if (trueAction != null && checkPlayer == GameManager.instens.getPlayerTran())
        {
            trueAction.action();
        }
        else
        {
            if (falseAction != null)
                falseAction.action();
        }
        base.action();
    }
}
