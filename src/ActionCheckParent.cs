/*
 * Continues the chain only when targetTran's direct parent is parentTran, and runs falseAction
 * otherwise.
 */
using UnityEngine;

[AddComponentMenu("ActionSolid/ActionCheckParent")]
public class ActionCheckParent : ActionEvent
{
    [SerializeField]
    PlayerBody IK;

    [SerializeField]
    bool isPlayerIK;

    [SerializeField]
    ActionEvent falseAction;

    [SerializeField]
    Transform parentTran;
 
    [SerializeField]
    Transform targetTran;

    bool isTargetPlayer;

    void firstSetting()
    {
        if (isPlayerIK)
        {
            // With isPlayerIK, the parent is fetched again on every call from the player's IK
            // model for the chosen body part.
            parentTran = GameManager.instens.getPlayerIKTranModel(IK);
        }
        else
        {
            if (parentTran == null)
            {
                parentTran = GameManager.instens.getPlayerTran();
            }
        }
        // A missing target defaults to the player. Once the target has come from the player, it is
        // fetched again on each call while it and the current player both exist.
        if (targetTran == null || (isTargetPlayer && targetTran  && GameManager.instens.getPlayerTran()))
        {
            isTargetPlayer = true;
            targetTran = GameManager.instens.getPlayerTran();
        }
    }

    public override void action()
    {
        firstSetting();
        
        // Only the immediate parent counts; a grandparent does not match.
        if (parentTran == targetTran.parent)
        {
            base.action();
        }
        else
        {
            if (falseAction)
                falseAction.action();
        }
    }
}
