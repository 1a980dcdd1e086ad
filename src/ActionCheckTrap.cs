/*
 * Sends a trap catch with the configured game-over type to each target that carries a TrapCatch,
 * then continues the chain. Targets come from the inspector or through the TriggerSendInTarget
 * setters.
 */
using UnityEngine;

[AddComponentMenu("ActionSolid/Check/ActionCheckTrap")]
public class ActionCheckTrap : ActionEvent , TriggerSendInTarget
{
    [SerializeField]
    System.Collections.Generic.List<Transform> targets;

    [SerializeField]
    GameOverType tagTrap = GameOverType.Trap;

    public override void action()
    {
        if (targets != null && targets.Count > 0)
        {
            for (int i = 0; i < targets.Count; i++)
            {
                // Targets without a TrapCatch component are passed over.
                TrapCatch trap = targets[i].GetComponent<TrapCatch>();
                if (trap != null)
                {
                    trap.trapCatchAction(tagTrap,null);
                }
            }
        }

        base.action();
    }

    public void setInTarget(System.Collections.Generic.List<Transform> inTarget)
    {
        // Replaces the whole list with the caller's list reference, while the single-target
        // overload appends and creates the list if needed.
        targets = inTarget;
    }

    public void setInTarget(Transform inTarget)
    {
        if(targets == null)
            targets = new System.Collections.Generic.List<Transform>();
        targets.Add(inTarget);
    }
}
