/*
 * Controls a boss mummy that searches for the target, turns and dashes at it, sweeps a fan of fire
 * shots, and stomps when the target is close. stateCalc does each state's per-call work and
 * requests changes through changeState, which only stores nextState. stateCheke then applies the
 * change and runs that state's entry actions once. The main loop is Idle, Search, Look, RunRD,
 * Run, RunEnd, FireRD, Fire and back to Idle, with Search branching to StompRD and Stomp. None,
 * RunRD and Stomp do nothing per call, so only a public changeState overload moves them on. Tuning
 * values are read and written by name through getValue and setBalanceTagDelay.
 */
using UnityEngine;
using DG.Tweening;
using SolidLibray;
using UdpLib;
public class NewAI_MummyTrans : NewAI_TransMove, I_BalanceTagDelay
{
    /// <summary>
    /// Set to 0 on entry to Idle, Search, Look, FireRD, Fire and StompRD.
    /// </summary>
    private float timeTemp;

    [Header("SEARCH")]
    [SerializeField, SolidName("서칭시간", "플레이어를 찾는데까지 걸리는 시간")]
    private float searchWaitTime;

    [Header("DASH")]
    [SerializeField, SolidName("대시거리", "달려가는 최대 거리")]
    private float dashRange = 3;
    /// <summary>
    /// Dash length actually used: dashRange, or shorter when a dashLayer hit lies ahead.
    /// </summary>
    private float realDashRange;
    [SerializeField, SolidName("대쉬가속시간", 0.1f, 1f, "대쉬거리중 최대속도 도달 거리비율")]
    private float dashAccelTime;
    [SerializeField, SolidName("달리기 스톱 범위", 0f, 1f, true)]
    private float runStopRange;
    /// <summary>
    /// Distance from the run start at which Run ends.
    /// </summary>
    private float realRunStopRange;
    [SerializeField, SolidName("스피드커브", "이동속도 증가커브")]
    private AnimationCurve speedCurve;
    /// <summary>
    /// Run samples this by distance from the run start, not by time.
    /// </summary>
    private ChangerFloat realSpeedCurve;
    [SerializeField, SolidName("스피드애니커브", "공격 종료후부터 플레이어 찾기모션 전까지 대기시간")]
    private AnimationCurve speedAniCurve;
    private ChangerFloat realAniSpeedCurve;
    [SerializeField, SolidName("장애물", "대시 장애물 레이어", true)]
    private LayerMask dashLayer;

    [Header("ATTACK")]
    [SerializeField, SolidName("공격후 대기시간", "공격 종료후부터 플레이어 찾기모션 전까지 대기시간")]
    private float idleWaitTime;

    // 근접공격 관련 처리
    [SerializeField, SolidName("근접공격 사거리", "근접공격이 발동하는 지름 범위")]
    private float stompAttackRange = 0.5f;
    [SerializeField, SolidName("근접준비 시간")]
    private float stompDelayTime = 1;
    [SerializeField]
    private Collider stompTrigger;
    [SerializeField]
    private Animator stompAni;
    [SerializeField, SolidName("근접공격 범위")]
    private float stompSize = 3;

    //원거리 공격 관련 처리
    [SerializeField, SolidName("화염준비 시간")]
    private float fireDelayTime = 1;
    [SerializeField, SolidName("화염 거리", 0, 3)]
    // 화염이 생성되는 거리
    private float fireRange = 1.42f;
    [SerializeField, SolidName("화염공격 각도", 0, 180)]
    // 화염이 발사되는 각도
    private float fireAngle;
    [SerializeField, SolidName("화염공격 갯수")]
    private int fireSize;
    /// <summary>
    /// Seconds between shots, set on FireRD entry.
    /// </summary>
    private float fireCreateDelay;
    private int fireCount;
    [SerializeField, SolidName("화염공격 패턴")]
    private AnimationCurve fireCurve;
    private ChangerFloat realCurveValue;
    [SerializeField, SolidName("화염공격 시간")]
    private float fireTime = 3;

    /// <summary>
    /// Only y is written, and it is applied to firePivot on each Fire call.
    /// </summary>
    private Vector3 fireEulerAngle = Vector3.zero;
    [SerializeField]
    private Collider runTrigger;
    [SerializeField]
    private ActionEvent fireCreateAction;
    [SerializeField]
    private Transform firePivot;
    [SerializeField]
    private Transform fireTargetPivot;

    [SerializeField, SolidName(true)]
    private Transform dashUITran;
    [SerializeField, SolidName(true)]
    protected Boss_MummyState nowState;
    /// <summary>
    /// Pending state; it differs from nowState until stateCheke runs.
    /// </summary>
    protected Boss_MummyState nextState;
    /// <summary>
    /// Snapshot of the target position that the Look turn, the dash and the stomp windup aim at.
    /// </summary>
    [SerializeField, SolidName(true)]
    private Vector3 rememberTargetPos;
    [SerializeField, SolidName(true)]
    private Vector3 rememberRunStartPos;
    

    [SerializeField, SolidName(true)]
    private float runMaxRange;

    [SerializeField, SolidName(true)]
    private bool isLookOnStyle;

    Projector dashProjector;

    /// <summary>
    /// Unknown tags are ignored, and fireSize is truncated, so 4.9 becomes 4. New dashRange and
    /// dashAccelTime values reach the dash curves and indicator at the next chaseInit. stompSize
    /// reaches the stomp area on the next StompRD entry.
    /// </summary>
    public void setBalanceTagDelay(string tag,float delay)
    {
        switch (tag)
        {
            case "searchWaitTime":
                searchWaitTime = delay;
                break;
            case "dashRange":
                dashRange = delay;
                break;
            case "dashAccelTime":
                dashAccelTime = delay;
                break;
            case "runStopRange":
                runStopRange = delay;
                break;

            case "idleWaitTime":
                idleWaitTime = delay;
                break;
            case "stompAttackRange":
                stompAttackRange = delay;
                break;
            case "stompDelayTime":
                stompDelayTime = delay;
                break;
            case "stompSize":
                stompSize = delay;
                break;
            case "fireDelayTime":
                fireDelayTime = delay;
                break;
            case "fireAngle":
                fireAngle = delay;
                break;
            case "fireRange":
                fireRange = delay;
                break;
            case "fireTime":
                fireTime = delay;
                break;
            case "fireSize":
                fireSize = (int)delay;
                break;
        }
    }

    /// <summary>
    /// Returns -1 for an unknown tag, which cannot be told apart from a field holding -1.
    /// </summary>
    public float getValue(string tag)
    {
        switch (tag)
        {
            case "searchWaitTime":
                return searchWaitTime;
            case "dashRange":
                return dashRange;
            case "dashAccelTime":
                return dashAccelTime;
            case "runStopRange":
                return runStopRange;
            
            case "idleWaitTime":
                return idleWaitTime;
            case "stompAttackRange":
                return stompAttackRange;
            case "stompDelayTime":
                return stompDelayTime;
            case "stompSize":
                return stompSize;
            case "fireDelayTime":
                return fireDelayTime;
            case "fireAngle":
                return fireAngle;
            case "fireRange":
                return fireRange;
            case "fireTime":
                return fireTime;
            case "fireSize":
                return fireSize;
        }
        return -1;
    }

    /// <summary>
    /// Must run before any state uses the curves, dashProjector or triggers. Both hit volumes start
    /// off, and the stomp area's parent is scaled by stompSize.
    /// </summary>
    public override void init()
    {
        realSpeedCurve = new ChangerFloat();
        realAniSpeedCurve = new ChangerFloat();
        realCurveValue = new ChangerFloat();
        stompTrigger.enabled = false;
        runTrigger.enabled = false;
        realCurveValue.isMaxEndValue = true;
        dashProjector = dashUITran.GetComponentInChildren<Projector>();
        stompAni.GetComponent<Transform>().parent.localScale = Vector3.one * stompSize;
    }
    protected override void chaseInit()
    {
        // The curve is rebuilt only when curve, top speed or accel length stop matching, so
        // reFirstSetting is not rerun needlessly. The length is a distance because Run feeds
        // targetDis: dashRange 3 with dashAccelTime 0.5 reaches moveSpeed after 1.5 units.
        if(realSpeedCurve.changeCurve != speedCurve || realSpeedCurve.end != moveSpeed || realSpeedCurve.time != dashRange * dashAccelTime)
        {
            realSpeedCurve.time = dashRange * dashAccelTime;
            realSpeedCurve.start = 0.1f;
            realSpeedCurve.end = moveSpeed;
            realSpeedCurve.changeCurve = speedCurve;
            realSpeedCurve.reFirstSetting();
            // Fits the ground indicator to the dash. dashRange 3 gives orthographicSize 1.5,
            // aspectRatio about 0.67, and a centre 1.5 units ahead and 2 up. This runs only when
            // the speed curve is rebuilt.
            dashProjector.orthographicSize = dashRange * 0.5f;
            dashProjector.aspectRatio = 1 / dashProjector.orthographicSize;
            dashProjector.transform.localPosition = new Vector3(0,2, dashRange * 0.5f);
        }
        
        // The Forward animation value goes from 0 to 1 over the whole dashRange distance.
        if (realAniSpeedCurve.changeCurve != speedAniCurve || realAniSpeedCurve.time != dashRange)
        {
            realAniSpeedCurve.time = dashRange;
            realAniSpeedCurve.start = 0;
            realAniSpeedCurve.end = 1f;
            realAniSpeedCurve.changeCurve = speedAniCurve;
            realAniSpeedCurve.reFirstSetting();
        }
    }
    protected override void stateCalc()
    {
        switch (nowState)
        {
            case Boss_MummyState.None:
                break;
            case Boss_MummyState.Idle:
                timeTemp += Time.deltaTime;
                if (idleWaitTime < timeTemp)
                {
                    changeState(Boss_MummyState.Search);
                }
                break;
            case Boss_MummyState.Search:
                timeTemp += Time.deltaTime;
                // After searchWaitTime the target position is snapshotted. The dash indicator is
                // placed at the boss and faced toward it, and Turn takes the sign directionFloat
                // gives for targetDir.
                if(searchWaitTime < timeTemp)
                {
                    nextMoveRotCalc(chaseTarget.position);
                    nextMoveDisDirCalc(chaseTarget.position);
                    rememberTargetPos = chaseTarget.position;
                    ani_.SetInteger("Turn", solidTooth.directionFloat(targetDir));
                    dashUITran.position = tran_.position;
                    dashUITran.LookAt(rememberTargetPos, Vector3.up);
                    // Straight-line distance under stompAttackRange chooses the stomp; otherwise
                    // the boss turns and dashes.
                    if (Vector3.Distance(tran_.position, chaseTarget.position) < stompAttackRange)
                    {
                        changeState(Boss_MummyState.StompRD);
                    }
                    else
                    {
                        changeState(Boss_MummyState.Look);
                    }
                }
                break;
            case Boss_MummyState.Look:
                // With isLookOnStyle the aim keeps following the live target and the timer runs,
                // so the turn can end after 1.5 s even when not yet aligned.
                if (isLookOnStyle)
                {
                    timeTemp += Time.deltaTime;
                    rememberTargetPos = chaseTarget.position;
                    dashUITran.LookAt(rememberTargetPos, Vector3.up);
                }
                nextMoveRotCalc(rememberTargetPos);
                nextMoveDisDirCalc(rememberTargetPos);
                // The turn ends within 0.2° of the heading, or when the per-call turn step is 0.1
                // or less, or after 1.5 s in look-on style. LookAt then snaps the remaining angle.
                if (solidTooth.absFloat(Mathf.DeltaAngle(tran_.eulerAngles.y, targetDir)) < 0.2f || solidTooth.absFloat(realRotateSpeed) <= 0.1f || ( isLookOnStyle && timeTemp > 1.5f))
                {
                    ani_.SetInteger("Turn", 0);
                    realRotateSpeed = 0;
                    tran_.LookAt(rememberTargetPos, Vector3.up);
                    RaycastHit rayH;
                    // The dash stops 1.5 units short of the first dashLayer hit within dashRange,
                    // so a hit at 2.8 gives 1.3.
                    if(Physics.Raycast(tran_.position, tran_.forward, out rayH, dashRange, dashLayer))
                    {
                        realDashRange = Vector3.Distance(rayH.point, tran_.position) - 1.5f;
                    }
                    else
                    {
                        realDashRange = dashRange;
                    }
                    changeState(Boss_MummyState.RunRD);
                }
                else 
                {
                    moveRot(1);
                    ani_.SetInteger("Turn", solidTooth.directionFloat(targetDir));
                }
                break;
            case Boss_MummyState.RunRD:
                break;
            case Boss_MummyState.Run:
                // targetDis is the distance from rememberRunStartPos, so both curves are sampled
                // by distance run.
                nextMoveDisDirCalc(rememberRunStartPos);
                timeTemp += Time.deltaTime;
                ani_.SetFloat("Forward", realAniSpeedCurve.changeValue(targetDis));
                movePos(realSpeedCurve.changeValue(targetDis));
                // Past the stop distance the animation speed is zeroed and the dash ends.
                if(targetDis > realRunStopRange)
                {
                    ani_.SetFloat("Forward", 0);
                    changeState(Boss_MummyState.RunEnd);
                }
                break;
            case Boss_MummyState.RunEnd:
                break;
            case Boss_MummyState.FireRD:
                timeTemp += Time.deltaTime;
                if(timeTemp > fireDelayTime)
                {
                    changeState(Boss_MummyState.Fire);
                }
                break;
            case Boss_MummyState.Fire:
                timeTemp += Time.deltaTime;
                // The fan yaw follows fireCurve from -fireAngle/2 to +fireAngle/2 across fireTime.
                fireEulerAngle.y = realCurveValue.changeValue(timeTemp);
                firePivot.localEulerAngles = fireEulerAngle;
                // At most one shot per call, each once the timer passes fireCount *
                // fireCreateDelay. With 5 shots over 3 s they come just after 0, 0.75, 1.5, 2.25
                // and 3, and the last still fires because this test precedes the end test. A
                // fireSize of 0 fires nothing.
                if (fireCount < fireSize && timeTemp > fireCount * fireCreateDelay)
                {
                    fireCount++;
                    fireCreateAction.action();
                }
                if (timeTemp > fireTime)
                {
                    changeState(Boss_MummyState.Idle);
                }
                break;
            case Boss_MummyState.StompRD:
                timeTemp += Time.deltaTime;
                // During the windup the boss keeps turning toward the snapshot position.
                nextMoveRotCalc(rememberTargetPos);
                nextMoveDisDirCalc(rememberTargetPos);
                moveRot(1);
                ani_.SetInteger("Turn", solidTooth.directionFloat(targetDir));
                if(timeTemp > stompDelayTime)
                {
                    changeState(Boss_MummyState.Stomp);
                }
                break;
            case Boss_MummyState.Stomp:
                break;
        }
    }

    protected override void stateCheke()
    {
        if (nowState != nextState)
        {
            nowState = nextState;
            switch (nowState)
            {
                case Boss_MummyState.None:
                    break;
                case Boss_MummyState.Idle:
                    // Entering Idle clears both hit volumes and the stomp effect before the next
                    // cycle.
                    stompTrigger.enabled = false;
                    runTrigger.enabled = false;
                    stompAni.SetBool("StompOn",false);
                    timeTemp = 0;
                    break;
                case Boss_MummyState.Search:
                    timeTemp = 0;
                    ani_.SetTrigger("Search");
                    break;
                case Boss_MummyState.Look:
                    dashUITran.gameObject.SetActive(true);
                    timeTemp = 0;
                    ani_.SetTrigger("Look");
                    break;
                case Boss_MummyState.RunRD:
                    stompAni.SetBool("StompOn", false);
                    rememberRunStartPos = tran_.position;
                    // realDashRange 3 with runStopRange 0.2 gives a stop distance of 2.4.
                    realRunStopRange = realDashRange - realDashRange * runStopRange;
                    ani_.SetTrigger("Run");
                    break;
                case Boss_MummyState.Run:
                    // The dash hit volume is on only while Run lasts.
                    runTrigger.enabled = true;
                    break;
                case Boss_MummyState.RunEnd:
                    dashUITran.gameObject.SetActive(false);
                    runTrigger.enabled = false;
                    // RunEnd is passed straight through; FireRD is applied on the next stateCheke.
                    changeState(Boss_MummyState.FireRD);
                    break;
                case Boss_MummyState.FireRD:
                    timeTemp = 0;
                    fireCount = 0;
                    // Shots appear fireRange units ahead of the pivot along its local z.
                    fireTargetPivot.localPosition = new Vector3(0, 0, fireRange);
                    // fireSize - 1 gaps between shots, so both ends of the fan get one; fireSize 5
                    // over 3 seconds gives 0.75. A fireSize of 1 fires once at the start.
                    fireCreateDelay = fireSize > 1 ? fireTime / (fireSize - 1) : float.MaxValue;
                    realCurveValue.changeCurve = fireCurve;
                    realCurveValue.start = fireAngle * -0.5f;
                    realCurveValue.end = fireAngle * 0.5f;
                    realCurveValue.time = fireTime;
                    realCurveValue.reFirstSetting();
                    break;
                case Boss_MummyState.Fire:
                    // Resetting the timer here starts the sweep and the shot schedule from 0.
                    timeTemp = 0;
                    ani_.SetTrigger("Fire");
                    
                    break;
                case Boss_MummyState.StompRD:
                    dashUITran.gameObject.SetActive(false);
                    timeTemp = 0;
                    // Reapplies stompSize so a balance change shows on this stomp.
                    stompAni.GetComponent<Transform>().parent.localScale = Vector3.one * stompSize;
                    stompTrigger.enabled = false;
                    stompAni.SetTrigger("Stomp");
                    stompAni.SetBool("StompOn", true);
                    break;
                case Boss_MummyState.Stomp:
                    ani_.SetTrigger("Stomp");
                    ani_.SetInteger("Turn", 0);
                    // The hit volume stays on for only 0.02 s. Invoke finds stompTriggerOff by
                    // name, so renaming that method stops the call.
                    stompTrigger.enabled = true;
                    Invoke("stompTriggerOff", 0.02f);
                    break;
            }
        }
    }
    void stompTriggerOff()
    {
        stompTrigger.enabled = false;
        stompAni.SetBool("StompOn", false);
    }
    /// <summary>
    /// Negative values are ignored and leave any pending state as it is; other values are cast
    /// straight to Boss_MummyState.
    /// </summary>
    public void changeState(int nextStateint)
    {
        if(nextStateint < 0)
        {
            return;
        }
        nextState = (Boss_MummyState)nextStateint;
    }

    /// <summary>
    /// Enum.Parse throws for a name that is not a Boss_MummyState member.
    /// </summary>
    public override void changeState(string nextStateStr)
    {
        Debug.Log("미이라 상태 변경요청" + nextStateStr);
        changeState((Boss_MummyState)System.Enum.Parse(typeof(Boss_MummyState), nextStateStr));
    }

    public void changeState(Boss_MummyState nextStateEnum)
    {
        nextState = nextStateEnum;
    }

    /// <summary>
    /// A started life begins with Search.
    /// </summary>
    protected override void lifeStartChild()
    {
        changeState(Boss_MummyState.Search);
    }

    /// <summary>
    /// Marks the last snapshot target position in the editor.
    /// </summary>
    void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawSphere(rememberTargetPos, 0.5f);
    }
}
