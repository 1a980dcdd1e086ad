/*
 * Runs the actions of every angle set whose type matches the follow camera's current angle type,
 * then always continues to the chained base action. Several sets sharing that type all fire, in
 * list order.
 */
using UnityEngine;

[AddComponentMenu("ActionSolid/ActionCheckCamAngle")]
public class ActionCheckCamAngle : ActionEvent {

    [SerializeField]
    private System.Collections.Generic.List<CamAngleActionSet> angleSet;

    public override void action()
    {
        if (angleSet != null)
        {
            for (int i = 0; i < angleSet.Count; i++)
            {
                if (FollowCam.instens.getAngleType() == angleSet[i].type)
                {
                    for (int j = 0; j < angleSet[i].actions.Count; j++)
                    {
                        angleSet[i].actions[j].action();
                    }
                }
            }
        }
        base.action();
    }
}
