/*
 * Delays the chain by delayTime seconds, with a call counter that cancels stale waits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("ActionSolid/ActionWait")]
public class ActionWait : ActionEvent
{
    [SerializeField] private bool    isBlock = false;
    [SerializeField][Tooltip("기다려야하는 시간 sec")] private float delayTime;

    /// <summary>
    /// Every call and every actionStop increments this counter. A waiting coroutine continues the
    /// chain only if the counter still equals the value it started with.
    /// </summary>
    [SerializeField] private int callCount;
    public override void action()
    {
        if (isBlock)
        {
            Debug.Log("Wait가 잠겨있습니다 / " +gameObject.name +" : "+CONTENTS);
            return;
        }

        if (Application.isPlaying)
        {
            callCount++;
            StartCoroutine(wait(callCount));
        }
        else
        {
            Debug.Log("게임이 실행중이지 않습니다");
        }
    }

    IEnumerator wait(int callCountUse)
    {
        yield return new WaitForSeconds(delayTime);
        // For example, with delayTime 1 and two calls 0.5 s apart, the first wait sees 2 instead
        // of 1 and drops out, so only the second wait continues the chain.
        if (callCount == callCountUse)
        {
            base.action();
        }
    }

    /// <summary>
    /// Cancels every pending wait without stopping any coroutine, because none of them will match
    /// the new count.
    /// </summary>
    public override void actionStop()
    {
        callCount++;
    }
}
