/*
 * Forwards a call to an SEventObject after an optional delay. action starts a coroutine that waits
 * delayTime seconds, calls actionCallSEvent with the chosen actionType, and only then continues
 * the chain through base.action. targetChange and playerChange can swap the target at runtime, and
 * both fall back to the object captured in Awake when the new transform has no SEventObject.
 */
using System.Collections;
using UnityEngine;

[AddComponentMenu("ActionSolid/Call/ActionCallSObjectCallAction")]
public class ActionCallSObjectCallAction : ActionEvent
{
    [SerializeField][Tooltip("함수 호출할 오브젝트")] private SEventObject    sObject;
    [SerializeField][Tooltip("호출할 함수 이름")]     private ActionType       actionType;
    [SerializeField][Tooltip("Delay Time을 줘야하는 경우")] private float delayTime;
    [SerializeField] private bool isDebug;
    /// <summary>
    /// Copy of the inspector-assigned target, taken in Awake and restored whenever a retarget finds
    /// no SEventObject.
    /// </summary>
    SEventObject rememberSObj;
    void Awake()
    {
        rememberSObj = sObject;
    }

    public override void action()
    {
        if (isDebug)
        {
            Debug.Log(CONTENTS + "actionType :  " +actionType.ToString());
        }
        StartCoroutine(fuctionCall());
    }

    IEnumerator fuctionCall()
    {
        if (isDebug)
        {
            Debug.Log("호출하려고 대기중" + delayTime);
        }
        yield return new WaitForSeconds(delayTime);
        sObject.actionCallSEvent(actionType);
        if (isDebug)
        {
            Debug.Log("호출합니다."+actionType.ToString());
        }
        // The next actions run only after the delayed call, so delayTime holds up the whole chain.
        // Even a zero delay suspends the coroutine until a later frame.
        base.action();
    }

    public override void targetChange(Transform target)
    {
        sObject = target.GetComponent<SEventObject>();
        if (sObject == null)
        {
            Debug.Log("Target 재설정에 실패하였습니다");
            sObject = rememberSObj;
        }
    }

    public override void playerChange(Transform target)
    {
        sObject = target.GetComponent<SEventObject>();
        if (sObject == null)
        {
            Debug.Log("Target 재설정에 실패하였습니다");
            sObject = rememberSObj;
        }
    }
}
