/*
 * Calls actionCall with callActionKind on the assigned StoryManagerBase, or on the one attached to
 * this object when none is assigned, and then continues the chain through base.action().
 */
using UnityEngine;

/* Action 29
 * Action Story의 action을 호출한다
 */

[AddComponentMenu("ActionSolid/ActionCallActionStory")]
public class ActionCallActionStory : ActionEvent
{
    /// <summary>
    /// 호출할 액션
    /// </summary>
    [SerializeField, Tooltip("호출할 액션")]
    private GimmickActionType callActionKind;
    /// <summary>
    /// 호출할 오브젝트
    /// </summary>
    [SerializeField, Tooltip("호출할 EventObject")]
    private StoryManagerBase storyManager;

    public override void action()
    {
        if (storyManager != null)
        {
            storyManager.GetComponent<StoryManagerBase>().actionCall(callActionKind);
        }
        else if (storyManager == null)
        {
            // This fallback needs a StoryManagerBase on the same object.
            GetComponent<StoryManagerBase>().actionCall(callActionKind);
        }
        base.action();
    }
}
