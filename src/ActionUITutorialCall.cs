/*
 * When fired, asks the UI scene manager to show tutorial entry callNum, with optional fade
 * callbacks, then continues the base action chain.
 */
using UnityEngine;

using UnityEngine.UI;
using DG.Tweening;

[AddComponentMenu("ActionSolid/UI/ActionUITutorialCall")]
public class ActionUITutorialCall : ActionEvent
{
    [SerializeField]
    int callNum;

    [SerializeField]
    [Tooltip("페이드인 시작할때 호출하는 콜백")]
    ActionEvent InStart;
    [SerializeField]
    [Tooltip("페이드인 완료되고 호출하는 콜백")]
    ActionEvent InEnd;
    [SerializeField]
    [Tooltip("페이드아웃 시작할때 호출하는 콜백")]
    ActionEvent OutStart;
    [SerializeField]
    [Tooltip("페이드아웃 완료되고 호출하는 콜백")]
    ActionEvent OutEnd;



    public override void action()
    {
        // Unlike the sibling UI actions, this one hands each callback over as a System.Action
        // bound to that ActionEvent's action method. An unassigned slot becomes a null delegate
        // rather than a delegate bound to a null target.
        UISceneManager.instens.setTutorialNum(callNum,
            InStart != null ? InStart.action : (System.Action)null,
            InEnd != null ? InEnd.action : (System.Action)null,
            OutStart != null ? OutStart.action : (System.Action)null,
            OutEnd != null ? OutEnd.action : (System.Action)null);
        base.action();
    }

}
