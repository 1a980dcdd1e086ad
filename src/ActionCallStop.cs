/*
 * Stops a list of other actions, each one at once or after its own delay, and then continues the
 * chain. base.action runs immediately, so stops that run in coroutines can land after the next
 * actions have already started.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("ActionSolid/Call/ActionCallStop")]
public class ActionCallStop : ActionEvent
{
    [SerializeField] List<ActionDelayCallSet> list = new List<ActionDelayCallSet>();

    public override void action()
    {
        for (int i = 0; i < list.Count; i++)
        {
            // A delay of zero or less stops the action within this call; a positive delay waits in
            // a coroutine on this component.
            if (list[i].delayTime > 0)
            {
                StartCoroutine(wait(list[i]));
            }
            else
            {
                list[i].action.actionStop();
            }
        }

        base.action();
    }

    IEnumerator wait(ActionDelayCallSet actionScript)
    {
        yield return new WaitForSeconds(actionScript.delayTime);
        actionScript.action.actionStop();
    }

    /// <summary>
    /// Inspector pair holding an action to stop and the seconds to wait before stopping it.
    /// </summary>
    [Serializable]
    class ActionDelayCallSet
    {
        public ActionEvent action;
        public float       delayTime;
    }
}
