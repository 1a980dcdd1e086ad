using System;
using UnityEngine;

/* Action 21
 * 순찰할 Patrol 설정하기
 */

[AddComponentMenu("ActionSolid/AI/ActionAIPatrolSet")]
public class ActionAIPatrolSet : ActionEvent
{
    /// <summary>
    /// 바꿀 모델
    /// </summary>
    [SerializeField]
    private GameObject aiModel;
    /// <summary>
    /// 순찰지
    /// </summary>
    [SerializeField]
    private Transform patrolTran;
    /// <summary>
    /// 순찰지에 도착하고 호출할 Action
    /// </summary>
    [SerializeField]
    private ActionEvent patrolAction;

    public override void action()
    {
        // A disabled or inactive component does nothing and does not continue the chain.
        if (!isActiveAndEnabled)
        {
            return;
        }

        // aiModel must carry a component that implements I_PatrolSet; a missing one throws here.
        aiModel.GetComponent<I_PatrolSet>().changePatrolTarget(patrolTran, patrolAction);
        base.action();
    }

}
