using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/* Action 28
 * Story Manager의 Action을 호출
 */

[AddComponentMenu("ActionSolid/ActionCallActionEvent")]
public class ActionCallActionEvent : ActionEvent
{
    /// <summary>
    /// action을 호출할때까지 기다리는 시간
    /// </summary>
    [SerializeField, Tooltip("action을 호출할때까지 대기시간")]
    private float delayTime;
    /// <summary>
    /// action을 호출할 타겟 오브젝트
    /// </summary>
    [SerializeField, Tooltip("action을 호출할 오브젝트\n설정안되있을경우 자신의 기믹으로 자동설정")]
    private StoryManagerBase storyManager;

    /// <summary>
    /// A negative delay is clamped to zero once, at load.
    /// </summary>
    private void Awake()
    {
        if(delayTime < 0)
        {
            Debug.Log("대기시간이 0보다 작아서는 안됨");
            delayTime = 0;
        }
    }

    public override void action()
    {
        // The chain continues only after the delay and the story manager call.
        StartCoroutine(wait());
    }

    /// <summary>
    /// 딜레이 시간만큼 기다리고 호출
    /// </summary>
    IEnumerator wait()
    {
        yield return new WaitForSeconds(delayTime);
        if(storyManager == null)
        {
            // The fallback is stored, so the lookup happens only once.
            storyManager = GetComponent<StoryManagerBase>();
        }
        storyManager.gimmickAction();
        base.action();
    }
}
