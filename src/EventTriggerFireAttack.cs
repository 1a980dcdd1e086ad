/*
 * Checks for a PLAYER-tagged collider on enter but takes no action; reset and close do nothing.
 */
using UnityEngine;

public class EventTriggerFireAttack : EventTrigger
{
    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "PLAYER")
        {
        }
    }

    public override void closeTrigger()
    {
        
    }

    public override void resetTrigger()
    {
        
    }
}
