/*
 * Box trigger holding a contact flag: resetTrigger sets it, and closeTrigger or a PLAYER-tagged
 * collider leaving clears it.
 */
using UnityEngine;

public class EventTriggerBox : EventTrigger
{
    [Tooltip("트리거 접촉 확인")][SerializeField]private bool isTrigger;
    [SerializeField]private bool isDebug;
    private BoxCollider collider;
    [Tooltip("플레이어 접근 거리 확인 Ragne")][SerializeField]private float maxRange = 0.02f;

    void Awake()
    {
        // This Awake replaces the base one, so the parent EventObject lookup runs only because of
        // this call.
        base.Awake();
        collider = GetComponent<BoxCollider>();
    }

    public override void resetTrigger()
    {
        isTrigger = true;
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "PLAYER")
        {
            isTrigger = false;
        }
    }

    public override void closeTrigger()
    {
        isTrigger = false;
    }
}
