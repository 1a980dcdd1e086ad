using System;
using System.Collections.Generic;
using UnityEngine;

/* Action 34
 * 리스트 안에서 무작위 액션을 호출
 */

[AddComponentMenu("ActionSolid/Call/ActionCallRandom")]
public class ActionCallRandom : ActionEvent
{
    /// <summary>
    /// 무작위 호출 리스트
    /// </summary>
    [SerializeField]
    private List<ActionEvent> list = new List<ActionEvent>();

    public override void action()
    {
        // An empty list just continues the chain.
        if (list.Count > 0)
        {
            // The int overload of Random.Range excludes the maximum, so every index from 0 to
            // Count−1 can be picked.
            list[UnityEngine.Random.Range(0, list.Count)].action();
        }

        base.action();
    }
}
