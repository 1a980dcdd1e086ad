using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/* ActionCall 37(+01)
 * 이벤트오브젝트가 Trigger일때 해당 트리거의 함수를 호출해준다
 * ex) ActionType5
 */

[AddComponentMenu("ActionSolid/ActionCallSendTargetFunction")]
public class ActionCallSendTargetFunction : ActionEvent
{
    //타겟의 함수 호출
    [SerializeField, Tooltip("호출할 함수 이름")]
    private string fuctionName;
    [SerializeField, Tooltip("Delay Time을 줘야하는 경우")]
    private float delayTime;

    /// <summary>
    /// 타겟의 함수 호출
    /// </summary>
    /// <param name="target"></param>
    public override void actionTarget(Transform target)
    {
        // The target must not be null; its GameObject is captured now and receives the message
        // after the delay.
        StartCoroutine(fuctionCall(target.gameObject));
    }

    /// <summary>
    /// 딜레이 타임 후 함수 호출
    /// </summary>
    IEnumerator fuctionCall(GameObject gameObject)
    {
        yield return new WaitForSeconds(delayTime);
        // If the target was destroyed during the delay, this call fails.
        gameObject.SendMessage(fuctionName);
        // The chain continues only after the message has been sent.
        base.action();
    }
}
