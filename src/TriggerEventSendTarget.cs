/*
 * Forwards each trigger enter, stay and exit to the matching callback from TriggerEventBase with
 * the other collider's transform, skipping any callback that is unset.
 */
using UnityEngine;

public class TriggerEventSendTarget : TriggerEventBase
{
    private void OnTriggerEnter(Collider other)
    {
        if (visibleEnter != null)
        {
            visibleEnter(other.transform);
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if (visibleStay != null)
        {
            visibleStay(other.transform);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (visibleExit != null)
        {
            visibleExit(other.transform);
        }
    }
}
