/*
 * Passes the received target unchanged to the base actionTarget.
 */
using UnityEngine;

[AddComponentMenu("ActionSolid/Send/ActionSendBezier")]
public class ActionSendBezier : ActionEvent
{
    [SerializeField]
    Transform throwTran;
    [SerializeField]
    Transform startPoint;

    Vector3 startVector;

    [SerializeField]
    bool isMovingAction;

    private void Awake()
    {
        
    }
    public override void actionTarget(Transform target)
    {
        if (isMovingAction)
        {

        }

        base.actionTarget(target);
    }

}
