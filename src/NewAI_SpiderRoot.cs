/*
 * Runs a spider enemy as a state machine over Boss_SpiderState. Triggers and outside calls only
 * write nextState. stateCheke copies it into nowState and runs that state's entry actions once,
 * and stateCalc does the per-frame work of nowState. In Move it follows the chase target while
 * isChase is set, switching to Attack when the target is within attackRange and the heading is
 * within attackAngle. Otherwise it walks to patrolTran. attackThrow flies a clone of
 * attackStartTran at the target, and named balance tags read and write the tuning fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using DG.Tweening;
using SolidLibray;

[RequireComponent(typeof(NavAgent))]
public class NewAI_SpiderRoot : NewAI_RootMotion,I_PatrolSet, I_BalanceTagDelay//AI 루트 모션 사용
{
    //체크용 변수
    private float timeTemp;
    #region 순찰 정의 영역
    /// <summary>
    /// Point walked toward in Move when not chasing; with no chase and no point, Move only eases
    /// the animator values to zero.
    /// </summary>
    [SerializeField,SolidName(true)] private Transform patrolTran;
    /// <summary>
    /// Runs on every Move frame while within 0.8 of patrolTran, unless it changes the state or
    /// target; when null the spider switches to Looking instead.
    /// </summary>
    [SerializeField,SolidName(true)] private ActionEvent patrolAction;
    #endregion

    #region 기본 상태 영역
    /// <summary>
    /// State whose per-frame logic stateCalc runs; only stateCheke assigns it, by copying
    /// nextState.
    /// </summary>
    private Boss_SpiderState nowState;
    /// <summary>
    /// Requested state; changeState writes it, and the change takes effect at the next stateCheke.
    /// </summary>
    [SerializeField, SolidName(true)] private Boss_SpiderState nextState;
    #endregion

    #region 정찰 range 영역
    /// <summary>
    /// Both radars pass entering transforms to rayderEnter; vicinityTrigger may be left unassigned.
    /// </summary>
    [SerializeField,SolidName(true)] TriggerEventBase searchRayder;
    [SerializeField,SolidName(true)] TriggerEventBase vicinityTrigger;
    /// <summary>
    /// Template that is cloned for every projectile, and its start point; attackThrow does nothing
    /// while it is null.
    /// </summary>
    [SerializeField] Transform attackStartTran;//공격시 시도하는 위치
    /// <summary>
    /// Switched on at the start of every throw; nothing in this class switches it off.
    /// </summary>
    [SerializeField] GameObject attackParticleMouse;
    /// <summary>
    /// Enabled on entering Move or WakeUp and disabled on entering Sleep.
    /// </summary>
    [SerializeField] MeshRenderer searchRenderer;
    /// <summary>
    /// Passed to moveAll as move, rotate and overall factors while patrolling; the balance tags
    /// moveSpeed, rotateSpeed and aniSpeed also read and write these.
    /// </summary>
    [SerializeField,SolidName("정찰보정스피드", "x = 이동, y = 회전, z = 전체스피드")] Vector3 moveRotSpeed = new Vector3(0.5f, 2f, 1f);
    [SerializeField, SolidName("대기시간")] float idleWaitTime = 3f;//추격대상 발견시
    [SerializeField, SolidName("서칭시간")] float searchTime = 3f;//일정 간격만큼 돌아다니는 시간
    [SerializeField, SolidName("알만지는 시간")] float eggRestoreTime = 2f;
    /// <summary>
    /// Half-width of the facing cone: with 3, Attack needs the heading within 3 degrees either side
    /// of targetDir, which makes a 6 degree cone.
    /// </summary>
    [SerializeField, SolidName("공격 범위각도", 0, 180, "설정값 x 2 의 범위를 사용합니다")] float attackAngle = 3f;
    [SerializeField, SolidName("공격 사거리", "공격을 시도하는 거리를 뜻함")] float attackRange = 7f;
    /// <summary>
    /// Progress grows by deltaTime / throwTime each frame, so 0.3 covers the full path in about 18
    /// frames at 60 fps.
    /// </summary>
    [SerializeField] float throwTime = 0.3f; //투사체 시간
    #endregion
    #region function
    /// <summary>
    /// searchRayder must be assigned here; the optional vicinityTrigger is hooked only when
    /// present, and lifeStart is called after both.
    /// </summary>
    public override void init()
    {
        //트리거 발동
        searchRayder.setTriggerESE(rayderEnter);
        if(vicinityTrigger != null)
            vicinityTrigger.setTriggerESE(rayderEnter);
        lifeStart();
    }

    /// <summary>
    /// Only objects that carry a PlayerCtrl start a chase; all others are only logged.
    /// </summary>
    private void rayderEnter(Transform target)
    {
        Debug.Log("레이더에 들어온게 있습니다. : "+target.name);
        if (target.GetComponent<PlayerCtrl>())
        {
            playerSet(target);
        }
    }
    /// <summary>
    /// Left empty, so no chase preparation happens in this class.
    /// </summary>
    protected override void chaseInit()
    {
    }
    /// <summary>
    /// 현재 스테이트에 맞는 명령을 내림
    /// </summary>
    protected override void stateCalc()
    {
        // Each case runs every frame while in its state; the timed states count up timeTemp and
        // request the next state once their limit is passed.
        switch (nowState)
        {
            case Boss_SpiderState.None:
                break;
            case Boss_SpiderState.Idle:
                // Damped SetFloat (0.1 s) eases Forward and Turn toward zero, so the blend settles
                // instead of snapping.
                ani_.SetFloat(forwardTag, 0f,0.1f, Time.deltaTime);
                ani_.SetFloat(turnTag, 0f, 0.1f, Time.deltaTime);
                timeTemp += Time.deltaTime;
                // Strict comparison: with idleWaitTime 3, Move is requested on the first frame the
                // total goes past 3 s.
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
                    //거리조정
                    if (targetDis > attackRange)
                    {
                        // Closes distance only while farther than attackRange (7 by default);
                        // inside that range forward is eased to zero, so the spider only turns.
                        movePos(nextPosition);
                    }
                    else
                    {
                        ani_.SetFloat(forwardTag, 0f,0.1f,Time.deltaTime);
                    }
                    moveSpeeder(2f);
                    //근방에 도착샷일 경우
                    if (targetDis <= attackRange && solidTooth.absFloat(Mathf.DeltaAngle(tran_.eulerAngles.y, targetDir)) < attackAngle) //?! 사이에 도착했을때
                    {
                        // Both tests must pass: at distance 5, being 2 degrees off targetDir gives
                        // Attack, but being 5 degrees off keeps turning when attackAngle is 3.
                        changeState(Boss_SpiderState.Attack);
                    }

                }
                else if (patrolTran != null)
                {
                    // Patrol movement when not chasing: heads for patrolTran using the
                    // moveRotSpeed factors.
                    nextMovePos(patrolTran.position);
                    moveAll(nextPosition, moveRotSpeed.x, moveRotSpeed.y, moveRotSpeed.z);
                    // Arrival radius is 0.8 units.
                    if(targetDis < 0.8f)
                    {
                        if(patrolAction != null)
                        {
                            patrolAction.action();
                        }
                        else
                        {
                            // With no arrival action, reaching the point starts a Looking pause.
                            changeState(Boss_SpiderState.Looking);
                        }
                    }
                }
                //추격대상 없음
                else
                {
                    // No chase and no patrol point: ease to a standstill.
                    ani_.SetFloat(turnTag, 0f, 0.1f, Time.deltaTime);
                    ani_.SetFloat(forwardTag, 0f, 0.1f, Time.deltaTime);
                }
                break;
            case Boss_SpiderState.Attack:
                // Attack only holds still, and no case requests a new state from here, so leaving
                // Attack needs a changeState call from elsewhere.
                ani_.SetFloat(forwardTag, 0f,0.1f,Time.deltaTime);
                ani_.SetFloat(turnTag, 0f, 0.1f, Time.deltaTime);
                break;
            // Sleep and WakeUp have no per-frame work; what they do happens in their entry actions
            // in stateCheke.
            case Boss_SpiderState.Sleep:
                break;
            case Boss_SpiderState.WakeUp:
                break;
            case Boss_SpiderState.Looking:
                ani_.SetFloat(forwardTag, 0f, 0.1f, Time.deltaTime);
                ani_.SetFloat(turnTag, 0f, 0.1f, Time.deltaTime);
                // Looking lasts searchTime, then Idle waits idleWaitTime before Move: with the
                // defaults, 3 + 3 s pass before the spider walks again.
                timeTemp += Time.deltaTime;
                if (searchTime < timeTemp)
                {
                    changeState(Boss_SpiderState.Idle);
                }
                break;
            case Boss_SpiderState.EggMonney:
                timeTemp += Time.deltaTime;
                // Uses >= where Idle and Looking use >; with eggRestoreTime 2, Idle is requested
                // once 2 s have passed.
                if (timeTemp >= eggRestoreTime)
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
        // The early return makes entry actions run only once for each transition, not on every
        // frame.
        if (nowState == nextState)
        {
            return;
        }
        nowState = nextState;
        switch (nowState)
        {
            // None and Idle share one entry: the timer resets, and the flags and blend values are
            // cleared at once, without damping.
            case Boss_SpiderState.None:
            case Boss_SpiderState.Idle:
                timeTemp = 0f;
                ani_.SetBool("Looking", false);
                ani_.SetBool("EggMonney", false);
                ani_.SetFloat(forwardTag, 0f);
                ani_.SetFloat(turnTag, 0f);
                break;
            case Boss_SpiderState.Move:
                // The radar visual is shown again whenever Move begins.
                if (searchRenderer != null)
                {
                    searchRenderer.enabled = true;
                }
                ani_.SetBool("Looking", false);
                ani_.SetBool("Sleep", false);
                ani_.SetBool("EggMonney", false);
                // Damped single-frame step toward zero, not an immediate reset.
                ani_.SetFloat(forwardTag, 0, 0.1f, Time.deltaTime);
                ani_.SetFloat(turnTag, 0f, 0.1f, Time.deltaTime);
                break;
            case Boss_SpiderState.Attack:
                // Attack is a trigger, so it fires once for each entry into this state.
                ani_.SetTrigger("Attack");
                ani_.SetBool("EggMonney", false);
                ani_.SetBool("Looking", false);
                ani_.SetBool("Sleep", false);
                break;
            case Boss_SpiderState.Sleep:
                if (searchRenderer != null)
                {
                    searchRenderer.enabled = false;
                }
                ani_.SetBool("Sleep",true);
                break;
            case Boss_SpiderState.WakeUp:
                if (searchRenderer != null)
                {
                    searchRenderer.enabled = true;
                }
                // If the animator is asleep, only the Sleep flag is cleared and the state stays
                // WakeUp; otherwise Looking is requested, and it applies at the next stateCheke.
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
            case Boss_SpiderState.EggMonney:
                timeTemp = 0f;
                ani_.SetBool("Looking",false);
                ani_.SetBool("Sleep", false);
                ani_.SetBool("EggMonney", true);
                break;
        }
    }
    /// <summary>
    /// 스테이트의 변화를 시킴
    /// </summary>
    public override void changeState(string nextStateStr)
    {
        // Enum.Parse throws ArgumentException for a name that matches no member and
        // ArgumentNullException for null.
        changeState((Boss_SpiderState)Enum.Parse(typeof(Boss_SpiderState), nextStateStr));
    }
    public void changeState(Boss_SpiderState nextStateEnum)
    {
        // Only records the request; stateCheke applies it later.
        nextState = nextStateEnum;
    }
    protected override void lifeStartChild()
    {
    }
    protected override void lookAtStart()
    {
        ani_.SetBool("Looking", false);
        ani_.SetBool("Sleep", false);
        ani_.SetBool("EggMonney", false);
    }
    protected override void lookAtChild()
    {
        // Turns only when neither chasing nor patrolling. It keeps its own height so the turn is
        // around Y alone, and DOTween runs the turn over 0.25 s.
        if (chaseTarget == null && patrolTran == null)
        {
            tran_.DOLookAt(new Vector3(lookAtTarget.position.x,tran_.position.y, lookAtTarget.position.z), 0.25f);
        }
    }

    public void attackThrow()
    {
        // Needs the template; the coroutine aims at whatever chaseTarget is at this moment.
        if (attackStartTran != null)
        {
            StartCoroutine(bulletThrow(chaseTarget));
        }
    }

    private IEnumerator bulletThrow(Transform target) 
    {
        attackParticleMouse.SetActive(true);
        // The clone is placed at the template's position, aimed at the target, detached from any
        // parent and shown.
        Transform bullet = Instantiate(attackStartTran.gameObject).GetComponent<Transform>();
        SpiderBullet bulletCom = bullet.GetComponent<SpiderBullet>();
        Vector3 startPos = attackStartTran.position;
        bullet.position = startPos;
        bullet.LookAt(target);
        bullet.SetParent(null);
        bullet.gameObject.SetActive(true);
        float tTemp = 0f;
        // The first leg runs to 85% of the path; the lerp uses the target's current position each
        // frame, so the projectile follows a moving target.
        while (tTemp <= 0.85f)
        {
            tTemp += Time.deltaTime / throwTime;
            bullet.position = Vector3.Lerp(startPos, target.position, tTemp);
            yield return solidTooth.WaitFrame;
        }

        // hitAction fires at 85% progress, before the projectile reaches the end.
        bulletCom.hitAction();

        // Finishes the path; tTemp may go slightly past 1, which Vector3.Lerp clamps.
        while (tTemp <= 1.0f)
        {
            tTemp += Time.deltaTime / throwTime;
            bullet.position = Vector3.Lerp(startPos, target.position, tTemp);
            yield return solidTooth.WaitFrame;
        }
            // On arrival, catches chaseTarget with GameOverType.Fire if it has a TrapCatch.
            var trapCall = chaseTarget.GetComponent<TrapCatch>();
            if (trapCall != null)
            {
                trapCall.trapCatchAction(GameOverType.Fire);
            }
    }
    #endregion

    #region patrolSet
    /// <summary>
    /// 정찰 중간에 코드로 강제 정찰 변경하기 위해설정해주는 함수
    /// </summary>
    /// <param name="nextTran">변경 정찰 점</param>
    /// <param name="nextAction">변경 정찰 도착행동 지정 </param>
    public void changePatrolTarget(Transform nextTran,ActionEvent nextAction)
    {
        // Applies on the next Move frame; a null nextTran stops patrolling.
        patrolTran = nextTran;
        patrolAction = nextAction;
    }
    #endregion
    #region playerSet
    /// <summary>
    /// 플레이어를 찾았을때 추적시도, 설정을 체크하는 함수
    /// </summary>
    public void playerSet(Transform nextTarget)
    {
        // Sets the target, requests Move and starts the chase, so Move follows the new target from
        // the next state check.
        changeChaseTarget(nextTarget);
        changeState(Boss_SpiderState.Move);
        chaseStart();
    }

    #endregion
    #region 밸런스태그
    public void setBalanceTagDelay(string tag, float delay)
    {
        // Uses delay as the new value of the tagged field; unknown tags are ignored.
        switch (tag)
        {
            case "baseSpeed":
                moveSpeed = delay;
                break;
            case "moveSpeed":
                moveRotSpeed.x = delay;
                break;
            case "rotateSpeed":
                moveRotSpeed.y = delay;
                break;
            case "aniSpeed":
                moveRotSpeed.z = delay;
                break;
            case "restoreTime":
                eggRestoreTime = delay;
                break;
            default:
                break;
        }
    }

    public float getValue(string tag)
    {
        // Reads the same fields as setBalanceTagDelay and returns -1 for an unknown tag.
        switch (tag)
        {
            case "baseSpeed":
                return moveSpeed;
            case "moveSpeed":
                return moveRotSpeed.x;
            case "rotateSpeed":
                return moveRotSpeed.y;
            case "aniSpeed":
                return moveRotSpeed.z;
            case "restoreTime":
                return eggRestoreTime;
            default:
                return -1f;
        }
    }
    #endregion
}
