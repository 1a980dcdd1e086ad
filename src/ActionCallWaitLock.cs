/*
 * Lets the chain through at most once per delayTime seconds; a call made while locked only logs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("ActionSolid/Call/ActionCallWaitLock")]
public class ActionCallWaitLock : ActionEvent
{ 
    [SerializeField][Tooltip("기다려야하는 시간 sec")] private float delayTime;
    [SerializeField][Tooltip("True일때만 액션이 실행\n대기시간지나면 자동으로 true")] private bool isCallOn = true; 
    public override void action()
    {
        if (isCallOn)
        {
            // The lock is set before base.action, so a re-entrant call from the following actions
            // is refused. The coroutine clears the lock after delayTime.
            isCallOn = false;
            StartCoroutine(wait());
            base.action();
        }
        else
        {
            Debug.Log("호출 대기중입니다.");
        }
    }

    IEnumerator wait()
    {
        yield return new WaitForSeconds(delayTime);
        isCallOn = true;
    }
}
