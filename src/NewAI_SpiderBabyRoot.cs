/*
 * Drives a small spider enemy through a state machine: changeState records nextState, stateCheke
 * applies it with entry actions, and stateCalc runs the current state. Without a target it rests
 * in Idle, then walks toward patrolTran, and falls back to Search and Idle. A PlayerCtrl entering
 * searchRayder becomes the chase target through playerSet, and once close the spider attacks with
 * a jump. The DeathJump path leaps off toward exitLookTran and drops with gravity, destroying
 * itself after seven seconds unless LandingGround brings it back; fire traps end it in Death.
 */
using System;
using UnityEngine;
using SolidLibray;

[RequireComponent(typeof(NavAgent))]
public class NewAI_SpiderBabyRoot : NewAI_RootMotion,I_PatrolSet,TrapCatch,I_BalanceTagDelay
{
    /// <summary>
    /// Shared timer; Idle, Attack, Search and Jump reset it on entry.
    /// </summary>
    float timeTemp = 0;
    [Header("Search")]
    [SerializeField][SolidName("서칭시간",false)] float searchTime = 3f;
    [SerializeField][SolidName("대기시간",false)] float idleWaitTime = 3f;
    [SerializeField][SolidName("추격보정스피드","x = 이동, y = 회전, z = 전체스피드",false)] Vector3 moveRotSpeed = new Vector3(1f,1f,2f);
    [Header("Attack")]
    [SerializeField][SolidName("공격 사거리",false)] float attckSolstice = 2f;
    [Header("Jump")]
    [SerializeField][SolidName("점프 사거리",false)] float jumpRange = 3f;
    [SerializeField][SolidName("점프 스피드",false)] float jumpSpeed = 3.5f;
    [SerializeField][SolidName("점프 최고점비율",0,1,false)] float jumpSolstice = 0.6f;
    Vector3 jumpStartPos;
    Vector3 jumpEndPos;

    [SerializeField] [SolidName(true)] Transform patrolTran;
    [SerializeField] [SolidName(true)] ActionEvent patrolAction;

    M_SpiderBabyState nowState;
    [SerializeField] [SolidName(true)] M_SpiderBabyState nextState;
    [SerializeField] [SolidName(true)] TriggerEventBase searchRayder;
    dispersePixels dust;
    /// <summary>
    /// Set on entering Attack and cleared on entering Move; while set, Move's stateCalc does
    /// nothing and playerSet does not request Move.
    /// </summary>
    bool isJump = false;

    

    [SerializeField] [SolidName(true)] Transform exitTran;
    [SerializeField] [SolidName(true)] Transform exitLookTran;
    [SerializeField] [SolidName(true)] ActionEvent exitAction;
    /// <summary>
    /// Set by DeathJump and cleared by LandingGround; while set, playerSet ignores new targets,
    /// Attack moves on to Jump and Jump ends by dropping with gravity.
    /// </summary>
    bool isExit = false;



    public override void init()
    {
        if (searchRayder != null)
        {
            searchRayder.setTriggerESE(rayderEnter, null, null);
        }
        dust = GetComponent<dispersePixels>();
        if (dust != null)
        {
            dust.enabled = false;
        }
    
        // lifeStart requests Search through lifeStartChild, and the Idle request right after
        // becomes the pending state. chaseTarget is cleared after Start assigned the player, so
        // the spider waits for the radar instead of chasing at once.
        lifeStart();
        changeState(M_SpiderBabyState.Idle);
        chaseTarget = null;
    }

    void rayderEnter(Transform target)
    {
        
        // Only objects with PlayerCtrl count, and only while alive; playerSet ignores the target
        // it already chases.
        if (target.GetComponent<PlayerCtrl>() && isLife)
        {
            playerSet(target);
        }
    }

    protected override void chaseInit()
    {

    }

    protected override void stateCalc()
    {
        switch (nowState)
        {
            case M_SpiderBabyState.None:
                break;
            case M_SpiderBabyState.Idle:
                ani_.SetFloat(forwardTag, 0, 0.1f, Time.deltaTime);
                ani_.SetFloat(turnTag, 0, 0.1f, Time.deltaTime);
                timeTemp += Time.deltaTime;
                // After idleWaitTime seconds standing still, Move is requested. Move with neither
                // chase nor patrolTran leaves the spider in place.
                if (idleWaitTime < timeTemp)
                {
                    changeState(M_SpiderBabyState.Move);
                }
                break;
            case M_SpiderBabyState.Move:
                if (isJump)
                    return;
                if (isChase)
                {
                    nextMovePos(chaseTarget.position);
                    moveAll(nextPosition,moveRotSpeed.x,moveRotSpeed.y,moveRotSpeed.z);
                    // Chasing uses the tunable moveRotSpeed factors and requests Attack once
                    // closer than attckSolstice.
                    if (targetDis <attckSolstice)
                    {
                        changeState(M_SpiderBabyState.Attack);
                    }
                }
                else if(patrolTran != null)
                {
                    nextMovePos(patrolTran.position);
                    moveAll(nextPosition,0.5f,0.5f,1f);
                    // Patrol runs at half factors; within 0.5 units of patrolTran it invokes
                    // patrolAction if one is set, otherwise it requests Search.
                    if(targetDis < 0.5f)
                    {
                        if(patrolAction != null)
                        {
                            patrolAction.action();
                        }
                        else
                        {
                            changeState(M_SpiderBabyState.Search);
                        }
                    }
                }
                break;
            case M_SpiderBabyState.Attack:
            case M_SpiderBabyState.DeathJump:
                // Attack and DeathJump share this branch: timeTemp grows ten times faster than
                // real time and feeds rotateTargetRotate while Turn follows nav steering. Only
                // with isExit set does it move on, requesting Jump once timeTemp passes 2, that is
                // after 0.2 seconds.
                timeTemp += Time.deltaTime *10f;
                solidTooth.rotateTargetRotate(chaseTarget, tran_, timeTemp);
                ani_.SetFloat(forwardTag, 0, 0.1f, Time.deltaTime);
                nextMovePos(chaseTarget.position);
                moveRot(nextPosition);
                if (timeTemp >2f && isExit)
                {
                    changeState(M_SpiderBabyState.Jump);
                }
                break;
            case M_SpiderBabyState.Search:
                ani_.SetFloat(forwardTag, 0, 0.1f, Time.deltaTime);
                ani_.SetFloat(turnTag, 0, 0.1f, Time.deltaTime);
                timeTemp += Time.deltaTime;
                if (searchTime < timeTemp)
                {
                    changeState(M_SpiderBabyState.Idle);
                }
                break;
            case M_SpiderBabyState.Jump:
                // timeTemp is the jump's lerp fraction, so a jump lasts 1/jumpSpeed seconds, about
                // 0.29 s at the default 3.5; Lerp clamps at 1, holding the body at jumpEndPos.
                timeTemp += Time.deltaTime * jumpSpeed;
                tran_.position = Vector3.Lerp(jumpStartPos, jumpEndPos, timeTemp);
                // An ordinary jump returns to Move on landing. An exit jump hands the body to
                // gravity, disables collider and nav agent, requests None and schedules
                // exitDestroy seven seconds later.
                if(!isExit && timeTemp >= 1)
                {
                    changeState(M_SpiderBabyState.Move);
                    ani_.SetTrigger("JumpOff");
                }
                else if(timeTemp >= 1)
                {
                    if (isExit)
                    {
                        GetComponent<Rigidbody>().useGravity = true;
                        GetComponent<Collider>().enabled = false;
                        nav_.RealNavAgent.enabled = false;
                        changeState(M_SpiderBabyState.None);
                        Invoke(nameof(exitDestroy), 7f);
                    }
                    ani_.SetTrigger("JumpOff");
                }
                break;
            case M_SpiderBabyState.Death:
                // If death comes mid-jump, the last jump from jumpStartPos to jumpEndPos is
                // finished at double speed.
                if (isJump)
                {
                    timeTemp += Time.deltaTime * jumpSpeed * 2f;
                    tran_.position = Vector3.Lerp(jumpStartPos, jumpEndPos, timeTemp);
                    if (timeTemp >= 1)
                    {
                        ani_.SetTrigger("JumpOff");
                    }
                }
                    break;
            default:
                break;
        }
    }

    public void patrolStop()
    {
        patrolTran = null;
        patrolAction = null;
    }
    protected override void stateCheke()
    {
        // Once Death has been applied, no further state change is accepted.
        if (nowState == nextState || nowState == M_SpiderBabyState.Death)
            return;
        nowState = nextState;
        switch (nowState)
        {
            case M_SpiderBabyState.None:
                break;
            case M_SpiderBabyState.Idle:
                timeTemp = 0;
                ani_.SetBool("Looking", false);
                ani_.SetFloat(forwardTag, 0);
                ani_.SetFloat(turnTag, 0);
                break;
            case M_SpiderBabyState.Move:
                ani_.SetBool("Looking", false);
                isJump = false;
                ani_.SetFloat(forwardTag, 0, 0.1f, Time.deltaTime);
                ani_.SetFloat(turnTag, 0, 0.1f, Time.deltaTime);
                break;
            case M_SpiderBabyState.Attack:
                timeTemp = 0;
                isJump = true;
                ani_.SetBool("Looking", false);
                ani_.SetTrigger("JumpOn");
                break;
            case M_SpiderBabyState.Search:
                timeTemp = 0;
                ani_.SetBool("Looking", true);
                break;
            case M_SpiderBabyState.Jump:
                ani_.SetFloat(forwardTag, 0);
                ani_.SetFloat(turnTag, 0);
                timeTemp = 0;
                jumpStartPos = tran_.position;
                // The body snaps to face its target and jumps jumpRange along its facing; an exit
                // jump faces exitLookTran and lands 2.5 units lower.
                if (isExit)
                {
                    solidTooth.lookAtTarget(tran_, exitLookTran);
                    jumpEndPos = jumpStartPos + tran_.forward * jumpRange + tran_.up * -2.5f;
                }
                else
                {
                    solidTooth.lookAtTarget(tran_, chaseTarget);
                    jumpEndPos = jumpStartPos + tran_.forward * jumpRange;
                }
                break;
            case M_SpiderBabyState.DeathJump:
                // isJump is cleared first so that playerSet requests Move toward exitTran. isExit
                // is set only afterwards, because playerSet ignores every target once it is set.
                // The spider then walks to exitTran, attacks and leaps across jumpRange.
                jumpRange = Vector3.Distance(exitTran.position, exitLookTran.position);//자폭 점프
                isJump = false;
                playerSet(exitTran);
                isExit = true;
                break;
            case M_SpiderBabyState.Death:
                GetComponent<Collider>().enabled = false;
                nav_.RealNavAgent.enabled = false;
                ani_.SetBool("Death", true);
                ani_.SetBool("Looking", false);
                break;
            default:
                break;
        }
    }

    public override void changeState(string nextStateStr)
    {
        changeState((M_SpiderBabyState)Enum.Parse(typeof(M_SpiderBabyState), nextStateStr));
    }

    public void changeState(M_SpiderBabyState nextStateEnum)
    {
        nextState = nextStateEnum;
    }

    protected override void lifeStartChild()
    {
        changeState(M_SpiderBabyState.Search);
    }

    protected override void lifeStopChild()
    {
        // Drops the body with gravity, disables collision and navigation and destroys the object
        // after seven seconds.
        GetComponent<Rigidbody>().useGravity = true;
        GetComponent<Collider>().enabled = false;
        nav_.RealNavAgent.enabled = false;
        changeState(M_SpiderBabyState.None);

        Destroy(gameObject,7f);
    }

    public void changePatrolTarget(Transform nextTran, ActionEvent nextAction)
    {
        patrolTran = nextTran;
        patrolAction = nextAction;
    }

    public void playerSet(Transform nextTarget)
    {
        if (nextTarget != chaseTarget && !isExit)
        {
            changeChaseTarget(nextTarget);
            if (!isJump)
            {
                changeState(M_SpiderBabyState.Move);
            }
            chaseStart();
        }
    }

    public void LandingGround()
    {
        // Cancels the pending exitDestroy, restores navigation and clears isExit so playerSet
        // accepts the player again, then chases the player in Move.
        CancelInvoke(nameof(exitDestroy));
        GetComponent<Rigidbody>().useGravity = false;
        nav_.RealNavAgent.enabled = true;
        isExit = false;

        playerSet(GameManager.instens.getPlayerTran());
        changeState(M_SpiderBabyState.Move);
    }

    private void exitDestroy()
    {
        Destroy(gameObject);
    }

    public void trapCatchAction(GameOverType tag, Transform dirForceTran = null)
    {
        // Only fire kills the spider; other trap types are ignored.
        if(tag == GameOverType.Fire)
        {
            changeState(M_SpiderBabyState.Death);
        }
    }

    /// <summary>
    /// baseSpeed sets moveSpeed, while moveSpeed, rotateSpeed and aniSpeed set the x, y and z
    /// factors that chasing passes to moveAll. The value arrives in the parameter named delay.
    /// </summary>
    public void setBalanceTagDelay(string tag, float delay)
    {
        switch (tag)
        {
            case "baseSpeed":
                moveSpeed = delay;
                break;
            case "moveSpeed":
                moveRotSpeed.x= delay;
                break;
            case "rotateSpeed":
                moveRotSpeed.y = delay;
                break;
            case "aniSpeed":
                moveRotSpeed.z = delay;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Reads the same keys as setBalanceTagDelay; an unknown key returns -1.
    /// </summary>
    public float getValue(string tag)
    {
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
            default:
                return -1;
        }
    }
}
