/*
 * Drives a rideable scorpion through a small state machine. changeState only records nextState;
 * stateCheke applies a change once and runs that state's entry actions, while stateCalc drives the
 * Animator for the current state. SetDestination points Move at the MovePoint pointer or selects
 * an SItem target. LookAt turns toward chaseTarget and then starts Attack, and Dash pushes forward
 * along dashCurve until it covers dashRange or stalls.
 */
using UnityEngine;
using SolidLibray;

public class NewAI_PlayableScorpionTrans : NewAI_TransMove, I_PlayableSet
{
    M_PlayerbleScorpionState nowState;
    M_PlayerbleScorpionState nextState;
    Vector3 movePath;
    SEventObject ctrlSolidGimmic;
    float timeTemp = 0;
    [SerializeField][SolidName("대시 거리",false)] float dashRange = 6f;
    [SerializeField][SolidName("대시 속도커브",false)] AnimationCurve dashCurve;
    [SerializeField][SolidName("공격 파워",false)] public float attackForce = 100f;
    [SerializeField][SolidName(true)] Transform[] attackPivotArr;
    int attackCound = 0;
    Transform movePointTran;

    S3_CactusTrigger cactus;
    /// <summary>
    /// Distance from the dash start seen on the previous Dash frame, used to tell whether the
    /// scorpion is still moving away.
    /// </summary>
    float dashCheckValue;
    public override void init()
    {
        movePointTran = MovePoint.instens.transform;

        movePath = tran_.position;
    }

    protected override void chaseInit()
    {
        
    }

    protected override void stateCalc()
    {
        switch (nowState)
        {
            case M_PlayerbleScorpionState.None:
                break;
            case M_PlayerbleScorpionState.Move:
                nextMoveRotCalc(movePath);
                nextMoveDisDirCalc(movePath);
                // Moves while more than one unit from movePath; once inside it, movePath is reset
                // to the current position so later frames stay idle until a new destination
                // arrives.
                if (targetDis > 1)
                {
                    ani_.SetFloat(forwardTag, 0.5f, 0.1f, Time.deltaTime);
                    ani_.SetFloat(turnTag, Mathf.DeltaAngle(tran_.eulerAngles.y, targetDir), 0.1f, Time.deltaTime);
                    movePos(1);
                    moveRot(1);
                }
                else
                {
                    movePath = tran_.position;
                    ani_.SetFloat(forwardTag, 0, 0.1f, Time.deltaTime);
                    ani_.SetFloat(turnTag, 0, 0.1f, Time.deltaTime);
                }
                break;
            case M_PlayerbleScorpionState.LookAt:
                nextMoveRotCalc( chaseTarget.position);
                nextMoveDisDirCalc(chaseTarget.position);
                moveRot(1);
                // Within 3 degrees of facing the target, the body is snapped to face it exactly
                // and Attack is requested; until then Turn is held at 1.
                if (solidTooth.absFloat(Mathf.DeltaAngle(targetDir, tran_.eulerAngles.y)) < 3)
                {
                    solidTooth.lookAtTarget(tran_, chaseTarget);
                    changeState(M_PlayerbleScorpionState.Attack);
                }
                else
                {
                    ani_.SetFloat(turnTag, 1, 0.1f, Time.deltaTime);
                }
                break;
            case M_PlayerbleScorpionState.Attack:
                ani_.SetFloat(forwardTag, 0, 0.1f, Time.deltaTime);
                ani_.SetFloat(turnTag, 0, 0.1f, Time.deltaTime);
                break;
            case M_PlayerbleScorpionState.Dash:
                ani_.SetFloat(forwardTag, 1, 0.1f, Time.deltaTime);
                ani_.SetFloat(turnTag, 0, 0.1f, Time.deltaTime);
                nextMoveDisDirCalc(movePath);
                // timeTemp grows only on frames where the distance from the dash start did not
                // increase, so it measures time spent stalled.
                if (targetDis <= dashCheckValue)
                {
                    timeTemp += Time.deltaTime;
                    
                }
                dashCheckValue = targetDis;
                    // Forward speed is read from dashCurve at the fraction of dashRange covered:
                    // with dashRange 6 and 3 units covered, the curve is read at 0.5.
                    movePos(dashCurve.Evaluate(targetDis / dashRange));
                // The dash ends after dashRange is covered or after more than one second of
                // stalling; movePath is set one unit ahead so Move gets a point in front instead
                // of the dash start.
                if (targetDis > dashRange || timeTemp > 1f)
                {
                    movePath = tran_.position + tran_.forward;
                    changeState(M_PlayerbleScorpionState.Move);
                }
                break;
            case M_PlayerbleScorpionState.Death:
                break;
            default:
                break;
        }
    }

    protected override void stateCheke()
    {
        if (nowState == nextState)
            return;
        nowState = nextState;
        switch (nowState)
        {
            case M_PlayerbleScorpionState.None:
                break;
            case M_PlayerbleScorpionState.Move:
                movePath = tran_.position;  //방어코드
                break;
            case M_PlayerbleScorpionState.LookAt:
                break;
            case M_PlayerbleScorpionState.Attack:
                attackCound = 0;
                ani_.SetTrigger("Attack");
                break;
            case M_PlayerbleScorpionState.Dash:
                // Dash measures distance from movePath, so it is pinned to where the dash begins,
                // and the stall timer restarts.
                timeTemp = 0;
                movePath = tran_.position;
                break;
            case M_PlayerbleScorpionState.Death:
                break;
            default:
                break;
        }
    }

    public override void changeState(string nextStateSrt)
    {
        changeState((M_PlayerbleScorpionState)System.Enum.Parse(typeof(M_PlayerbleScorpionState), nextStateSrt));
    }

    public void changeState(M_PlayerbleScorpionState _nextState)
    {
        nextState = _nextState;
    }

    public void SetDestination(Transform target, bool drag)
    {
        // While LookAt is current and nothing else is pending, a new destination only requests
        // Move; nowState is still LookAt, so the check below returns and this destination is
        // dropped.
        if (nowState == M_PlayerbleScorpionState.LookAt && nextState == M_PlayerbleScorpionState.LookAt)
        {
            changeState(M_PlayerbleScorpionState.Move);
        }
        if (nowState != M_PlayerbleScorpionState.Move)
            return;

        // With drag the destination is the pointer position even for an SItem target; without it,
        // only the default branch below moves to the pointer.
        if (drag)
        {
            movePath = movePointTran.position;
            MovePoint.instens.pointerAni();
            
        }

        switch (target.tag)
        {
            case "SItem":
                chaseTarget = target;
                ctrlSolidGimmic = target.GetComponent<SEventObject>();
                S3_CactusTrigger temp = target.GetComponent<S3_CactusTrigger>();
                // Only a target carrying S3_CactusTrigger becomes the receiver of attackCall and
                // is selected on behalf of the player's PlayerCtrl.
                if(temp != null)
                {
                    cactus = temp;
                    ctrlSolidGimmic.selectOn(GameManager.instens.getPlayerTran().GetComponent<PlayerCtrl>());
                }
                break;
            default:
                //길찾기
                movePath = movePointTran.position;
                MovePoint.instens.pointerAni();
                break;
        }
    }

    public void SetRideNew()
    {

        lifeStart();
        MovePoint.instens.setRideNew(this);
        if (isDebug)
        {
            Debug.Log("카메라 이동은 따로 해야합니다");
            FollowCam.instens.setFollower(tran_);
        }

        changeState(M_PlayerbleScorpionState.Move);
    }

    public Transform getTransfrom()
    {
        return transform;
    }

    public void attackCall()
    {
        // Ignored outside Attack, so a call arriving after the state has moved on does not reach
        // cactus.
        if (nowState == M_PlayerbleScorpionState.Attack)
        {
            cactus.attackCall(attackPivotArr[attackCound], attackForce);
        }
    }

    public void stopDeath()
    {
        // Freezes physics and the nav agent and requests None, whose stateCalc branch does
        // nothing, so the scorpion stays where it stopped.
        GetComponent<Rigidbody>().isKinematic = true;
        nav_.RealNavAgent.enabled = false;
        nav_.ResetPath();
        changeState(M_PlayerbleScorpionState.None);
    }
    protected override void onGUIChild()
    {
        if (GUILayout.Button("셋팅"))
        {
            SetRideNew();
        }
        if (GUILayout.Button("대시") || Input.GetKeyDown(KeyCode.Space))
        {
            changeState(M_PlayerbleScorpionState.Dash);
        }
    }
}
