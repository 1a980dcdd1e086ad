/*
 * Forwards trigger enter, stay and exit to the inherited visible events with the other collider's
 * transform; events that are unset are skipped.
 */
using UnityEngine;

public class TriggerEventSendTrans : TriggerEventBase
{
    public void OnTriggerEnter(Collider other)
    {
        visibleEnter?.Invoke(other.transform);
    }

    public void OnTriggerStay(Collider other)
    {
        visibleStay?.Invoke(other.transform);

    }

    public void OnTriggerExit(Collider other)
    {
        visibleExit?.Invoke(other.transform);
    }
}
