/*
 * Moves a NavAgent toward a position or a Transform target at a speed scaled by a ratio that
 * stacked SpeedReduction entries lower, and routes AIActionType values to overridable hooks that
 * run optional actions from an AIActionSet. Awake fetches the NavAgent and empties the reduction
 * list, then Start applies realNavSpeed times chaseSpeed and, if isSpeedChack is set, starts a
 * coroutine that reapplies that product every physics step. goingTarget starts a coroutine that
 * keeps pointing the agent at targetTran while chaseOn holds, and stopChase clears chaseOn and the
 * path. guiSetting exposes these controls as buttons.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


[RequireComponent(typeof(NavAgent))]
public class AI_Base : GameObjectParent
{
    /// <summary>
    /// Must be assigned through setTarget or the inspector before goTarget or a chase runs, since
    /// both read its position.
    /// </summary>
    [SerializeField, Tooltip("추격할 타겟")] protected Transform targetTran;
    /// <summary>
    /// Serves both as the guard that stops a second targeting coroutine from starting and as the
    /// loop condition that ends the running one.
    /// </summary>
    [SerializeField, Tooltip("지속적인 추격중인지 확인")] protected bool chaseOn;
    /// <summary>
    /// Read once in startSetting to start speedChacing; while true, reductionCalculation leaves
    /// SetSpeed to that coroutine, and clearing it ends the coroutine on its next step.
    /// </summary>
    [SerializeField, Tooltip("지속적인 스피드갱신 확인")] protected bool isSpeedChack;

    protected NavAgent navAgent;
    /// <summary>
    /// Replaced by reductionCalculation with 1 minus the summed reductions, clamped at 0, so an
    /// inspector value lasts only until a reduction is added or removed.
    /// </summary>
    [SerializeField, Range(0, 3), Tooltip("스피드 비율")] protected float realNavSpeed;
    [SerializeField, Tooltip("실제 추격 스피드")] protected float chaseSpeed = 3.5f;
    [SerializeField, Tooltip("감속된 스피드값")] protected List<SpeedReduction> speedReductions;

    /// <summary>
    /// Positive means seconds between re-targets, negative means every frame, and zero means no
    /// re-targeting loop.
    /// </summary>
    [SerializeField, Range(-1, 3)] private float chaseWaitDelay;
    [SerializeField, Tooltip("액션 모음")] private AIActionSet gimmickActions = new AIActionSet();
    /// <summary>
    /// Keeps the reductions made by the speedDown button so that speedUp can find and remove them.
    /// </summary>
    List<SpeedReduction> testList = new List<SpeedReduction>();
    private void Awake()
    {
        navAgent = GetComponent<NavAgent>();
        // Replaces any serialized list, so every run starts with no reductions.
        speedReductions = new List<SpeedReduction>();
    }
    // Start is called before the first frame update
    void Start()
    {
        base.Start();
        startSetting();
    }
    /// <summary>
    /// 스타트때 처리할 것들 모음
    /// </summary>
    public void startSetting()
    {
        // Example: a ratio of 1 and a chaseSpeed of 3.5 give an agent speed of 3.5.
        navAgent.SetSpeed(realNavSpeed * chaseSpeed);
        if (isSpeedChack) StartCoroutine(speedChacing());
    }
    /// <summary>
    /// AI가 기본적으로 갖는 상태
    /// </summary>
    /// <param name="type"></param>
   public virtual void actionCall(AIActionType type )
    {
        switch (type)
        {
            case AIActionType.Idle:
                actionIdle();
                break;
            case AIActionType.Look:
                actionLook();
                break;
            case AIActionType.Chase:
                actionChase();
                break;
            case AIActionType.Attack:
                actionAttack();
                break;
            case AIActionType.etc:
                actionEtc();
                break;
            // Reached only by values outside the five handled types.
            default:
                Debug.Log("여기들어왔으면 몬스터 망한거야");
                break;
        }
    }
    /// <summary>
    /// 스피드를 감소시킴
    /// </summary>
    public void reductionSpeedAdd(SpeedReduction reduction)
    {
        // An entry IndexOf already finds is rejected and logged, so one reduction is never counted
        // twice.
        if (speedReductions.IndexOf(reduction) == -1)
        {
            speedReductions.Add(reduction);
            reductionCalculation();
        }
        else
        {
            Debug.Log("안먹어 퉤!");
        }
    }

    /// <summary>
    /// 감소시킨 스피드를 높임(원복)
    /// </summary>
    /// <param name="reduction"></param>
    public void reductionSpeedRemove(SpeedReduction reduction)
    {
        // Removing an entry that is not in the list only logs and leaves the ratio unchanged.
        if (speedReductions.IndexOf(reduction) != -1)
        {
            speedReductions.Remove(reduction);
            reductionCalculation();
        }
        else
        {
            Debug.Log("안지워 메롱~");
        }
    }
    /// <summary>
    /// 스피드비율을 계산해줌
    /// </summary>
    private void reductionCalculation()
    {
        // Example: reductions of 0.2 and 0.3 give 0.5; 0.6 and 0.7 give -0.3, clamped to 0, which
        // stops the agent; an empty list gives 1.
        float sp =1;
        for (int a =0;a< speedReductions.Count;a++)
        {
            sp -= speedReductions[a].reductionSpeed;
        }
        if (sp < 0) sp = 0;
        realNavSpeed = sp;
        // With isSpeedChack on, the new ratio is applied on the next fixed step instead.
        if (!isSpeedChack)
        {
            navAgent.SetSpeed(realNavSpeed * chaseSpeed);
        }
    }

    /// <summary>
    /// 원하는 위치로 가라
    /// </summary>
    /// <param name="targetPos"></param>
    public void goPos(Vector3 targetPos)
    {
        this.navAgent.SetDestination(targetPos);
    }

    /// <summary>
    /// 타겟 지정
    /// </summary>
    /// <param name="target"></param>
    public void setTarget(Transform target)
    {
        targetTran = target;
    }
    
    /// <summary>
    /// 지정한 타겟으로 가라
    /// </summary>
    public void goTarget()
    {
        // Sets the destination once; the agent does not follow later moves of the target.
        this.navAgent.SetDestination(targetTran.position);
    }

    /// <summary>
    /// 타겟팅할수있게 설정
    /// </summary>
    /// <param name="reTargetDeley"></param>
    public void goingTarget(float reTargetDeley = 0f)
    {
        // While a chase is running the call does nothing, and its delay argument is ignored too.
        if (!chaseOn)
        {
            chaseOn = true;
            // A zero argument keeps the current chaseWaitDelay, while any other value replaces it
            // for later chases as well.
            if (reTargetDeley != 0) chaseWaitDelay = reTargetDeley;
            StartCoroutine(targeting());
        }
    }

    /// <summary>
    /// 타겟팅을 멈춤
    /// </summary>
    public void stopChase()
    {
        chaseOn = false;
        // ResetPath clears the current destination so the agent stops, and the coroutine exits the
        // next time it checks chaseOn.
        navAgent.ResetPath();
    }

    /// <summary>
    /// 타겟팅 여부
    /// </summary>
    /// <returns></returns>
    protected virtual IEnumerator targeting()
    {
        // The delay is read once, so later changes do not switch branches; with zero, no
        // destination is set and the coroutine ends while chaseOn stays true, so further
        // goingTarget calls do nothing until stopChase.
        if (chaseWaitDelay > 0)
        {
            while (chaseOn)
            {
                navAgent.SetDestination(targetTran.position);
                yield return new WaitForSeconds(chaseWaitDelay);
            }
        }
        else if (chaseWaitDelay < 0)
        {
            while (chaseOn)
            {
                navAgent.SetDestination(targetTran.position);
                yield return new WaitForEndOfFrame();
            }
        }
        //chaseWaitDelay == 0: 원하는 지점에 가서 타겟 하지 않음 , 음수면 계속체크
        yield return null;
    }
    /// <summary>
    /// 스피드 지속 체크
    /// </summary>
    /// <returns></returns>
    private IEnumerator speedChacing()
    {
        Debug.Log("속도 확인 지속 시작");
        // isSpeedChack is checked again on every fixed step.
        while (isSpeedChack)
        {
            navAgent.SetSpeed(realNavSpeed * chaseSpeed);
            yield return new WaitForFixedUpdate();
        }
        Debug.Log("속도 확인 지속 끝");
    }

    /// <summary>
    /// 임시 액션처리
    /// </summary>
    /// <param name="other"></param>
    private void OnTriggerEnter(Collider other)
    {
        // Compares the tag string and only logs.
        if (other.tag == "PLAYER")
        {
            Debug.Log("공격을 해야하는 구간입니당");
        }
    }

    /// <summary>
    /// Each private action forwards to a public virtual hook; the base hook runs the matching
    /// AIActionSet entry when it is set, and a subclass can override the hook to replace it.
    /// </summary>
    private void actionIdle() { actionIdleChild(); }
    public virtual void actionIdleChild()
    {
        if (gimmickActions.idle != null) gimmickActions.idle.action();
    }

    private void actionLook() { actionLookChild(); }
    public virtual void actionLookChild()
    {
        if (gimmickActions.look != null) gimmickActions.look.action();
    }


    private void actionChase() { actionChaseChild(); }
    public virtual void actionChaseChild()
    {
        if (gimmickActions.chase != null) gimmickActions.chase.action();
    }


    private void actionAttack() { actionAttackChild(); }
    public virtual void actionAttackChild()
    {
        if (gimmickActions.attack != null) gimmickActions.attack.action();
    }


    private void actionEtc() { actionEtcChild(); }
    public virtual void actionEtcChild()
    {
        if (gimmickActions.etc != null) gimmickActions.etc.action();
    }

    private void actionGameOver() { actionGameOverChild(); }
    public virtual void actionGameOverChild()
    {
        if (gimmickActions.gameOver != null) gimmickActions.gameOver.action();
    }

    public override void guiSetting()
    {
        // Restarts a chase with the current chaseWaitDelay.
        if(GUILayout.Button("targetingOn")) goingTarget(chaseWaitDelay);
        if(GUILayout.Button("targetingOff")) stopChase();
        if (GUILayout.Button("speedDown"))
        {
            // Each press adds a new instance, so presses stack: two presses give a ratio of 0.6.
            SpeedReduction test = new SpeedReduction();
            test.reductionSpeed = 0.2f;
            testList.Add(test);
            reductionSpeedAdd(test);
        }
        if (GUILayout.Button("speedUp"))
        {
            SpeedReduction test = null;
            // Picks the first non-null recorded reduction and does nothing if none is left.
            for (int a = 0; a < testList.Count; a++)
            {
                if (testList[a] != null)
                {
                    test = testList[a];
                    break;
                }
            }
            if (test == null) return;
            reductionSpeedRemove(test);
            testList.Remove(test);
        }
    }
}





/// <summary>
/// Inspector data of speed and rotation curves for three phases (toward the start point, from start
/// to end point, while turning), with a start distance and a longest speed-change time for turning.
/// </summary>
[Serializable]
public class EagleRotateAndSpeed
{
    [Header("스타드점까지"),Tooltip("속도 변화")] public AnimationCurve speedStart;
    [Tooltip("회전 변화")] public AnimationCurve rotateStart;
    [Tooltip("스타트지점으로 가는 거리")] public float startChangeRange;

    [Header("스타트점에서 엔드점까지"), Tooltip("속도 변화")] public AnimationCurve speedEnd;
    [Tooltip("회전 변화")] public AnimationCurve rotateEnd;

    [Header("선회중"),Tooltip("속도 변화")] public AnimationCurve speedRotate;
    [Tooltip("회전 변화")] public AnimationCurve rotateRotate;
    [Tooltip("선회중 속도 변경 최대시간")] public float rotateChangeTime;
}
