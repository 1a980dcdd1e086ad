/*
 * Sets isKinematic on each listed object's Rigidbody to isUseCheck, then flips isUseCheck so the
 * next run sets the opposite value.
 */
using UnityEngine;

[AddComponentMenu("ActionSolid/ActionRigidKinematicOn")]
public class ActionRigidKinematicOn : ActionEvent
{
    [SerializeField]
    GameObjectParent[] rigidbodys;

    bool rememberKinematicOn;

    private void Awake()
    {
        rememberKinematicOn = isUseCheck;
    }

    public override void action()
    {
        Debug.Log("떨어트릴 준비");
        for (int i = 0; i < rigidbodys.Length; i++)
        {
            if (rigidbodys[i].GetComponent<Rigidbody>())
            {
                rigidbodys[i].GetComponent<Rigidbody>().isKinematic = isUseCheck;
            }
        }
        // The first run sets reCall and runs the chain normally; the next goes through
        // reCallnextAction, which reruns it only for rotation or recall styles and clears reCall,
        // so runs alternate between both paths.
        if (!reCall)
        {
            isUseCheck = !isUseCheck;
            reCall = true;
            base.action();
        }
        else
        {
            isUseCheck = !isUseCheck;
            reCallnextAction();
        }
    }

    public override void reset()
    {
        // Restores the starting kinematic value and clears reCall before the base reset, which can
        // still return early.
        isUseCheck = rememberKinematicOn;
        reCall = false;
        base.reset();
    }
}
