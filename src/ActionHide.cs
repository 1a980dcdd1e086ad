/*
 * Sets the hidden flag of the ScorpionCtrl on whatever MovePoint reports as ridden to this
 * action's isUseCheck, then runs the chain.
 */
using UnityEngine;

[AddComponentMenu("ActionSolid/ActionHide")]
public class ActionHide : ActionEvent
{
    [SerializeField, Tooltip("전갈 컨트롤러")]
    ScorpionCtrl scorpionCtrl;

    public override void action()
    {
        // Each run overwrites the inspector value with this lookup.
        scorpionCtrl = MovePoint.instens.getRide().GetComponent<ScorpionCtrl>();
        if (scorpionCtrl != null)
        {
            scorpionCtrl.isHide = isUseCheck;
        }
        base.action();
    }
}
