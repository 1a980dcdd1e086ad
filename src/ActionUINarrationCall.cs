/*
 * When fired, asks the UI scene manager to show narration entry scriptData, then continues with
 * the base action chain.
 */
using UnityEngine;

[AddComponentMenu("ActionSolid/UI/ActionUINarrationCall")]
public class ActionUINarrationCall : ActionEvent
{
    [SerializeField]
    int scriptData;

    [SerializeField]
    [Tooltip("페이드인 시작할때 호출하는 콜백")]
    ActionEvent callBackActionFadeInStart;
    [SerializeField]
    [Tooltip("페이드인 완료되고 호출하는 콜백")]
    ActionEvent callBackActionFadeInEnd;
    [SerializeField]
    [Tooltip("페이드아웃 시작할때 호출하는 콜백")]
    ActionEvent callBackActionFadeOutStart;
    [SerializeField]
    [Tooltip("페이드아웃 완료되고 호출하는 콜백")]
    ActionEvent callBackActionFadeOutEnd;



    public override void action()
    {
        // The four callbacks are passed as ActionEvent objects, and any of them may be left
        // unassigned in the inspector. The base action runs only after the request has been
        // queued.
        UISceneManager.instens.setNarractionNum(scriptData, callBackActionFadeInStart, callBackActionFadeInEnd, callBackActionFadeOutStart, callBackActionFadeOutEnd);
        base.action();
    }

}
