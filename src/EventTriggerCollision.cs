/*
 * When the assigned target transform collides with this object, this activates and unparents the
 * FracturedObject, explodes it at the target's position with force 10, and hides the target.
 */
using UnityEngine;
using DG.Tweening;

public class EventTriggerCollision : EventTrigger
{
    [SerializeField]private Transform target;
    [SerializeField]private FracturedObject target2;

    public override void closeTrigger()
    {
    }

    public override void resetTrigger()
    {
    }

    private void OnCollisionEnter(Collision coll)
    {
        if (coll.transform == target)
        {
            Debug.Log("타겟 들어옴");
            Debug.Log("타겟 떨어짐" + target2.name);
            target2.gameObject.SetActive(true);
            target2.transform.SetParent(null);
            target2.Explode(target.position, 10f);
            target.gameObject.SetActive(false);
        }
    }
}
