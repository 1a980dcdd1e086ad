/*
 * Target-filtered trigger that keeps the list of targets currently inside and runs the enter, stay
 * and exit actions of a checkTriggerType. Each action either receives the touching transform or is
 * called plainly. Per-phase latches in checkEnable and the isMany flags decide whether a phase
 * repeats, stops, or disables the collider. In Count mode the enter and exit actions fire only on
 * the first arrival and the last departure. Other components read membership through
 * checkInTarget, checkInPlayer and getInTarget.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Settings for each phase (enter, stay, exit): whether it is checked, whether it may repeat, and
/// the ActionEvent it runs.
/// </summary>
[System.Serializable]
public class checkTriggerType
{
    [Tooltip("Enter")]public bool enter;
    [Tooltip("들어올때 액션 계속 실행할지")]public bool isManyEnter;
    [Tooltip("타겟 접촉")]public ActionEvent actionEnter;
    [Tooltip("Stay")]public bool stay;
    [Tooltip("내부에 있으면 액션 계속 실행할지")]public bool isManyStay;
    [Tooltip("타겟 접촉중")]public ActionEvent actionStay;
    [Tooltip("Exit")]public bool exit;
    [Tooltip("나가고 액션 계속 실행할지")]public bool isManyExit;
    [Tooltip("타겟 접촉 해제")]public ActionEvent actionExit;
}

[RequireComponent(typeof(TestGizmo))]
public class EventTriggerDoor : EventTrigger,GetPlayerTran
{
    /// <summary>
    /// Transforms accepted as targets. When autoPlayerTargetsAdd is set, the GameManager's player
    /// is also accepted without being listed.
    /// </summary>
    [Tooltip("타겟들")]
    [SerializeField]
    private List<Transform> targets = new List<Transform>();
    /// <summary>
    /// Accepted transforms currently inside. Enter and stay add to it and only exit removes from
    /// it, so when exit is not checked the list never shrinks.
    /// </summary>
    [SerializeField]
    private List<Transform> inTarget = new List<Transform>();

    /// <summary>
    /// With TriggerType.Count, enter fires only while a single target is inside and exit only once
    /// none remain.
    /// </summary>
    [SerializeField]private TriggerType triggerType;
    [SerializeField]private bool isTargetAction;
    [Tooltip("체크할 트리거 선택")][SerializeField]private checkTriggerType checkType;
    [Tooltip("액션 이후 계속 체크하는지")][SerializeField]private bool isMany;
    /// <summary>
    /// Latches for enter (x), stay (y) and exit (z). Once a latch is true that phase's action no
    /// longer runs, and no method here sets a latch back to false.
    /// </summary>
    [SerializeField]private XYZ checkEnable = new XYZ();

    [Tooltip("타겟에 자동으로 플레이어를 추가하려면 체크")][SerializeField]private bool autoPlayerTargetsAdd;
    [SerializeField]private List<TriggerSendInTarget> sendList;

    [SpaceAttribute(20f)]
    [SerializeField]private bool isDebug;

    void Start()
    {
        if(autoPlayerTargetsAdd)
        {

        }
        // Each sendList entry receives the inTarget list once, before the base Start runs.
        if(sendList != null && sendList.Count > 0)
        {
            for(int a = 0; a < sendList.Count; a++)
            {
                sendList[a].setInTarget(inTarget);
            }
        }
        base.Start();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (!checkType.enter)
        {
            return;
        }
        if (targets != null)
        {
            // A collider counts if it is listed in targets, or if it is the player while
            // autoPlayerTargetsAdd is set.
            if (targets.IndexOf(other.transform) != -1 || (autoPlayerTargetsAdd && other.transform == GameManager.instens.getPlayerTran()))
            {
                // Adding only missing transforms keeps inTarget.Count equal to the number of
                // distinct targets inside.
                if (inTarget.IndexOf(other.transform) == -1)
                {
                    inTarget.Add(other.transform);
                }

                // Example: target A is inside and target B enters, so Count becomes 2 and this
                // returns without running the action or touching the latch.
                if (triggerType == TriggerType.Count && inTarget.Count > 1)
                {
                    return;
                }
                if (checkType.actionEnter != null)
                {
                    if(!checkEnable.x)
                    {
                        // A TriggerSendInTarget on the action's object is told which transform
                        // triggered, before the action runs.
                        TriggerSendInTarget send = checkType.actionEnter.GetComponent<TriggerSendInTarget>();
                        if(send != null)
                        {
                            send.setInTarget(other.transform);
                        }

                        if (isTargetAction)
                        {
                            checkType.actionEnter.actionTarget(other.transform);
                        }
                        else
                        {
                            checkType.actionEnter.action();
                        }
                    }

                    // When isManyEnter is off, the first enter sets the latch and later entries
                    // only update inTarget. When isManyEnter is on but isMany is off, the collider
                    // is disabled, which ends every later trigger callback. When both are on, the
                    // action repeats.
                    if(!checkType.isManyEnter)
                    {
                        checkEnable.x = true;
                    }
                    else if(!isMany)
                    {
                        GetComponent<Collider>().enabled = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Stay is called on each physics step while a target remains inside, so a repeating stay
    /// action runs every step. Count mode is not checked here.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        if (!checkType.stay)
        {
            return;
        }
        if (targets != null)
        {
            if (targets.IndexOf(other.transform) != -1 || (autoPlayerTargetsAdd && other.transform == GameManager.instens.getPlayerTran()))
            {
                if (inTarget.IndexOf(other.transform) == -1)
                {
                    inTarget.Add(other.transform);
                }
                if (checkType.actionStay != null)
                {
                    if(isDebug)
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
                        {
                            checkType.actionStay.actionTarget(other.transform);
                        }
                        else
                        {
                            checkType.actionStay.action();
                        }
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
            }
        }
    }

    /// <summary>
    /// The transform is removed before the Count check, so Count mode fires only when the list
    /// becomes empty. Example: A and B are inside, A leaves so Count is 1 and this returns, then B
    /// leaves so Count is 0 and the action runs.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        if (!checkType.exit)
        {
            return;
        }
        if (targets != null)
        {
            if (targets.IndexOf(other.transform) != -1 || (autoPlayerTargetsAdd && other.transform == GameManager.instens.getPlayerTran()))
            {
                if (inTarget.IndexOf(other.transform) != -1)
                {
                    inTarget.Remove(other.transform);
                }
                if (checkType.actionExit != null)
                {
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
                        {
                            checkType.actionExit.actionTarget(other.transform);
                        }
                        else
                        {
                            checkType.actionExit.action();
                        }
                    }

                    // Same latch and collider rules as enter, using isManyExit and checkEnable.z.
                    if (!checkType.isManyExit)
                    {
                        checkEnable.z = true;
                    }
                    else if (!isMany)
                    {
                        GetComponent<Collider>().enabled = false;
                    }
                }
            }
        }
    }

    public override void closeTrigger()
    {
    }

    public override void resetTrigger()
    {
    }

    /// <summary>
    /// Only defined for the auto-player case, where it returns the GameManager's player; otherwise
    /// null.
    /// </summary>
    public Transform getPlayerTrans(Transform gimmick)
    {
        if(autoPlayerTargetsAdd)
        {
            return GameManager.instens.getPlayerTran();
        }
        return null;
    }

    public bool checkInTarget(Transform checkTran)
    {
        return (inTarget.IndexOf(checkTran) == -1 ? false : true);
    }

    public bool checkInPlayer()
    {
        return (inTarget.IndexOf(GameManager.instens.getPlayerTran()) == -1 ? false : true);
    }

    /// <summary>
    /// Returns the field itself rather than a copy, so callers see later changes and can modify
    /// membership.
    /// </summary>
    public List<Transform> getInTarget()
    {
        return inTarget;
    }
}
