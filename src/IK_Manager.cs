/*
 * Gathers the ActionChangeCCDIK_Weight components on this same GameObject into tag and action
 * pairs at Start. Callers can then fire one by tag through ikAction. When chasing is on, Update
 * also copies a target's position every frame.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One tag paired with the IK weight action it triggers.
/// </summary>
[System.Serializable]
public class IK_ActionSet
{
    public string tag;
    public ActionChangeCCDIK_Weight actionIK;
}

public class IK_Manager : GameObjectParent
{
    [SerializeField]
    bool isChase;
    [SerializeField]
    Transform followTarget;
    [SerializeField]
    List<IK_ActionSet> actionSets;

    void Start()
    {
        if (followTarget == null)
        {
            // Chasing is switched off without a target so Update never reads a missing transform.
            isChase = false;
            Debug.Log("타겟이 비었습니다 못씀");
        }
        setIKAction();
    }

    void setIKAction()
    {
        // Replaces any inspector list with the components actually attached, in GetComponents
        // order.
        actionSets = new List<IK_ActionSet>();
        ActionChangeCCDIK_Weight[] ikActions = GetComponents<ActionChangeCCDIK_Weight>();
        for (int i = 0; i < ikActions.Length; i++)
        {
            IK_ActionSet actionSet = new IK_ActionSet();
            actionSet.tag = ikActions[i].tagIK;
            actionSet.actionIK = ikActions[i];
            actionSets.Add(actionSet);
        }
    }

    public bool ikAction(string tag)
    {
        // The first entry whose tag matches runs and the method returns true; later duplicates are
        // ignored, and false means no entry matched.
        for (int i = 0; i < actionSets.Count; i++)
        {
            if (actionSets[i].tag == tag)
            {
                actionSets[i].actionIK.action();
                return true;
            }
        }
        return false;
    }

    void Update()
    {
        if (isChase)
        {
            // Only position is copied; rotation and scale stay this object's own.
            transform.position = followTarget.position;
        }
    }
}
