/*
 * Resets the story through the StoryManagerBase on the same GameObject instead of passing on to a
 * following action.
 */
using UnityEngine;
[AddComponentMenu("ActionSolid/ActionCallStoryActionRESET")]
public class ActionCallStoryActionRESET : ActionEvent
{
    private void Awake()
    {
        // This only warns. action never calls base.action, so any next actions set here are not
        // run.
        if (wn != null && wn.Length > 0)
        {
            Debug.Log("리셋 액션에서는 다음 액션을 실행할수 없습니다");
        }
    }

    public override void action()
    {
        GetComponent<StoryManagerBase>().resetAction();
    }
}
