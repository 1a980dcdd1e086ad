using System;
using UnityEngine;

/* Action 20
 * 주시 설정하기
 */

[AddComponentMenu("ActionSolid/AI/ActionAILookAtSet")]
public class ActionAILookAtSet : ActionEvent
{
    /// <summary>
    /// 바꿀 모델
    /// </summary>
    [SerializeField]
    private GameObject aiModel;
    /// <summary>
    /// 주시할 타겟
    /// </summary>
    [SerializeField]
    private Transform lookAtTarget;
    /// <summary>
    /// 주시하고 호출할 ActionEvent 거리 재서 호출해줌
    /// </summary>
    [SerializeField]
    private ActionEvent lookAtAction;

    public override void action()
    {
        // A disabled or inactive component does nothing and does not continue the chain.
        if (!isActiveAndEnabled)
        {
            return;
        }

        // aiModel must carry a component that implements I_LookAtSet; a missing one throws here.
        aiModel.GetComponent<I_LookAtSet>().lookAtTran(lookAtTarget, lookAtAction);

        base.action();
    }
}
