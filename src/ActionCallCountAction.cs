using System.Collections.Generic;
using UnityEngine;

/* ActionCall 30(+01)
 * 몇번 호출했는지 체크
 */

[AddComponentMenu("ActionSolid/Call/ActionCallCountAction")]
public class ActionCallCountAction : ActionEvent
{
    /// <summary>
    /// 몇번 호출했을때 call?
    /// 0보다 크면 호출시 초기화
    /// </summary>
    [SerializeField, Tooltip("0보다 크면 콜 횟수 초기화")]
    private int maxCount;
    /// <summary>
    /// 몇번 했는지
    /// </summary>
    [Header("읽기전용")]
    [SerializeField]
    private int callCount;
    /// <summary>
    /// 호출할 리스트 조건이 true 라면 호출
    /// </summary>
    [SerializeField]
    private List<CountActionCall> callList = new List<CountActionCall>();

    /// <summary>
    /// The counter goes up before the checks, so the first call is tested with a count of 1.
    /// </summary>
    public override void action()
    {
        bool callUse = false;
        callCount++;
        for (int i = 0; i < callList.Count; i++)
        {
            if (callList[i].isEnable && 
                solidTooth.checkRange(callList[i].checkType, callCount, callList[i].callNum, callList[i].callMin))
            {
                // An entry that is not marked isMany disables itself after it fires once.
                callList[i].isEnable = callList[i].isMany;
                callList[i].actionEvent.action();
                callUse = true;
            }
        }

        // The count wraps after the entries are checked, so an entry that matches maxCount still
        // fires before the reset.
        if (maxCount > 0 && callCount >= maxCount)
        {
            callCount = 0;
        }

        // The normal chain continues only when no entry fired, so a fired entry takes over the
        // flow.
        if (!callUse)
        {
            base.action();
        }
    }
}
