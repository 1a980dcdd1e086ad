/*
 * Asks the EventObject on this object to cancel its selection, resetting its actions too if
 * isResetAction is set, then runs the chain.
 */
using UnityEngine;

[AddComponentMenu("ActionSolid/ActionSelectCancle")]
public class ActionSelectCancle : ActionEvent
{
    [SerializeField, Tooltip("기믹 선택을 해제시키면서 액션도 초기화 할지 선택")]
    bool isResetAction;

	public override void action (){

        GetComponent<EventObject>().selectCancle(isResetAction);
        Debug.Log("액션 발동");
        base.action();
	}
}
