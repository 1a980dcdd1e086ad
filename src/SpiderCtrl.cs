/*
 * Runs a small spider state machine on a model that has its own Animator and NavAgent. Start stops
 * the agent and, only when isDebug is on, starts the life coroutine. At the end of each frame,
 * life advances timeTemp, optionally chases targetTran, then runs checkState for entry actions and
 * updateState for per-state logic. changeState only records nextState; the switch happens at the
 * next checkState, which compares it with nowState.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//거미의 상태
public enum SpiderState
{
    None = 0,
    Idle,
    Idle_Action,
    Walk,
    Run,
    Watching,
    CareEgg,
    Sleep,
    Fall,
    Landing,
    Attack,
}

public class SpiderCtrl : MonoBehaviour
{
    [SerializeField]
    private SpiderState nowState;

    [SerializeField]
    private float moveSpeed;


    [SerializeField]
    private Transform modelTran;
    [SerializeField]
    private Transform targetTran;

    [Header("Debug")]
    [SerializeField]
    private bool isDebug;

    /// <summary>
    /// Keeps the life loop running; clearing it ends the coroutine after the current pass.
    /// </summary>
    [SerializeField]
    private bool isLife;
    [SerializeField]
    private bool isChase;

    [SerializeField]
    private SpiderState nextState;
    /// <summary>
    /// Seconds since the last entry into Idle; life adds to it every frame.
    /// </summary>
    [SerializeField]
    private float timeTemp;



    /// <summary>
    /// How long Idle lasts, chosen on entering Idle and compared against timeTemp in updateState.
    /// </summary>
    private float idleRandomTime;

    private Animator modelAni;
    private NavAgent modelNav;

    //추격대상 관련 변수
    private float disChase;     //추격대상과의 거리
    private Vector3 dirChase;   //추격대상과의 방향
    private float angleChase;   //추격대상과의 각도(모델링 방법기준

    private void Start()
    {
        modelAni = modelTran.GetComponent<Animator>();
        modelNav = modelTran.GetComponent<NavAgent>();
        modelNav.dontMove();
        if (isDebug)
        {
            isLife = true;
            StartCoroutine(life());
        }
    }

    //타겟 인식용 함수
    IEnumerator life()
    {
        WaitForEndOfFrame wait = new WaitForEndOfFrame();

        while (isLife)
        {
            timeTemp += Time.deltaTime;
            if (isChase)
            {
                calculationTarget();
                checkTarget();
            }
            
            checkState();
            updateState();


            yield return wait;
        }
    }



    //추격하고자 하는 대상과의 관련된 연산식
    void calculationTarget()
    {
        if (targetTran == null)
        {
            changeState(SpiderState.Idle);
            return;
        }
        disChase = Vector3.Distance(modelTran.position, targetTran.position);
        dirChase = targetTran.position - modelTran.position;
        // World-space heading in degrees from +z. For example, a target straight along +x gives
        // 90.
        angleChase = Mathf.Atan2(dirChase.x, dirChase.z) * Mathf.Rad2Deg;
    }


    //추격대상을 따라다니는
    void checkTarget()
    {
        //이동
        modelNav.nextPosReset();
        modelNav.SetDestination(targetTran);

        //이동계산
        Vector3 sample = modelTran.InverseTransformDirection(modelNav.RealNavAgent.desiredVelocity).normalized * moveSpeed;   //목표지점도달 기본값
        float tempAngle = Mathf.Atan2(sample.x, sample.z) * Mathf.Rad2Deg; //최종적 방향

        // The desired velocity in the model's local frame is normalised and scaled by moveSpeed,
        // so Forward and Turn range over ±moveSpeed. For example, a path straight to the model's
        // left gives Forward 0 and Turn −moveSpeed, and no velocity gives both 0.
        modelAni.SetFloat("Forward", sample.z);
        modelAni.SetFloat("Turn", sample.x);
    }


    void checkState()
    {
        // Entry actions run only when nextState differs, so a state set in both fields from the
        // inspector never gets its entry step.
        if (nowState == nextState)
        {
            return;
        }
        nowState = nextState;

        switch (nowState)
        {
            case SpiderState.None:
                break;
            case SpiderState.Idle:
                modelAni.SetFloat("Idle", 0);
                timeTemp = 0;

                // Float Random.Range includes both ends, so the wait is anywhere from 1 to 4
                // seconds.
                idleRandomTime = Random.Range(1f, 4f);
                break;
            case SpiderState.Idle_Action:
                modelAni.SetFloat("Idle", 1);
                break;
            case SpiderState.Walk:
                break;
            case SpiderState.Run:
                break;
            case SpiderState.Watching:
                break;
            case SpiderState.CareEgg:
                break;
            case SpiderState.Sleep:
                break;
            case SpiderState.Fall:
                break;
            case SpiderState.Landing:
                break;
            case SpiderState.Attack:
                break;
        }
    }



    void updateState()
    {
        switch (nowState)
        {
            case SpiderState.None:
                break;
            case SpiderState.Idle:
                // For example, with idleRandomTime 2.3, Idle_Action is requested once more than
                // 2.3 seconds have passed since entering Idle. The request takes effect at the
                // next frame's checkState.
                if (timeTemp > idleRandomTime)
                {
                    changeState(SpiderState.Idle_Action);       //시간이 지나면 이상한 행동 실행후 돌아오기
                }


                break;
            case SpiderState.Idle_Action:
                break;
            case SpiderState.Walk:
                break;
            case SpiderState.Run:
                break;
            case SpiderState.Watching:
                break;
            case SpiderState.CareEgg:
                break;
            case SpiderState.Sleep:
                break;
            case SpiderState.Fall:
                break;
            case SpiderState.Landing:
                break;
            case SpiderState.Attack:
                break;
        }
    }

    void changeState(SpiderState nextState)
    {
        // Only the request is stored. Calls made before checkState in the same life pass, such as
        // from calculationTarget, take effect that frame.
        this.nextState = nextState;
    }
}
