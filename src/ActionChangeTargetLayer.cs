using UnityEngine;

/// <summary>
/// 타겟이 변경될 시 레이어 변경해줌
/// </summary>

[AddComponentMenu("ActionSolid/Change/ActionChangeTargetLayer")]
public class ActionChangeTargetLayer : ActionEvent
{
    /// <summary>
    /// 바뀔 레이어 번호
    /// </summary>
    [SerializeField]
    private int changeLayer;

    /// <summary>
    /// 자식도 변경할것인지
    /// </summary>
    [SerializeField]
    bool changeChild;

    /// <summary>
    /// Reached through actionTarget rather than action, and it advances even when target is null.
    /// </summary>
    public override void actionTarget(Transform target)
    {
        if (target != null)
        {
            target.gameObject.SetLayer(changeLayer, changeChild);
        }
        else
        {
            Debug.Log("든것도 없으면서 뭘 바꾸라고!!");

        }
        base.action();
    }
}
