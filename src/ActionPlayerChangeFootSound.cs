/*
 * Looks up the current player on every call and sets its ground type for footstep sounds, then
 * continues the chain.
 */
using UnityEngine;

[AddComponentMenu("ActionSolid/Player/ActionPlayerChangeFootSound")]
public class ActionPlayerChangeFootSound : ActionEvent
{
    [SerializeField]
    GroundType groundType;
    PlayerCtrl playerCtrl;

    public override void action()
    {
        playerCtrl = GameManager.instens.getPlayerTran().GetComponent<PlayerCtrl>();
        playerCtrl.changeGroundType(groundType);
        base.action();
    }
}
