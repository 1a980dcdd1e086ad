/*
 * Runs a small scorpion enemy that walks patrol routes until it has a player target, then chases
 * the player and strikes inside attack range. Awake caches the ScorpionCtrl body and the
 * ActionAIMoving mover, remembers the starting set and point indices for patrolReStart, and counts
 * the sets. Each Update does one of three things. It holds while paused without a target. With a
 * target it steers toward the player and schedules the attackCall and attackReset pair. Otherwise,
 * once the body stops moving, it hands the next patrol point and its optional event to the mover.
 * Callbacks such as settingPlayer, removePlayer and OnPlayerThrow set or clear the player target
 * that switches between these modes.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using DG.Tweening;

[Serializable]
public class PatrolSet
{
    public string tag;

    public List<TransformActionSet> patrolPoints;
}

[RequireComponent(typeof(ActionAIMoving))]
public class AI_SmallScorpion : GameObjectParent
{

    /// <summary>
    /// Patrol follows patrolSet until a target appears; Chase acts only once a player target is set
    /// and otherwise stands still.
    /// </summary>
    public enum scorpionType
    {
        /// <summary>
        /// 정해진 곳을 돌아다니다가 기습
        /// </summary>
        Patrol,

        /// <summary>
        /// 주어진 조건 발생시 추적
        /// </summary>
        Chase
    }
    
    
    [SerializeField]
    private scorpionType type;


    [SerializeField]
    private ScorpionCtrl ctrlModel;

    [SerializeField]
    private float attackRange;

    #region 순찰파트
    //패트롤셋에서 사용하는 번호
    [SerializeField]
    private int usePatrolSetNum;
    /// <summary>
    /// Starting values are copied in Awake so patrolReStart can return to the configured set and
    /// point.
    /// </summary>
    private int rememberUsePatrolSetNum;
    //전체 패트롤 목록 갯수
    private int read_MaxPatrolSet;


   [SerializeField]
   [Tooltip("순찰 경로")]
   private List<PatrolSet> patrolSet;


    [SerializeField]
    private int read_PatrolNum;
    private int rememberRead_PatrolNum;
    //전체 패트롤 목록 갯수
    private int read_MaxPatrolNum;

    /// <summary>
    /// 디버그관련
    /// </summary>
    [SerializeField]
    private bool isPatrolRandom;

    #endregion

    [SerializeField]
    [Tooltip("읽기전용\n 플레이어를봤으면 값이 들어가있음")]
    private Transform playerTran;


    private Coroutine partolCoroutine;

    [SerializeField]
    private bool isPatrol;

    [SerializeField]
    private bool isPause;
    [SerializeField]
    private bool isAttack;

    private ActionAIMoving mover;
    [SerializeField]
    private bool isDebug;

    private void Awake()
    {
        if (ctrlModel == null)
            ctrlModel = GetComponent<ScorpionCtrl>();

        mover = GetComponent<ActionAIMoving>();
        mover.playerChange(transform);

        
        rememberUsePatrolSetNum = usePatrolSetNum;
        rememberRead_PatrolNum = read_PatrolNum;



        // Counted once here, so partrolSetChanger accepts only indices below the count seen at
        // Awake.
        read_MaxPatrolSet = patrolSet.Count;


        patrolStart();
    }

    public void patrolReStart()
    {
        usePatrolSetNum = rememberUsePatrolSetNum;
        read_PatrolNum = rememberRead_PatrolNum;
        isPatrol = true;

        patrolStart();
    }

    public void patrolStart()
    {
        
        switch (type)
        {
            case scorpionType.Patrol:

                // Without any route the point count stays 0, and Update's own Count check then
                // skips the patrol branch.
                if( patrolSet == null || patrolSet.Count == 0)
                {
                    Debug.Log("정찰 할 위치값이 없습니다");
                    break;
                }

                read_MaxPatrolNum = patrolSet[usePatrolSetNum].patrolPoints.Count;
                break;

            case scorpionType.Chase:
                break;
        }
        

    }

    private void OnEnable()
    {
        // Re-enabling resumes patrol with the body and the mover halted and clears any pause, but
        // keeps the current indices and any player target.
        isPatrol = true;
        ctrlModel.moveStop();
        mover.checkStop();
        startPatrol();
    }

    public void partrolSetChanger(int num)
    {
        // Only the upper bound is checked; a negative number throws. read_PatrolNum wraps to 0, as
        // in getPatrolNum, when it does not fit the new set.
        if(num < read_MaxPatrolSet)
        {
            usePatrolSetNum = num;
            read_MaxPatrolNum = patrolSet[usePatrolSetNum].patrolPoints.Count;
            if (read_PatrolNum >= read_MaxPatrolNum)
                read_PatrolNum = 0;
        }

    }

    #region 순찰관련

    /// <summary>
    /// A pause holds only while there is no player target; Update keeps chasing a player it has
    /// already seen.
    /// </summary>
    public void pausePatrol()
    {
        Debug.Log("전갈 작은거 일시정지 누가 호출하냐?");

        isPause = true;

    }

    public void startPatrol()
    {
        isPause = false;
    }

    /// <summary>
    /// Stops the patrol loop entirely; Update does nothing until patrolReStart or OnEnable sets
    /// isPatrol again.
    /// </summary>
    public void stopPatrol()
    {
        Debug.Log("멈춰라 전갈 그것이 너와 나의 연결고리");
        isPatrol = false;
        isPause = false;
        playerTran = null;
        ctrlModel.moveStop();
    }



    public void resetPlayerTarget()
    {
        playerTran = null;
        ctrlModel.moveStop();
    }

    public void OnPlayerThrow()
    {
        playerTran = GameManager.instens.getPlayerTran();
    }

    private void Update()
    {

        // A player target overrides the pause, so a paused scorpion that has seen the player still
        // chases.
        if (isPause && !playerTran)
        {
            if(isDebug)
                Debug.Log("일시중지 순찰 중");
            
            return;
        }

        // Nothing runs while patrol is stopped or the body reports it is not alive.
        if (isPatrol && ctrlModel.isLive)
        {
            switch (type)
            {
                case scorpionType.Patrol:

                    

                    if (playerTran && !isAttack)//플레이어가 발각 되었다면?! 그럼 행동 유형 변경시 그때그떄ㅐ 다르게 해도 됨되도록
                    {
                        // The destination is refreshed every frame so the path follows the moving
                        // player.
                        ctrlModel.SetDestination(playerTran.position);
                        
                        float dis = Vector3.Distance(transform.position, playerTran.position);
                    if (dis < attackRange)//공격 범위 돌입시 공격
                    {
                        // isAttack keeps this branch from firing again until attackReset clears
                        // it.
                        isAttack = true;
                        if(isDebug)
                            Debug.Log("공격하라!!!찌르기!");
                        ctrlModel.ResetPath();
                        Vector3 temp = playerTran.position;
                        temp.y = transform.position.y;
                        // The turn takes 0.3 s on the horizontal plane, with the target's height
                        // flattened to the scorpion's, and the cut is queued at 0.28 s, just
                        // before the turn finishes.
                        transform.DOLookAt(temp, 0.3f ).SetEase(Ease.Linear);
                            Invoke("attackCall", 0.28f);
                    }

                    }
                    else if (!ctrlModel.isMoveCheck() && patrolSet != null && patrolSet.Count > 0)
                    {
                        if (isDebug)
                            Debug.Log("새로운 순찰지 배정중");

                        // Reaching a point whose event nextPoint hands on pauses patrol until
                        // startPatrol or removePlayer clears it.
                        isPause = patrolSet[usePatrolSetNum].patrolPoints[read_PatrolNum].actionEvent != null && patrolSet[usePatrolSetNum].patrolPoints[read_PatrolNum].enable;

                        // nextPoint runs after isPause has been read because it may switch off the
                        // point's enable flag; reading the flag afterwards would miss a one-shot
                        // event.
                        nextPoint( patrolSet[usePatrolSetNum].patrolPoints[read_PatrolNum]);

                        ctrlModel.moveCheckStart();
                        // The index moves on now, so the following point is handed out the next
                        // time the body stops.
                        getPatrolNum();
                        mover.action();
                        
                    }
                    break;

                case scorpionType.Chase:

                    //플레이어를 쫒아 추격만해도 된고

                    if (playerTran && !isAttack)//플레이어가 발각 되었다면?! 그럼 행동 유형 변경시 그때그떄ㅐ 다르게 해도 됨되도록
                    {
                        // Same strike sequence as in Patrol, but with no target the scorpion
                        // simply stands.
                        ctrlModel.SetDestination(playerTran.position);

                        float dis = Vector3.Distance(transform.position, playerTran.position);
                        if (dis < attackRange)//공격 범위 돌입시 공격
                        {
                            isAttack = true;
                            if (isDebug)
                                Debug.Log("공격하라!!!찌르기!");
                            ctrlModel.ResetPath();
                            Vector3 temp = playerTran.position;
                            temp.y = transform.position.y;
                            transform.DOLookAt(temp, 0.3f).SetEase(Ease.Linear);
                            Invoke("attackCall", 0.28f);
                        }
                    }



                    break;


            }
        }
    }
    /// <summary>
    /// 실제 공격 실행
    /// </summary>
    private void attackCall()
    {
        // If attackReset ran during the 0.28 s delay, the cut is skipped.
        if (!isAttack) return;

        ctrlModel.cutting();

        // The attack lock lasts about 0.49 s in total: 0.28 s up to the cut and 0.21 s after it.
        Invoke("attackReset", 0.21f);
    }
    #endregion
    #region 엑션이벤트용 함수 모음
    public void attackReset()
    {
        isAttack = false;
    }

    /// <summary>
    /// 조사 단계에서 플레이어 쫒기 시작하는 부분
    /// </summary>
    public void settingPlayer()
    {
        // Drops any pending point event and halts the mover so the chase branch can take over.
        mover.changeNextAction(null);
        mover.checkStop();
       
        // An existing target is kept; otherwise the player is fetched from GameManager.
        if (playerTran == null)
        {
            playerTran = GameManager.instens.getPlayerTran();
        }
    }

    
    /// <summary>
    /// 잃어버림 다시 정찰 실행
    /// </summary>
    public void removePlayer()
    {
        // Clearing the pause here lets the patrol branch hand out the next point on the following
        // frame.
        isPause = false;
        playerTran = null;
    }

    #endregion
    #region 패트롤 포인트 관리

    private void nextPoint( TransformActionSet actionset)
    {
        // With isMany false, the event fires on the first visit only, because enable is switched
        // off as the event is handed to the mover; with isMany true it stays armed.
        if (actionset.actionEvent != null && actionset.enable)
        {
            actionset.enable = actionset.isMany;
            mover.changeNextAction(actionset.actionEvent);
        }
        else
            mover.changeNextAction(null);

        mover.targetChange(actionset.target);
    }

    /// <summary>
    /// 테스트용 다음번호로 가게 하는 거
    /// </summary>
    private void getPatrolNum()
    {
        read_PatrolNum++;//순찰 넘버 증가시

        // For 3 points, index 2 becomes 3 and wraps to 0.
        if (read_PatrolNum >= read_MaxPatrolNum)//다음번호가 시스템 최대값을 넘었다면
        {
            read_PatrolNum = 0;//다시 포인트 0번으로
        }

        // Random mode replaces the wrapped step with any index in [0, count), so the same point
        // can come up twice in a row.
        if(isPatrolRandom)
        {
            read_PatrolNum = UnityEngine.Random.Range(0, read_MaxPatrolNum);
        }

        if (isDebug)
        {
            Transform patrolTran = patrolSet[usePatrolSetNum].patrolPoints[read_PatrolNum].target;
            Debug.Log("순찰 정보 [타겟 " + patrolTran.name + "    Num : " + read_PatrolNum + "]");
        }
    }
    #endregion
}
