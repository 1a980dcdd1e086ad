/*
 * Holds three optional per-transform callbacks that subclasses call on enter, stay and exit;
 * setTriggerESE replaces all three, clearing any left out.
 */
using UnityEngine;

public class TriggerEventBase : MonoBehaviour
{
    public System.Action<Transform> visibleEnter;
    public System.Action<Transform> visibleStay;
    public System.Action<Transform> visibleExit;

    public void setTriggerESE(System.Action<Transform> enter, System.Action<Transform> stay = null, System.Action<Transform> exit = null) {
        visibleEnter = enter;
        visibleStay = stay;
        visibleExit = exit;
    }
}
