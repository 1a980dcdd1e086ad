/*
 * When fired, asks the UI scene manager to start the stage screen for the chosen stage, passing
 * four optional ActionEvent callbacks for the start and end of fade-in and fade-out, then
 * continues the base action chain.
 */
using UnityEngine;

[AddComponentMenu("ActionSolid/UI/ActionUIStageStartCall")]
public class ActionUIStageStartCall : ActionEvent
{
    [SerializeField]
    StageNum stage;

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
        // The callbacks go through as ActionEvent objects, so any unassigned slot reaches the
        // manager as null.
        UISceneManager.instens.setStageStartNum(stage, callBackActionFadeInStart,
            callBackActionFadeInEnd, callBackActionFadeOutStart, callBackActionFadeOutEnd);
        base.action();
    }

}
