/*
 * Switches the player into or out of diving, chosen by isDive. Diving locks input, tells the
 * player controller reached through EventObject to dive, and frees this object's Rigidbody to move
 * and spin under physics. The other branch gets the controller through this object's
 * EventTriggerGate and ends diving.
 */
using UnityEngine;

[AddComponentMenu("ActionSolid/ActionDiving")]
public class ActionDiving : ActionEvent
{
    EventObject eventObject;

    [SerializeField]
    bool isDive;

    bool rememberIsDive;

    private void Awake()
    {
        eventObject = GetComponent<EventObject>();
        rememberIsDive = isDive;
    }

    public override void action()
    {
        if (isDive)
        {
            MovePoint.instens.inputLockOn();
            eventObject.getPlayerCtrl(eventObject).divingOn();
            Rigidbody rigid = eventObject.GetComponent<Rigidbody>();
            rigid.isKinematic = false;
            rigid.constraints = RigidbodyConstraints.None;
        }
        else
        {
            Debug.Log("임시적으로 작성한 부분입니다 추후 수정할 수 있습니다.");
            GetComponent<EventTriggerGate>().getPlayerCtrl(GetComponent<Transform>()).divingOff();
        }
        
        base.action();
    }

    public override void reset()
    {
        // Restores the inspector value of isDive saved in Awake.
        isDive = rememberIsDive;
        base.reset();
    }
}
