/*
 * Runs a spider that turns but never walks toward its target. init requests Sleep after lifeStart
 * and sets lockMove. When a radar sees a player, it requests Move, holding Forward at zero and
 * only turning toward the chase target. It enters Attack as soon as its heading is within
 * attackAngle. Patrol, Looking and Idle are timed through timeTemp, and patrol uses fixed speed
 * factors and a 0.5 arrival radius. State requests go to nextState and take effect when stateCheke
 * copies them into nowState.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using SolidLibray;

[RequireComponent(typeof(NavAgent))]
public class NewAI_SpiderRootSerch : NewAI_RootMotion, I_PatrolSet//AI 루트 모션 사용
{
    //체크용 변수
    private float timeTemp;
    #region 순찰 정의 영역
    [SerializeField, SolidName(true)] private Transform patrolTran;
    [SerializeField, SolidName(true)] private ActionEvent patrolAction;
    #endregion

    #region 기본 상태 영역
    private Boss_SpiderState nowState;
    /// <summary>
    /// Requested state; applied on the next stateCheke.
    /// </summary>
    [SerializeField, SolidName(true)] private Boss_SpiderState nextState;
    #endregion

    #region 정찰 range 영역
    [SerializeField, SolidName(true)] TriggerEventBase searchRayder;
    [SerializeField, SolidName(true)] TriggerEventBase vicinityTrigger;
    [SerializeField, SolidName("대기시간")] float idleWaitTime = 3f;//추격대상 발견시
    [SerializeField, SolidName("서칭시간")] float searchTime = 3f;//일정 간격만큼 돌아다니는 시간
    /// <summary>
    /// Half-width in degrees of the facing cone that starts Attack.
    /// </summary>
    [SerializeField, SolidName("공격 범위각도", 0, 180, "설정값 x 2 의 범위를 사용합니다")] float attackAngle = 3f;
    #endregion


    #region function
    public override void init()
    {
        //트리거 발동
        searchRayder.setTriggerESE(rayderEnter);
        // Both triggers send entering transforms to rayderEnter.
        vicinityTrigger.setTriggerESE(rayderEnter);
        lifeStart();
        //이동관련 금지
        lockMove = true;
        changeState(Boss_SpiderState.Sleep);
    }

    private void rayderEnter(Transform target)
    {
        Debug.Log("레이더에 들어온게 있습니다. : " + target.name);
        // Only objects with a PlayerCtrl start a chase.
        if (target.GetComponent<PlayerCtrl>())
        {
            playerSet(target);
        }
    }
    protected override void chaseInit()
    {
    }
    /// <summary>
    /// 현재 스테이트에 맞는 명령을 내림
    /// </summary>
    protected override void stateCalc()
    {
        switch (nowState)
        {
            case Boss_SpiderState.None:
                break;
            case Boss_SpiderState.Idle:
                ani_.SetFloat(forwardTag, 0f, 0.1f, Time.deltaTime);
                ani_.SetFloat(turnTag, 0f, 0.1f, Time.deltaTime);
                timeTemp += Time.deltaTime;
                if (idleWaitTime < timeTemp)
                {
                    changeState(Boss_SpiderState.Move);
                }
                break;
            case Boss_SpiderState.Move:
                //타겟 지정이 되어 잇거나 추격 시도 중이면
                if (isChase)
                {
                    //모든 계산
                    nextMovePos(chaseTarget.position);
                    //방향조정
                    moveRot(nextPosition);


                    // Forward is eased to zero on every Move frame, so chasing here is rotation
                    // only.
                    ani_.SetFloat(forwardTag, 0f, 0.1f, Time.deltaTime);//운동은 고정
                    moveSpeeder(2f);
                    //근방에 도착샷일 경우
                    if (solidTooth.absFloat(Mathf.DeltaAngle(tran_.eulerAngles.y, targetDir)) < attackAngle) //?! 사이에 도착했을때
                    {
                        // There is no distance test: Attack starts once the heading is within
                        // attackAngle of targetDir, for example 2 degrees off with the default 3.
                        changeState(Boss_SpiderState.Attack);
                    }
                }
                else if (patrolTran != null)
                {
                    nextMovePos(patrolTran.position);
                    // Patrol uses fixed factors of 0.5, 0.5 and 1 rather than inspector values.
                    moveAll(nextPosition, 0.5f, 0.5f, 1f);
                    // Arrival radius is 0.5; the arrival action runs on every frame within it
                    // unless it changes the state or target.
                    if (targetDis < 0.5f)
                    {
                        if (patrolAction != null)
                        {
                            patrolAction.action();
                        }
                        else
                        {
                            changeState(Boss_SpiderState.Looking);
                        }
                    }
                }
                // With no chase and no patrol point, Move does nothing this frame.
                break;
            // Attack only eases to a stop; no case here requests leaving it.
            case Boss_SpiderState.Attack:
                ani_.SetFloat(forwardTag, 0f, 0.1f, Time.deltaTime);
                ani_.SetFloat(turnTag, 0f, 0.1f, Time.deltaTime);
                break;
            // Sleep and WakeUp have no per-frame work; see their entry actions in stateCheke.
            case Boss_SpiderState.Sleep:
                break;
            case Boss_SpiderState.WakeUp:
                break;
            case Boss_SpiderState.Looking:
                ani_.SetFloat(forwardTag, 0f, 0.1f, Time.deltaTime);
                ani_.SetFloat(turnTag, 0f, 0.1f, Time.deltaTime);
                timeTemp += Time.deltaTime;
                // Looking returns to Idle once searchTime is passed, with a strict comparison.
                if (searchTime < timeTemp)
                {
                    changeState(Boss_SpiderState.Idle);
                }
                break;
        }
    }
    /// <summary>
    /// 스테이트의 변화를 체크
    /// </summary>
    protected override void stateCheke()
    {
        // The early return keeps entry actions to one run per transition.
        if (nowState == nextState)
        {
            return;
        }
        nowState = nextState;
        // EggMonney has no case in either switch, so a request for it only updates nowState.
        switch (nowState)
        {
            case Boss_SpiderState.None:
            case Boss_SpiderState.Idle:
                timeTemp = 0f;
                ani_.SetBool("Looking", false);
                ani_.SetFloat(forwardTag, 0f);
                ani_.SetFloat(turnTag, 0f);
                break;
            case Boss_SpiderState.Move:
                ani_.SetBool("Looking", false);
                ani_.SetBool("Sleep", false);
                ani_.SetFloat(forwardTag, 0, 0.1f, Time.deltaTime);
                ani_.SetFloat(turnTag, 0f, 0.1f, Time.deltaTime);
                break;
            case Boss_SpiderState.Attack:
                ani_.SetTrigger("Attack");
                ani_.SetBool("Looking", false);
                ani_.SetBool("Sleep", false);
                break;
            case Boss_SpiderState.Sleep:
                ani_.SetBool("Sleep", true);
                break;
            case Boss_SpiderState.WakeUp:
                // If the animator is asleep, only Sleep is cleared and the state stays WakeUp;
                // otherwise Looking is requested.
                if (ani_.GetBool("Sleep"))
                {
                    ani_.SetBool("Sleep", false);
                }
                else
                {
                    changeState(Boss_SpiderState.Looking);
                }
                break;
            case Boss_SpiderState.Looking:
                timeTemp = 0f;
                ani_.SetBool("Looking", true);
                break;
        }
    }
    /// <summary>
    /// 스테이트의 변화를 시킴
    /// </summary>
    public override void changeState(string nextStateStr)
    {
        // Enum.Parse throws for null or for a name that matches no Boss_SpiderState member.
        changeState((Boss_SpiderState)Enum.Parse(typeof(Boss_SpiderState), nextStateStr));
    }
    public void changeState(Boss_SpiderState nextStateEnum)
    {
        nextState = nextStateEnum;
    }
    protected override void lifeStartChild()
    {
        // Requests Sleep as well, so the spider starts asleep whichever path runs first.
        changeState(Boss_SpiderState.Sleep);
    }
    #endregion

    #region patrolSet
    /// <summary>
    /// 정찰 중간에 코드로 강제 정찰 변경하기 위해설정해주는 함수
    /// </summary>
    /// <param name="nextTran">변경 정찰 점</param>
    /// <param name="nextAction">변경 정찰 도착행동 지정 </param>
    public void changePatrolTarget(Transform nextTran, ActionEvent nextAction)
    {
        // Applies on the next Move frame; null stops patrolling.
        patrolTran = nextTran;
        patrolAction = nextAction;
    }
    #endregion 정찰 종료
    #region playerSet
    /// <summary>
    /// 플레이어를 찾았을때 추적시도, 설정을 체크하는 함수
    /// </summary>
    public void playerSet(Transform nextTarget)
    {
        // Sets the target, requests Move and starts the chase.
        changeChaseTarget(nextTarget);
        changeState(Boss_SpiderState.Move);
        chaseStart();
    }
    #endregion 플레이어 찾기 종료
}
