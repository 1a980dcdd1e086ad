/*
 * Runs checkTriggerType actions for a PLAYER-tagged collider. The enter action runs on the first
 * entry, and on later entries only when isManyEnter is set. The stay action runs on every stay
 * callback while that player's PlayerCtrl reports it is not on the ground.
 */
using UnityEngine;
using DG.Tweening;

[RequireComponent(typeof(TestGizmo))]
public class EventTriggerChecker : EventTrigger
{
    private PlayerCtrl player;
    [SerializeField]private checkTriggerType checkTriggers;

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "PLAYER" && checkTriggers.enter)
        {
            // The PlayerCtrl is cached on the first entry and never cleared, which is how later
            // entries are told apart from the first.
            if(player == null)
            {
                player = other.GetComponent<PlayerCtrl>();
                checkTriggers.actionEnter.action();
                
            }
            else if(checkTriggers.isManyEnter)
            {
                checkTriggers.actionEnter.action();
            }
        }
    }
    
    private void OnTriggerStay(Collider other)
    {
        // player is only set on enter, so with enter off or before the first entry the collider's
        // PlayerCtrl is used instead.
        if(other.tag == "PLAYER" && checkTriggers.stay && !(player != null ? player : other.GetComponent<PlayerCtrl>()).onGround())
        {
            checkTriggers.actionStay.action();
        }
    }

    public override void closeTrigger()
    {

    }

    public override void resetTrigger()
    {
    }
}
