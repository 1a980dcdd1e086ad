using UnityEngine;

/// <summary>
/// AI나 플레이어 이동경로 변경
/// </summary>

[AddComponentMenu("ActionSolid/Change/ActionChangeMovingTarget")]
public class ActionChangeMovingTarget : ActionEvent
{
    /// <summary>
    /// 플레이어 이동
    /// </summary>
    [SerializeField]
    private ActionMoving mover;

    /// <summary>
    /// AI 이동
    /// </summary>
    [SerializeField]
    private ActionAIMoving moverAI;

    /// <summary>
    /// 바꿀 타겟
    /// </summary>
    [SerializeField]
    private Transform changeTarget;

    /// <summary>
    /// 이동 중 멈출 것인지
    /// </summary>
    [SerializeField]
    private bool isArrive;

    /// <summary>
    /// 목표점 거리에 상관없이 타겟을 가리킬 것인지
    /// </summary>
    [SerializeField]
    private bool isEnforcemen;

    public override void action()
    {
        // Either mover, both or neither may be set; each one that is set gets the same target and
        // flags.
        if(mover != null)
        mover.setTarget(changeTarget, isArrive, isEnforcemen);
        if(moverAI != null)
        moverAI.setTarget(changeTarget, isArrive, isEnforcemen);
        base.action();
    }
}
