/*
 * Asks an AnimationManager to run the action tagged callActionTag, using the assigned aniManager
 * or, when none is set, the AnimationManager on this same object, and then continues the chain.
 */
using UnityEngine;

/* Action 25
 * AnimationManager에 있는 Action을 실행한다
 */

[AddComponentMenu("ActionSolid/ActionCallActionAni")]
public class ActionCallActionAni : ActionEvent
{
    /// <summary>
    /// 호출할 액션
    /// </summary>
    [SerializeField, Tooltip("호출할 액션")]
    private string callActionTag;
    /// <summary>
    /// 호출할 오브젝트
    /// </summary>
    [SerializeField, Tooltip("호출할 EventObject")]
    private AnimationManager aniManager;

    public override void action()
    {
        if (aniManager != null)
        {
            aniManager.GetComponent<AnimationManager>().actionCall(callActionTag);
        }
        else if (aniManager == null)
        {
            // This fallback needs an AnimationManager on the same object.
            GetComponent<AnimationManager>().actionCall(callActionTag);
        }
        base.action();
    }

}
