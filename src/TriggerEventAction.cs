/*
 * Filters trigger enter, stay and exit events down to the listed targets, or to the player when
 * autoPlayerTargetsAdd is on. It keeps inTarget as the objects currently inside and forwards each
 * event to the matching action in checkType and to the visible callbacks from TriggerEventBase.
 * checkEnable holds one-shot flags (x enter, y stay, z exit): after firing, a handler either marks
 * its flag so it stays silent, or, when repeats are allowed but isMany is off, turns the collider
 * off. With TriggerType.Count, enter fires only for the first target in, and exit only when the
 * last one leaves.
 */
using System.Collections.Generic;
using UnityEngine;

public class TriggerEventAction : TriggerEventBase , GetPlayerTran
{
    [SerializeField]
    TriggerType triggerType;
    [SerializeField]
    bool isTargetAction;

    [SerializeField]
    [Tooltip("체크할 트리거 선택")]
    private checkTriggerType checkType;

    [SerializeField]
    [Tooltip("액션 이후 계속 체크하는지")]
    private bool isMany;

    [SerializeField]
    [Tooltip("타겟에 자동으로 플레이어를 추가하려면 체크")]
    private bool autoPlayerTargetsAdd;

    [SerializeField]
    [Tooltip("타겟들")]
    private List<Transform> targets = new List<Transform>();

    [SerializeField]
    List<TriggerSendInTarget> sendList;

    [SerializeField]
    List<Transform> inTarget = new List<Transform>();

    [SerializeField]
    private XYZ checkEnable = new XYZ();

    [Space(20)]
    [SerializeField]
    bool isDebug;

    private void Start()
    {
        // Hands the inTarget list to each entry of sendList once at start.
        if (sendList != null && sendList.Count > 0)
        {
            for (int i = 0; i < sendList.Count; i++)
            {
                sendList[i].setInTarget(inTarget);
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        
        // Each handler does nothing unless checkType switches its event on.
        if (!checkType.enter) return;
        if (targets != null)
        {
            // An object counts as a target if it is in the targets list, or if it is the player
            // from GameManager while autoPlayerTargetsAdd is set.
            if (targets.IndexOf(other.transform) != -1 || (autoPlayerTargetsAdd && other.transform == GameManager.instens.getPlayerTran()))
            {
                // Duplicates are skipped, so an object is listed once however often it enters.
                if (inTarget.IndexOf(other.transform) == -1)
                    inTarget.Add(other.transform);
                // For Count triggers, an entry while others are already inside returns here and
                // skips both the action and visibleEnter. For example, A enters (Count 1) and
                // fires; B enters (Count 2) and does not.
                if(triggerType == TriggerType.Count && inTarget.Count > 1)
                {
                    return;
                }
                if (checkType.actionEnter != null) {

                    // checkEnable.x blocks the enter action once it has fired with isManyEnter
                    // off.
                    if (!checkEnable.x) {
                        // If the action object also carries a TriggerSendInTarget, that component
                        // is told which transform triggered before the action runs.
                        TriggerSendInTarget send = checkType.actionEnter.GetComponent<TriggerSendInTarget>();
                        if (send != null)
                        {
                            send.setInTarget(other.transform);
                        }
                        // isTargetAction picks the call that receives the entering transform.
                        if (isTargetAction)
                            checkType.actionEnter.actionTarget(other.transform);
                        else
                            checkType.actionEnter.action();
                        
                    }
                    // With isManyEnter off, the enter flag is marked. With isManyEnter on and
                    // isMany off, the collider is switched off, ending all further trigger events
                    // on this object.
                    if (!checkType.isManyEnter) {
                        checkEnable.x = true;
                    }
                    else if(!isMany)
                    {
                        GetComponent<Collider>().enabled = false;
                    }

                }

                // Follows the same flag and collider rules as the enter action above, using
                // checkEnable.x and isManyEnter.
                if (visibleEnter != null)
                {
                    if (!checkEnable.x)
                    {
                        visibleEnter(other.transform);
                    }
                    if (!checkType.isManyEnter)
                    {
                        checkEnable.x = true;
                    }
                    else if (!isMany)
                    {
                        GetComponent<Collider>().enabled = false;
                    }
                }
            }
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if (!checkType.stay) return;
        if (targets != null)
        {
            if (targets.IndexOf(other.transform) != -1 || (autoPlayerTargetsAdd && other.transform == GameManager.instens.getPlayerTran()))
            {
                if (inTarget.IndexOf(other.transform) == -1)
                    inTarget.Add(other.transform);
                if (checkType.actionStay != null)
                {
                    // Logs on each stay call while a stay action is set, even after checkEnable.y
                    // blocks the action.
                    if (isDebug)
                    {
                        Debug.Log("접촉 지속 확인 액션 실행");
                    }
                    if (!checkEnable.y)
                    {
                        TriggerSendInTarget send = checkType.actionStay.GetComponent<TriggerSendInTarget>();
                        if (send != null)
                        {
                            send.setInTarget(other.transform);
                        }

                        if (isTargetAction)
                            checkType.actionStay.actionTarget(other.transform);
                        else
                            checkType.actionStay.action();

                    }
                    if (!checkType.isManyStay)
                    {
                        checkEnable.y = true;
                    }
                    else if (!isMany)
                    {
                        GetComponent<Collider>().enabled = false;
                    }

                }
                
                // The stay callback is gated by checkEnable.x and isManyEnter, not by the stay
                // settings.
                if (visibleStay != null)
                {
                    if (!checkEnable.x)
                    {
                        visibleStay(other.transform);
                    }
                    if (!checkType.isManyEnter)
                    {
                        checkEnable.x = true;
                    }
                    else if (!isMany)
                    {
                        GetComponent<Collider>().enabled = false;
                    }
                }
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (!checkType.exit) return;
        if (targets != null)
        {
            if (targets.IndexOf(other.transform) != -1 || (autoPlayerTargetsAdd && other.transform == GameManager.instens.getPlayerTran()))
            {
                // The target is removed before the Count check, so inTarget.Count is the number
                // still inside.
                if (inTarget.IndexOf(other.transform) != -1)
                    inTarget.Remove(other.transform);

                if (checkType.actionExit != null)
                {
                    // For Count triggers, the exit action and the visibleExit after it run only
                    // when the last target leaves. For example, with A and B inside, A leaving
                    // (Count 1) returns, and B leaving (Count 0) fires.
                    if (triggerType == TriggerType.Count && inTarget.Count > 0)
                    {
                        return;
                    }

                    if (!checkEnable.z)
                    {
                        TriggerSendInTarget send = checkType.actionExit.GetComponent<TriggerSendInTarget>();
                        if (send != null)
                        {
                            send.setInTarget(other.transform);
                        }

                        if (isTargetAction)
                            checkType.actionExit.actionTarget(other.transform);
                        else
                            checkType.actionExit.action();

                    }

                    if (!checkType.isManyExit)
                    {
                        checkEnable.z = true;
                    }
                    else if (!isMany)
                    {
                        GetComponent<Collider>().enabled = false;
                    }
                }

                // visibleExit is gated by checkEnable.x and isManyEnter, like the enter callback.
                if (visibleExit != null)
                {
                    if (!checkEnable.x)
                    {
                        visibleExit(other.transform);
                    }
                    if (!checkType.isManyEnter)
                    {
                        checkEnable.x = true;
                    }
                    else if (!isMany)
                    {
                        GetComponent<Collider>().enabled = false;
                    }
                }
            }
        }
    }

    public Transform getPlayerTrans(Transform gimmick) {
        if (autoPlayerTargetsAdd)
        {
            // Returns the player from the GameManager whenever autoPlayerTargetsAdd is on; the gimmick
            // argument is not used.
            return GameManager.instens.getPlayerTran();
        }

        // Without auto-add, no player transform is given.
        return null;
    }


    /// <summary>
    /// True when the transform is currently listed as inside.
    /// </summary>
    public bool checkInTarget(Transform checkTran)
    {
        return (inTarget.IndexOf(checkTran) == -1) ? false : true;
    }


    /// <summary>
    /// True when the player from GameManager is currently inside.
    /// </summary>
    public bool checkInPlayer()
    {
        return (inTarget.IndexOf(GameManager.instens.getPlayerTran()) == -1) ? false : true;
    }

    /// <summary>
    /// Returns the field itself, not a copy, so changes made by callers alter this trigger's
    /// tracking.
    /// </summary>
    public List<Transform> getInTarget()
    {
        return inTarget;
    }
}
