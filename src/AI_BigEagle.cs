/*
 * Drives a flying eagle that circles a player, dives at it and either carries it off or flies past
 * it. targetChase runs every frame and calls steps in a fixed order: measure distance to last
 * frame's target, advance the state machine in targetChange, recompute the waypoints around the
 * player, pick the current target, set speed, turn, set height and scale, then move the model.
 * EagleState advances rotate → Start → WayPoint → Target → End and back to rotate, and each step
 * fires when the model comes within approachDis of its point. Flags such as onChase, huntOn,
 * actionCatch and isCatch are shared between these steps and gate what each one does.
 */
using DG.Tweening;
using MalbersAnimations;
using System.Collections;
using UnityEngine;

public class AI_BigEagle : MonoBehaviour, TargetChanger
{
    //이동 총괄
    #region 이동 관련 요소

    // 생성하기
    [SerializeField, Tooltip("시작점의 최소 거리")]
    private float startRangeMin = 20;
    [SerializeField, Tooltip("시작점의 최대 거리")]
    private float startRangeMax = 70;
    [SerializeField, Tooltip("시작점의 최대 거리 도달 시간")]
    private float startMaxTime = 10;
    private Vector3 startPos;
    [SerializeField]
    private float startRange;
    /// <summary>
    /// DOTween tween that grows startRange from startRangeMin to startRangeMax while the eagle
    /// circles; it is paused when the chase begins, so the longer the eagle idled, the farther back
    /// the start point lies.
    /// </summary>
    private Tweener startRangeTweener;

    // 1차 중간점
    private Vector3 wayPos;
    [SerializeField, Range(0, 1), Tooltip("시작점부터 플레이어까지 거리의 비율")]
    private float wayRange;

    // 공격점
    [SerializeField, Tooltip("사냥시작 거리 - 플레이어 기준 뒤로")]
    private float huntRange;
    private float huntTime;

    // 플레이어 위치
    private Vector3 playerPos;

    // 끝점
    [SerializeField, Tooltip("사냥 끝나는 지점 - 플레이어 기준 앞으로")]
    private float endRange = 10;
    private Vector3 endPos;

    //시작 - 끝점의 거리
    private float rangeStartEnd;

    // 대기 회전관련
    [SerializeField, Tooltip("선회점 중심과의 거리")]
    private float idleRange = 30;
    /// <summary>
    /// Empty transform created in firstSetting and orbited around the player in transformPosSet; it
    /// is the target while in the rotate state.
    /// </summary>
    private Transform idleRotatePos;
    [SerializeField, Tooltip("선회 속도")]
    private float idleSpeed = 30;

    // 목적지 체크
    [SerializeField, Range(0, 5), Tooltip("목적지 체크 보정거리")]
    private float approachDis = 2;

    #endregion
    //스케일
    #region 스케일 관련
    [Space(15), Header("스케일 관련")]
    //스케일값
    private float scaleValue;
    //스케일 변경비율
    [Range(0, 1)]
    private float scalePercent;
    //스케일 변경 애니커브
    [SerializeField, Tooltip("사냥시작 부터 끝날때까지 스케일 변동 그래프")]
    private AnimationCurve scaleChangeCurve;
    /// <summary>
    /// Time of the curve's last key, used as the curve's length so a 0..1 ratio can be mapped onto
    /// it.
    /// </summary>
    private float scaleCurveTimeLength;
    #endregion
    //높이
    #region 높이 조절 관련
    [Space(15), Header("높이 관련")]
    //높이값
    private float heightValue;
    //높이 변경비율
    [Range(0, 1)]
    private float heigthPecent;
    //하강
    [SerializeField, Tooltip("플레이어에게 내려갈때의 그래프")]
    private AnimationCurve heightDownCurve;
    private float heightDownTime;
    private float heightDownStart;
    private float heightDownEnd;
    /// <summary>
    /// Absolute gap between the curve's first and last values, used in heightChange to turn a curve
    /// value into a ratio.
    /// </summary>
    private float heightDownMid;
    //상승
    [SerializeField, Tooltip("플레이어부터 끝점까지 올라갈때의 그래프")]
    private AnimationCurve heightUpCurve;
    private float heightUpTime;
    private float heightUpStart;
    private float heightUpEnd;
    private float heightUpMid;
    //기준이 되는 최소높이 - 잡은 후 상승할 때의 최소값
    private float minHeidght;
    //기준이 되는 최대높이 - 대기상태일 때의 높이
    private float maxHeight;
    //시작시 생성한 높이
    private float firstHeigth;
    #endregion

    // 플레이어 정보
    #region 플레이어 조작 변수
    [Header("플레이어 정보"), SerializeField, Tooltip("플레이어 컨트롤러(ScorpionCtrl)")]
    private Transform playerTran;
    /// <summary>
    /// Resolved from playerTran in eagleStart or the interface methods; the chase does not start
    /// while it is null.
    /// </summary>
    private ScorpionCtrl scorpionCtrl;
    #endregion
    #region 독수리 관련
    [Space(15), Header("독수리 관련")]
    [SerializeField, Tooltip("독수리 모델")]
    private Transform eagleModel;
    [SerializeField]
    private Transform eagleCatcher;
    [SerializeField, Tooltip("독수리 상태")]
    private EagleState eagleState;
    [SerializeField, Tooltip("독수리 애니메이션 매니저")]
    private AnimationManager ealgeAnimanager;
    [SerializeField]
    private ActionFMOD_PlayCall alert;
    #endregion      
    //이동
    #region 이동관련
    [Space(20), Header("이동관련")]
    //시작점과의 거리
    private float dis;
    //플레이어와의 거리
    private float playerDis;
    //끝점과의 거리
    private float endDis;
    //이동중심
    [SerializeField, Tooltip("독수리 이동 중심점")]
    private Transform moveCenter;

    //이동목표
    [SerializeField, Tooltip("독수리 이동 타겟")]
    private Transform moveTarget;
    //회전속도
    [SerializeField, Tooltip("독수리 선회 속도 - 이동타겟의 회전 속도")]
    private float rotateSpeed;
    //이동속도
    [SerializeField, Tooltip("독수리 이동 속도 - 기준")]
    private float moveSpeed;

    /// <summary>
    /// When set, moveSpeedChange overwrites moveSpeedReal and rotateSpeedReal every frame from
    /// eagleSpeedChanger's curves, so moveSpeed and rotateSpeed only seed the first values.
    /// </summary>
    [SerializeField, Tooltip("속도 변경 할지 체크\n체크하면 기준속도는 무시됨")]
    private bool isSpeedChange;
    [SerializeField, Tooltip("독수리 상태별 속도 조절")]
    private EagleRotateAndSpeed eagleSpeedChanger;

    //이동 타겟
    private Vector3 targetPos;
    //회전위치
    private int angleType;
    //이동방향
    private Vector3 dir;
    //방향 - 각도
    private float angle;

    #endregion
    //생명
    [Space(20), SerializeField, Tooltip("생명 확인")]
    private bool isLife;

    //체크해야하는 요소들
    #region 내부 조작 요소들
    [Header("체크해야하는 요소들"), SerializeField, Tooltip("디버그시 체크")]
    private bool isDebug;
    #endregion      
    //내부 활용 변수
    #region 상태확인 변수
    [Space(15), Header("상태확인용")]
    [SerializeField, Tooltip("실제 이동속도")]
    private float moveSpeedReal;
    [SerializeField, Tooltip("실제 회전속도")]
    private float rotateSpeedReal;
    [SerializeField, Tooltip("추격중 확인")]
    private bool onChase;
    [SerializeField, Tooltip("이동중지 확인")]
    private bool dontMove;
    [SerializeField, Tooltip("회전 중지 확인")]
    private bool dontRotate;
    [SerializeField, Tooltip("사냥중인지 확인")]
    private bool huntOn;
    [SerializeField, Tooltip("독수리 시작 지점 고정방향")]
    private bool startAxisLock = true;
    [SerializeField, Tooltip("플레이어를 지나쳤는지 확인")]
    private bool actionCatch;
    [SerializeField, Tooltip("플레이어를 잡았는지 확인")]
    private bool isCatch;
    [SerializeField, Tooltip("선회 상태로 들어갔는지 확인")]
    private bool isRotateSet;
    #endregion
    [SerializeField]
    private ActionEvent huntStartAction;
    [SerializeField]
    private ActionEvent huntEndAction;

    #region 변경관련
    /// <summary>
    /// Progress values for the speed curves; changeTime counts seconds in the rotate state and is
    /// reset to 0 each time circling is set up.
    /// </summary>
    public float changeValue;
    private float changeTime;
    [Range(0, 1)]
    public float changeParcent;
    /// <summary>
    /// Lengths (last key times) of the speed change curves, filled by aniCurveSetting only when
    /// isSpeedChange is set.
    /// </summary>
    private float changeSpeedStartTime;
    private float changeRotateStartTime;
    private float changeSpeedEndTime;
    private float changeRotateEndTime;
    /// <summary>
    /// Value of speedRotate at time 0; after the rotate ramp ends the move speed is held at this
    /// value.
    /// </summary>
    private float changeSpeedRotateMinValue;
    private float changeSpeedRotateTime;

    private float changeRotateRotateMinValue;
    private float changeRotateRotateTime;
    #endregion

    #region 그림자 관련


    [SerializeField]
    private SkinnedMeshRenderer eagleModelRenderer;
    [SerializeField]
    private bool notShadow;
    [SerializeField]
    private Projector shadowProjecter;
    /// <summary>
    /// Indexed at 0 while idle and 1 while hunting, so the array needs at least two entries.
    /// </summary>
    [SerializeField]
    private Color[] shadowColor;
    #endregion
    #region gizmo용
    /// <summary>
    /// Debug marker objects, created lazily by debugMethod and then only moved.
    /// </summary>
    private GameObject startGizmo;
    private GameObject wayGizmo;
    private GameObject huntGizmo;
    private GameObject playerGizmo;
    private GameObject endGizmo;
    private GameObject idleRotateGizmo;
    #endregion

    #region 초기설정 아웨이크로 분리
    /// <summary>
    /// Setup runs here rather than in Start so that OnEnable, which follows Awake, already sees the
    /// computed values when debugging.
    /// </summary>
    void Awake()
    {
        firstSetting();
        // The renderer's layer is only assigned in this branch, i.e. when no renderer was set in
        // the inspector; notShadow picks layer 16 over 18.
        if(eagleModelRenderer == null)
        {
            eagleModelRenderer = eagleModel.GetComponentInChildren<SkinnedMeshRenderer>();
            eagleModelRenderer.gameObject.SetLayer(notShadow ? 16 : 18, true);
        }
    }
    /// <summary>
    /// One-time setup; it reads the eagle's and player's current positions, so playerTran must be
    /// assigned and both objects placed before this runs.
    /// </summary>
    public void firstSetting()
    {
        //기본 세팅
        #region 기본 세팅
        startRange = startRangeMin;
        idleRotatePos = new GameObject().GetComponent<Transform>();
        moveSpeedReal = moveSpeed;
        rotateSpeedReal = rotateSpeed;
        scaleCurveTimeLength = scaleChangeCurve.keys[scaleChangeCurve.keys.Length - 1].time;
        maxHeight = transform.position.y - playerTran.position.y;
        firstHeigth = transform.position.y;
        // startRange was just set to startRangeMin, so this sum is fixed at startRangeMin +
        // endRange and is not updated by the tween.
        rangeStartEnd = startRange + endRange;
        aniCurveSetting();
        #endregion
        //디버그용 
        #region 디버그
        if (isDebug)
        {
            // With isDebug, eagleStart is also called from OnEnable; the isLife guard there keeps
            // a second coroutine from starting.
            eagleStart();
        }

        #endregion
    }
    /// <summary>
    /// Caches each curve's length and its start and end values; every curve used here must have at
    /// least one key or the index lookup throws.
    /// </summary>
    private void aniCurveSetting()
    {
        heightDownTime = heightDownCurve.keys[heightDownCurve.keys.Length - 1].time;
        heightDownStart = heightDownCurve.Evaluate(0);
        heightDownEnd = heightDownCurve.Evaluate(heightDownTime);
        heightDownMid = (heightDownStart - heightDownEnd).absFloat();

        heightUpTime = heightUpCurve.keys[heightUpCurve.keys.Length - 1].time;
        heightUpStart = heightUpCurve.Evaluate(0);
        heightUpEnd = heightUpCurve.Evaluate(heightUpTime);
        heightUpMid = (heightUpStart - heightUpEnd).absFloat();

        if (isDebug)
        {
            Debug.Log("높이 maxHeight " + maxHeight);
            Debug.Log("높이 heightDownStart " + heightDownStart);
            Debug.Log("높이 heightDownEnd " + heightDownEnd);
            Debug.Log("높이 heightUpStart " + heightUpStart);
            Debug.Log("높이 heightUpEnd " + heightUpEnd);
        }

        // The speed curves are only read when isSpeedChange is on, so eagleSpeedChanger may be
        // left unset otherwise.
        if (isSpeedChange)
        {
            changeSpeedStartTime = eagleSpeedChanger.speedStart.keys[eagleSpeedChanger.speedStart.keys.Length - 1].time;
            changeRotateStartTime = eagleSpeedChanger.rotateStart.keys[eagleSpeedChanger.rotateStart.keys.Length - 1].time;
            changeSpeedEndTime = eagleSpeedChanger.speedEnd.keys[eagleSpeedChanger.speedEnd.keys.Length - 1].time;
            changeRotateEndTime = eagleSpeedChanger.rotateEnd.keys[eagleSpeedChanger.rotateEnd.keys.Length - 1].time;

            changeSpeedRotateTime = eagleSpeedChanger.speedRotate.keys[eagleSpeedChanger.speedRotate.keys.Length - 1].time;
            changeSpeedRotateMinValue = eagleSpeedChanger.speedRotate.Evaluate(0);

            changeRotateRotateTime = eagleSpeedChanger.rotateRotate.keys[eagleSpeedChanger.rotateRotate.keys.Length - 1].time;
            changeRotateRotateMinValue = eagleSpeedChanger.rotateRotate.Evaluate(0);
        }
    }
    #endregion
    #region 작동 시작 조건
    /// <summary>
    /// Public entry to begin a hunt: it starts the eagle if needed and sets onChase, which
    /// targetChange reads in the rotate state to leave circling.
    /// </summary>
    public void startChase()
    {
        if (!isLife)
        {
            eagleStart();
        }
        onChase = true;
    }
    void OnEnable()
    {
        if (isDebug)
        {
            eagleStart();
        }
    }
    /// <summary>
    /// Starts the per-frame coroutine once; if playerTran has no ScorpionCtrl nothing starts and
    /// isLife stays false, so a later call can retry.
    /// </summary>
    public void eagleStart()
    {
        if(scorpionCtrl == null)
        {
            scorpionCtrl = playerTran.GetComponent<ScorpionCtrl>();
        }
        if (!isLife && scorpionCtrl!=null)
        {
            isLife = true;
            ealgeAnimanager.actionCall("Move");
            StartCoroutine(targetChase());
        }
    }
    #endregion
    //실제 사용 
    #region 추격 로직
    IEnumerator targetChase()
    {
        // Runs once per frame at end of frame until isLife is cleared; the call order below
        // matters because each step reads values the earlier ones set.
        while (isLife)
        {
            //원활한 중단기능을 위해 적용
            if (dontMove)
            {
                // While dontMove is set the whole update is skipped, so state, targets and timers
                // freeze together rather than partly updating.
                yield return new WaitForEndOfFrame();
                continue;
            }
            // baseSet measures distance to targetPos as chosen last frame, so targetChange tests
            // arrival at the point that belonged to the state then active, before targetSet picks
            // a new one.
            baseSet();
            targetChange();
            transformPosSet();
            disRnage();
            targetSet();
            moveSpeedChange();
            rotateTargetRotate();
            heightChange();
            scaleChange();
            moveModel();
            // 디버그 용도 
            #region 디버그
            if (isDebug)
            {
                debugMethod();

            }
            #endregion
            yield return new WaitForEndOfFrame();
            continue;
        }
    }
    #endregion
    //기본요소 설정
    #region 기본 함수
    void baseSet()
    {
        // moveCenter is snapped to the model each frame and then rotated by rotateTargetRotate.
        moveCenter.position = eagleModel.position;
        dis = Vector3.Distance(moveCenter.position, targetPos).absFloat();
    }
    /// <summary>
    /// Derives the scale ratio from distance to the end point: e.g. huntRange 30, endRange 10,
    /// endDis 20 gives 1 - 20/40 = 0.5; at 40 or more it is 0.
    /// </summary>
    void disRnage()
    {
        playerDis = Vector3.Distance(moveCenter.position, playerPos).absFloat();
        endDis = Vector3.Distance(moveCenter.position, endPos).absFloat();
        if (endDis < huntRange + endRange)
        {
            scalePercent = 1 - endDis / (huntRange + endRange);
        }
        else
        {
            scalePercent = 0;
        }
    }
    #endregion

    #region 목적지 변경 함수 
    /// <summary>
    /// State machine; each case only checks its own exit condition, so at most one transition
    /// happens per frame.
    /// </summary>
    void targetChange()
    {
        switch (eagleState)
        {
            case EagleState.rotate:
                // isRotateSet makes this setup run once per entry into circling; it is cleared
                // again when the chase begins.
                if (!isRotateSet)
                {
                    isRotateSet = true;
                    changeTime = 0;
                    startRangeTweener = DOTween.To(x => startRange = x, startRangeMin, startRangeMax, startMaxTime).SetEase(Ease.Linear);
                    // Seeds the orbit point idleRange ahead of the eagle's facing, offset from the
                    // player; transformPosSet then spins it around the player.
                    idleRotatePos.position = playerPos + eagleModel.forward * idleRange;
                }
                if (onChase)
                {
                    if (startRangeTweener != null)
                    {
                        startRangeTweener.Pause();
                    }

                    if(alert != null)
                    {
                        alert.action();
                    }
                    eagleState = EagleState.Start;
                    isRotateSet = false;
                }
                break;
            case EagleState.Start:
                // Reaching the start point begins the hunt run: huntOn enables height and scale
                // changes and the shadow switches to its hunting colour.
                if (dis < approachDis)
                {
                    shadowProjecter.material.SetColor("_ShadowColor", shadowColor[1]);
                    eagleState = EagleState.WayPoint;
                    if (huntStartAction != null) huntStartAction.action();
                    Debug.Log("웨이포인트로" + (huntStartAction != null));
                    huntOn = true;
                    huntTime = 0;
                }
                break;
            case EagleState.WayPoint:
                if (dis < approachDis)
                {
                    eagleState = EagleState.Target;
                    eagleModelRenderer.gameObject.SetLayer(16, true);
                }
                break;
            case EagleState.Target:
                // The player hiding also ends the dive, but then the catch block below is skipped,
                // so the eagle flies on to the end point empty.
                if (dis < approachDis || scorpionCtrl.isHide)
                {
                    //잡으면 소리나기
                    if (alert != null)
                    {
                        alert.action();
                    }
                    actionCatch = true;
                    eagleState = EagleState.End;
                    ealgeAnimanager.actionCall("CatchOn");
                    // Current height is stored so the climb in heightChange starts from where the
                    // dive ended.
                    minHeidght = transform.position.y;
                    if (huntEndAction != null) huntEndAction.action();

                    if (scorpionCtrl != null && !scorpionCtrl.isHide)
                    {
                        isCatch = true;
                        scorpionCtrl.rotateLock();
                        ealgeAnimanager.actionCall("CatchEnd");
                        // The player is parented to the catcher and carried along; transformPosSet
                        // stops reading the player's position once isCatch is set.
                        scorpionCtrl.transform.SetParent(eagleCatcher);
                    }
                }
                break;
            case EagleState.End:
                // Reaching the end point returns to circling and clears the hunt flags; isCatch is
                // not changed here.
                if (dis < approachDis)
                {
                    shadowProjecter.material.SetColor("_ShadowColor", shadowColor[0]);
                    eagleState = EagleState.rotate;
                    actionCatch = false;
                    onChase = false;
                    huntOn = false;
                    eagleModelRenderer.gameObject.SetLayer(18, true);
                }
                break;
        }
    }
    /// <summary>
    /// Forces the End state from outside, freezing endPos at its current horizontal position and
    /// starting the climb from the current height.
    /// </summary>
    public void chaseFail()
    {
        if (huntEndAction != null) huntEndAction.action();
        eagleState = EagleState.End;
        actionCatch = true;
        minHeidght = transform.position.y;
    }
    /// <summary>
    /// Recomputes all waypoints from the player's position flattened to the eagle's height, so
    /// arrival checks use horizontal distance.
    /// </summary>
    void transformPosSet()
    {
        if (!isCatch)
        {
            playerPos = playerTran.position;
        }
        playerPos.y = eagleModel.position.y;

        if (startAxisLock)
        {
            startPos = playerPos + Vector3.back * startRange;
        }
        else
        {
            startPos = playerPos + (eagleModel.position - playerPos).normalized * startRange;
        }
        // wayRange 0.5 puts the waypoint halfway from startPos to the player; 0 puts it at
        // startPos.
        wayPos = Vector3.Lerp(startPos, playerPos, wayRange);

        if (!actionCatch)
        {
            // The end point lies endRange past the player on the far side from the eagle, so the
            // dive continues through the player.
            endPos = playerPos + (playerPos - eagleModel.position).normalized * endRange;
        }
        else
        {
            // After the pass or catch, endPos keeps its horizontal position and only follows the
            // eagle's height, so the eagle flies to a fixed spot.
            endPos.y = eagleModel.position.y;
        }

        // Orbits the idle point around the player at idleSpeed degrees per second, whichever state
        // is active.
        idleRotatePos.RotateAround(playerPos, Vector3.up, Time.deltaTime * idleSpeed);
    }
    /// <summary>
    /// Picks the point for the current state; baseSet measures distance to this value on the next
    /// frame.
    /// </summary>
    void targetSet()
    {
        switch (eagleState)
        {
            case EagleState.rotate:
                targetPos = idleRotatePos.position;

                break;
            case EagleState.Start:
                targetPos = startPos;

                break;
            case EagleState.WayPoint:
                targetPos = wayPos;

                break;
            case EagleState.Target:
                targetPos = playerPos;

                break;
            case EagleState.End:
                targetPos = endPos;

                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Start uses distance to the start point: e.g. startChangeRange 20, approachDis 2, dis 12
    /// gives 1 - 10/20 = 0.5, so the curves are read at half their length. The ratio is only
    /// clamped below 0, not above 1.
    /// </summary>
    void moveSpeedChange()
    {
        if (!isSpeedChange)
        {
            return;
        }
        switch (eagleState)
        {
            case EagleState.rotate:
                // In rotate the curves are played over rotateChangeTime seconds from entering
                // circling, then held at their time-0 values.
                if (changeTime < eagleSpeedChanger.rotateChangeTime)
                {
                    changeTime += Time.deltaTime;
                    changeParcent = changeTime / eagleSpeedChanger.rotateChangeTime;
                    moveSpeedReal = eagleSpeedChanger.speedRotate.Evaluate(changeSpeedRotateTime * changeParcent);
                    rotateSpeedReal = eagleSpeedChanger.rotateRotate.Evaluate(changeRotateRotateTime * changeParcent);
                }
                else
                {
                    moveSpeedReal = changeSpeedRotateMinValue;
                    rotateSpeedReal = changeRotateRotateMinValue;
                }
                break;
            case EagleState.Start:
                changeParcent = 1 - (dis - approachDis) / eagleSpeedChanger.startChangeRange;
                if (changeParcent < 0)
                {
                    changeParcent = 0;
                }
                moveSpeedReal = eagleSpeedChanger.speedStart.Evaluate(changeSpeedStartTime * changeParcent);
                rotateSpeedReal = eagleSpeedChanger.rotateStart.Evaluate(changeRotateStartTime * changeParcent);
                break;
            case EagleState.WayPoint:
            case EagleState.Target:
            case EagleState.End:
                // The dive states share one ratio based on distance to the end point over
                // rangeStartEnd, rising toward 1 as the end point nears.
                changeParcent = 1 - (endDis - approachDis) / rangeStartEnd;
                if (changeParcent < 0)
                {
                    changeParcent = 0;
                }
                moveSpeedReal = eagleSpeedChanger.speedEnd.Evaluate(changeSpeedEndTime * changeParcent);
                rotateSpeedReal = eagleSpeedChanger.rotateEnd.Evaluate(changeRotateEndTime * changeParcent);
                break;
        }
    }
    /// <summary>
    /// Turns moveCenter toward targetPos by at most rotateSpeedReal degrees per second; skipped
    /// once the player is caught.
    /// </summary>
    void rotateTargetRotate()
    {
        if (isCatch)
        {
            return;
        }
        dir = targetPos - moveCenter.position;

        // Atan2(x, z) gives the target's heading in degrees from +Z toward +X, in the same sense
        // as Unity's Y euler angle, ranging -180 to 180.
        angle = Mathf.Atan2(dir.x, dir.z) * Mathf.Rad2Deg;

        float moveAngle = 0;

        // The branches reduce heading minus current yaw to a signed turn of at most 180 degrees.
        // Example: heading 90, yaw 300 gives 180 + 90 - 300 = -30, then +180 = 150, i.e. a 150
        // degree turn instead of -210.
        if (angle > 0)
        {
            //y값 하늘기준으로 회전
            if (moveCenter.eulerAngles.y <= 180)
            {
                moveAngle = angle - moveCenter.eulerAngles.y;
            }
            else
            {
                moveAngle = 180 + angle - moveCenter.eulerAngles.y;
                if (moveAngle < 0)
                {
                    moveAngle = moveAngle + 180;
                }
                else
                {
                    moveAngle = moveAngle - 180;
                }
            }
        }
        else
        {
            // Example: heading -90, yaw 30 gives 180 - 90 - 30 = 60, then -180 = -120, the direct
            // turn.
            if (moveCenter.eulerAngles.y >= 180)
            {
                moveAngle = 360 + angle - moveCenter.eulerAngles.y;
            }
            else
            {
                moveAngle = 180 + angle - moveCenter.eulerAngles.y;
                if (moveAngle < 0)
                {
                    moveAngle = moveAngle + 180;
                }
                else
                {
                    moveAngle = moveAngle - 180;
                }
            }
        }

        angleType = moveAngle.directionFloat();
        float currYangle = rotateSpeedReal * Time.deltaTime;

        // The step is capped at the remaining angle so the turn does not overshoot the heading.
        if (currYangle.absFloat() > moveAngle.absFloat())
        {
            currYangle = moveAngle.absFloat();
        }
        if (moveCenter.eulerAngles.y != angle)
            moveCenter.eulerAngles = new Vector3(0, moveCenter.eulerAngles.y + currYangle * angleType, 0);

        //각도 배출끝

        //타겟의 반대쪽에서 끝점이 되도록

        if (actionCatch)
        {
            // Once past the player, the LookAt overrides the gradual turn and points straight at
            // the end point.
            moveCenter.LookAt(endPos);
        }
    }
    /// <summary>
    /// While hunting, the model's uniform scale follows the curve by scalePercent; when huntTime
    /// has reached the curve's length it drops back to the curve's start value.
    /// </summary>
    void scaleChange()
    {
        if (huntOn)
        {
            if (scaleCurveTimeLength > huntTime)
            {
                huntTime = scaleCurveTimeLength * scalePercent;
                scaleValue = scaleChangeCurve.Evaluate(huntTime);
            }
            else
            {
                huntTime = 0;
                scaleValue = scaleChangeCurve.Evaluate(0);
            }
        }
        else
        {
            huntTime = 0;
            scaleValue = scaleChangeCurve.Evaluate(0);
        }

        eagleModel.localScale = Vector3.one * scaleValue;
    }
    /// <summary>
    /// Height only changes while hunting and only inside two bands: within huntRange of the player
    /// on the dive, and within endRange of the end point after the pass; elsewhere the height is
    /// kept.
    /// </summary>
    void heightChange()
    {
        if (huntOn)
        {
            var currPos = transform.position;
            if (!actionCatch && playerDis < huntRange)
            {
                // Example: huntRange 30, approachDis 2, playerDis 17 gives 1 - 15/30 = 0.5, so the
                // dive curve is read at half its length.
                heigthPecent = 1 - (playerDis - approachDis) / huntRange;

                heightValue = 1 - heightDownCurve.Evaluate(heightDownTime * heigthPecent) / heightDownMid;
                // A heightValue of 1 lowers the eagle by the full maxHeight from firstHeigth, to
                // the player's height at setup.
                currPos.y = firstHeigth - maxHeight * heightValue;
            }
            else if(actionCatch && endDis<endRange)
            {
                heigthPecent = 1 - (endDis - approachDis) / endRange;

                heightValue = heightUpCurve.Evaluate(heightUpTime * heigthPecent) / heightUpMid;
                // Climbs from the catch height back toward firstHeigth as heightValue moves from 0
                // to 1.
                currPos.y = minHeidght + (firstHeigth - minHeidght) * heightValue;
            }
            transform.position = currPos;


        }
    }
    /// <summary>
    /// Advances along the old facing, turns the model to face moveTarget, then advances again along
    /// the new facing, each by moveSpeedReal times the frame time.
    /// </summary>
    void moveModel()
    {
        if (dontMove)
        {
            return;
        }
        eagleModel.position += eagleModel.forward * Time.deltaTime * moveSpeedReal;
        eagleModel.LookAt(moveTarget);
        eagleModel.position += eagleModel.forward * Time.deltaTime * moveSpeedReal;
    }
    #endregion        
    //디버그 용도 함수
    #region 디버그 용도 함수
    void debugMethod()
    {
        #region 시작지점
        if (startGizmo == null)
        {
            startGizmo = new GameObject();
            startGizmo.name = "Start";
            var comp = startGizmo.gameObject.AddComponent<TestGizmo>();
            comp.radius = 1;
            comp.color = Color.red;
        }
        startGizmo.transform.position = startPos;
        #endregion
        #region 중단 지점 
        if (wayGizmo == null)
        {
            wayGizmo = new GameObject();
            wayGizmo.name = "Way";
            var comp = wayGizmo.gameObject.AddComponent<TestGizmo>();
            comp.radius = 1;
            comp.color = Color.yellow;
        }
        #endregion
        #region 공격 지점 
        if (huntGizmo == null)
        {
            huntGizmo = new GameObject();
            huntGizmo.name = "Hunt";
            var comp = huntGizmo.gameObject.AddComponent<TestGizmo>();
            comp.radius = 1;
            comp.color = new Color(0.8f, 0.2f, 0.8f);
        }
        // Marker for where the dive band begins: huntRange from the player toward the eagle.
        huntGizmo.transform.position = playerPos + (eagleModel.position - playerPos).normalized * huntRange;
        wayGizmo.transform.position = wayPos;
        #endregion
        #region 플레이어 지점 
        if (playerGizmo == null)
        {
            playerGizmo = new GameObject();
            playerGizmo.name = "Player";
            var comp = playerGizmo.gameObject.AddComponent<TestGizmo>();
            comp.radius = 1;
            comp.color = Color.green;
        }
        playerGizmo.transform.position = playerPos;
        #endregion
        #region 끝 지점 
        if (endGizmo == null)
        {
            endGizmo = new GameObject();
            endGizmo.name = "End";
            var comp = endGizmo.gameObject.AddComponent<TestGizmo>();
            comp.radius = 1;
            comp.color = Color.blue;
        }
        endGizmo.transform.position = endPos;
        #endregion
        #region 선회 지점 
        if (idleRotateGizmo == null)
        {
            idleRotateGizmo = new GameObject();
            idleRotateGizmo.name = "IdelRotate";
            var comp = idleRotateGizmo.gameObject.AddComponent<TestGizmo>();
            comp.radius = 1;
            comp.color = Color.black;
        }
        idleRotateGizmo.transform.position = idleRotatePos.position;
        #endregion
    }
    #endregion

    #region 인터페이스 함수
    /// <summary>
    /// Both interface methods swap the followed transform; the old ScorpionCtrl is kept if the new
    /// target has none, so the controller and transform can refer to different objects.
    /// </summary>
    public void playerChange(Transform target)
    {
        playerTran = target;
        ScorpionCtrl ctrl = target != null ? target.GetComponent<ScorpionCtrl>() : null;
        if (ctrl != null) scorpionCtrl = ctrl;
    }

    public void targetChange(Transform target)
    {
        playerTran = target;
        ScorpionCtrl ctrl = target != null ? target.GetComponent<ScorpionCtrl>() : null;
        if (ctrl != null) scorpionCtrl = ctrl;
    }
    #endregion
}
/// <summary>
/// Serializable data pairing a BossState with a nextCheck flag on top of DisCheckAction's fields.
/// </summary>
[System.Serializable]
public class DisCheckAction_Mummy : DisCheckAction
{
    public BossState state;
    public bool nextCheck;
}
