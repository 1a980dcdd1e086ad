/*
 * ActionChange pairs a GimmickActionType with a before and an after action.
 * ActionChangeStoryAction passes each pair's after action to StoryManagerBase, or its before
 * action when isUseCheck is set. On the first call reCall is false, so isUseCheck becomes true and
 * base.action runs; later calls flip the flag and use reCallnextAction, alternating after and
 * before.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 스토리 액션 변경
/// </summary>

[System.Serializable]
public class ActionChange
{

    /// <summary>
    /// 변경할 객체 타입
    /// </summary>
    [Tooltip("변경할 액션 호출")]
    public GimmickActionType type;

    /// <summary>
    /// 이전 객체의 참조
    /// </summary>
    [Tooltip("기존 액션")]
    public ActionEvent beforeAction;

    /// <summary>
    /// 변경할 객체의 참조
    /// </summary>
    [Tooltip("변경할 액션")]
    public ActionEvent afterAction;
    
}

[AddComponentMenu("ActionSolid/Change/ActionChangeStoryAction")]
public class ActionChangeStoryAction : ActionEvent
{
    /// <summary>
    /// 변경할 액션 리스트
    /// </summary>
    [SerializeField]
    [Tooltip("변경할 액션 묶음")]    
    private List<ActionChange>  changeActions;
    private StoryManagerBase storyManager;
    void Awake()
    {
        // GetComponent only looks on this same GameObject, so the StoryManagerBase must sit here.
        storyManager = GetComponent<StoryManagerBase>();
    }
    public override void action()
    {
        if (isUseCheck)
        {
            for (int i = 0; i < changeActions.Count; i++)
            {
                storyManager.changeAction(changeActions[i].type, changeActions[i].beforeAction);
            }
        }
        else
        {
            for (int i = 0; i < changeActions.Count; i++)
            {
                storyManager.changeAction(changeActions[i].type, changeActions[i].afterAction);
            }
        }
        
        if (!reCall)
        {
            reCall = true;
            isUseCheck = true;
            base.action();
        }
        else
        {
            isUseCheck = !isUseCheck;
            reCallnextAction();
        }
      
    }
    public override void reset()
    {
        isUseCheck = false;
        base.reset();
    }

}
