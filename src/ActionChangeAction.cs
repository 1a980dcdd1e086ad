/*
 * Reassigns tagged actions on GameObjectParent targets, one tag and action per list entry, and
 * then continues the chain.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("ActionSolid/Change/ActionChangeAction")]
public class ActionChangeAction : ActionEvent
{
    [SerializeField] private List<ChangeActionSet> list;
    public override void action()
    {
        if (list == null || list.Count == 0)
        {
            Debug.Log("타겟 변경하게 없어요");
        }

        for (int i = 0; i < list.Count; i++)
        {
            list[i].target.changeAction(list[i].tag, list[i].action);
        }
        base.action();
    }
}

/// <summary>
/// Serialized entry saying which target gets which action under which tag.
/// </summary>
[Serializable]
class ChangeActionSet
{
    public string           tag;
    public ActionEvent      action;
    public GameObjectParent target;
}
