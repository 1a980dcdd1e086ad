/*
 * Switches an AI to the state named by stateName through I_AIStateChange, either on a passed
 * target or on the configured aiModel, and then continues the chain through base.action().
 */
using System;
using UnityEngine;

/* Action 19
 * AI 상태 변경
 */

[AddComponentMenu("ActionSolid/AI/ActionAIStateChange")]
public class ActionAIStateChange : ActionEvent
{
    [SerializeField]
    private GameObject aiModel;
    [SerializeField]
    private string stateName;
    public override void actionTarget(Transform target)
    {
        if (!isActiveAndEnabled)
        {
            return;
        }

        // A target without I_AIStateChange is skipped without error, and the chain still
        // continues.
        if (target.GetComponent<I_AIStateChange>() != null)
        {
            target.GetComponent<I_AIStateChange>().changeState(stateName);
        }

        base.action();
    }

    public override void action()
    {
        if (!isActiveAndEnabled)
        {
            return;
        }

        if (aiModel != null)
        {
            aiModel.GetComponent<I_AIStateChange>().changeState(stateName);
        }
        base.action();
    }
}
