/*
 * When fired, tells the UI scene manager which stage comes next, then continues the chain.
 */
using DG.Tweening;
using UnityEngine;


[AddComponentMenu("ActionSolid/UI/ActionUISetStage")]
public class ActionUISetStage : ActionEvent
{
    [SerializeField]
    StageNum setNextStage;

    public override void action()
    {
        UISceneManager.instens.setNextStage(setNextStage);
        base.action();
    }
}
