using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This keeps sending the agent to the target while it is farther away than range. The agent's own
/// stopping distance is swapped out while following.
/// </summary>
public class ActionAIFollowMove : ActionEvent
{
    /// <summary>
    /// 담당하는 네비게이션 에이전트
    /// </summary>
    [SerializeField]
    private NavAgent navAgent;
    /// <summary>
    /// 타겟
    /// </summary>
    [SerializeField]
    private Transform target;
    /// <summary>
    /// 따라가는 거리
    /// </summary>
    [SerializeField]
    private float range;
    /// <summary>
    /// 정지범위
    /// </summary>
    [SerializeField]
    private float stopRange;
    /// <summary>
    /// 예전 네비 정지범위
    /// </summary>
    private float rmbStopRange;
    /// <summary>
    /// 이동을 멈추는지
    /// </summary>
    [SerializeField]
    private bool isMoveStop;
    /// <summary>
    /// 실행중이라면 true
    /// </summary>
    [SerializeField]
    private bool isLife;

    /// <summary>
    /// action 실행
    /// </summary>
    public override void action()
    {
        // The agent's stopping distance is saved before it is overwritten, so that pauseFollow can
        // restore it.
        rmbStopRange = navAgent.RealNavAgent.stoppingDistance; // 예전

        navAgent.RealNavAgent.stoppingDistance = stopRange; // 현재

        StartCoroutine(followMove());
        // The chain continues at once, while following runs on until stopFollow is called.
        base.action();
    }

    /// <summary>
    /// 따라가는걸 완전히 종료
    /// </summary>
    public void stopFollow()
    {
        // The coroutine ends on its next check. The stopping distance is not restored here.
        isLife = false;
    }

    /// <summary>
    /// 따라가는걸 잠시 멈춤 AI 도 멈추도록 함
    /// </summary>
    public void pauseFollow()
    {
        navAgent.RealNavAgent.stoppingDistance = rmbStopRange;
        // Clearing the path stops the agent in place. Setting isMoveStop alone would let it finish
        // the path it already had.
        navAgent.ResetPath(); // 네비멈춤
        isMoveStop = true;
    }

    /// <summary>
    /// 멈췄던 FollowMove 재시작
    /// </summary>
    public void playFollow()
    {
        navAgent.RealNavAgent.stoppingDistance = stopRange;
        isMoveStop = false;
    }

    /// <summary>
    /// 따라가는 코루틴
    /// </summary>
    IEnumerator followMove()
    {
        isLife = true;
        while (isLife)
        {
            if (!isMoveStop)
            {
                float dis = Vector3.Distance(navAgent._transform.position, target.position);
                // A new destination is set only outside range, so inside range the agent keeps its
                // last path.
                if (dis > range)
                {
                    navAgent.SetDestination(target.position);
                }
            }
            yield return solidTooth.WaitFrame;
        }
    }
}
