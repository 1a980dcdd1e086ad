/*
 * Toggles tagged animation actions on the AnimationManager of the same GameObject between their
 * before and after versions. For each entry it enables the chosen action, registers it under its
 * tag and disables the other one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("ActionSolid/Change/ActionChangeActionAni")]
public class ActionChangeActionAni : ActionEvent
{
    [SerializeField] [Tooltip("변경할 액션 묶음")]
    private List<ActionChangeAni> changeActions;

    private AnimationManager aniManager;
    void Awake()
    {
        aniManager = GetComponent<AnimationManager>();
    }

    public override void action()
    {
        // When isUseCheck is true the before actions are restored; when it is false the after
        // actions are installed.
        if (isUseCheck)
        {
            for (int i = 0; i < changeActions.Count; i++)
            {
                changeActions[i].beforeAction.enabled = true;
                aniManager.changeActionAni(changeActions[i].tag, changeActions[i].beforeAction);
                changeActions[i].afterAction.enabled = false;
            }
        }
        else
        {
            for (int i = 0; i < changeActions.Count; i++)
            {
                changeActions[i].afterAction.enabled = true;
                aniManager.changeActionAni(changeActions[i].tag, changeActions[i].afterAction);
                changeActions[i].beforeAction.enabled = false;
            }
        }

        // The first call runs the next actions once and sets isUseCheck, so the second call
        // restores the before actions. Later calls flip isUseCheck and go through
        // reCallnextAction, so the versions keep alternating.
        if (!reCall)
        {
            reCall = true;
            isUseCheck = true;
            base.action();
        }
        else
        {
            isUseCheck = !isUseCheck;
            reCallnextAction();
        }
    }

    /// <summary>
    /// Clearing isUseCheck makes the next call install the after actions again.
    /// </summary>
    public override void reset()
    {
        isUseCheck = false;
        base.reset();
    }
}

[Serializable]
public class ActionChangeAni
{
    [Tooltip("변경할 액션 태그")]                          public string tag;
    [Tooltip("기존 액션")]      public ActionEvent beforeAction;
    [Tooltip("변경할 액션")]      public ActionEvent afterAction;
}
