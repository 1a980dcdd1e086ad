/*
 * Sends each listed tag to the ResetActionTAG on its paired component, skipping components that
 * have none, then runs the chained actions.
 */
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("ActionSolid/Reset/ResetTargetAction")]
public class ActionResetTargetAction : ActionEvent
{
    [SerializeField]
    List<ComponentTAG> componentTag = new List<ComponentTAG>();

    public override void action()
    {
        for (int i = 0; i < componentTag.Count; i++)
        {
            ResetActionTAG inTag = componentTag[i].component.GetComponent<ResetActionTAG>();
            if (inTag != null)
            {
                inTag.sendTag(componentTag[i].tag);
            }
        }

        base.action();
    }
}
