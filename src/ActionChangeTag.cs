/*
 * Assigns each entry's tag to its target, then calls base.action; a null list logs and returns
 * early without calling base.action.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 오브젝트 Tag 변경
/// </summary>

[AddComponentMenu("ActionSolid/Change/ActionChangeTag")]
public class ActionChangeTag : ActionEvent
{
    [SerializeField]
    List<ChangeActionSet> list;

    public override void action()
    {
        if(list == null)
        {
            Debug.Log("든것도 없으면서 뭘 바꾸라고!!");
            return;
        }
        for (int i = 0; i < list.Count; i++)
        {
            list[i].target.tag = list[i].tag;
        }
        base.action();
    }
}
