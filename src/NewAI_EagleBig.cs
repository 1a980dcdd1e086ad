/*
 * Drives a swooping enemy that appears a set distance from a target, homes in on it, and either
 * grabs it or flies on past. A coroutine started by startLife calls stateCalc and then stateCheck
 * once per frame. stateCalc does the steering for the current state and asks for transitions
 * through changeState, which only stores nextState. stateCheck then applies that state and runs
 * its entry actions once. Trigger callbacks keep the list of bodies inside the grab volume, which
 * targetInCheck and attackCheck read.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using SolidLibray;
using UnityEngine.UI;

public class NewAI_EagleBig : MonoBehaviour, I_AIStateChange
{
    [SerializeField, SolidName(true)]
    private Transform chaseTarn;
    /// <summary>
    /// Point the model steers toward. It follows the target only during the first warningTime
    /// seconds of Follow and then stays fixed. Entering Attack moves it 20 units ahead of the model
    /// so the model flies on.
    /// </summary>
    private Vector3 chasePos;
    [SerializeField, SolidName(true)]
    private Transform modelTran;
    [SerializeField, SolidName(true)]
    private Animator modelAni;
    private Animator transAni;
    [SerializeField, SolidName(true)]
    private Transform warningUITran;
    [SerializeField, SolidName("UI고정시간")]
    private float warningTime;
    private float warningTimeTemp;
    [SerializeField, SolidName("재추격대기시간")]
    private float reHuntTime;

    [SerializeField, SolidName(true)]
    private M_EagleState nowState;
    [SerializeField, SolidName(true)]
    private M_EagleState nextState;
    [SerializeField, SolidName(true)]
    private bool isLife;
    [SerializeField, SolidName(true)]
    private float targetDis;
    [SerializeField, SolidName(true)]
    private float targetDir;
    [SerializeField, SolidName("회전속도")]
    private float rotateSpeed;
    private float realRotateSpeed;
    private Vector3 nextPosition;
    [SerializeField, SolidName("기본이동속도")]
    private float moveSpeed;
    [SerializeField, SolidName("이동속도변환")]
    private AnimationCurve moveSpeedCurve;
    [SerializeField, SolidName("추격시작 거리")]
    private float startRange;
    [SerializeField, SolidName("공격시작 거리")]
    private float attackRange;
    /// <summary>
    /// This is 0 at or beyond startRange and rises toward 1 as the distance shrinks. With
    /// startRange 20 and targetDis 5 it gives (20-5)/20 = 0.75, and that value is sampled from
    /// moveSpeedCurve.
    /// </summary>
    private float speedCurveTemp
    {
        get
        {
            return Mathf.Max(0, (startRange - targetDis) / startRange);
        }
    }
    
    private float realMoveSpeed
    {
        get
        {
            return moveSpeed * moveSpeedCurve.Evaluate(speedCurveTemp);
        }
    }
    [SerializeField, SolidName(true)]
    private TriggerEventBase trigger;
    [SerializeField, SolidName(true)]
    private Transform getTargetPivot;

    /// <summary>
    /// Shared timer. In None it counts the wait, and in Follow it drives the warning marker's
    /// 0-to-1 slide. Entering None, Follow or GameOver resets it.
    /// </summary>
    private float timeTemp;
    private bool isGameOver;

    [SerializeField]
    private bool isDebug;

    // Start is called before the first frame update
    public void Start()
    {
        // Caches the Animator on this object, which is separate from modelAni. Registers enter and
        // exit callbacks on the trigger, with the middle callback left null.
        transAni = GetComponent<Animator>();
        trigger.setTriggerESE(enterTarget, null, exitTarget);
    }

    /// <summary>
    /// A transform that enters twice is listed twice, so it needs two exits before targetInCheck
    /// stops finding it.
    /// </summary>
    List<Transform> triggerInTarget = new List<Transform>();
    private void enterTarget(Transform target)
    {
        Debug.Log("타겟 들어옴 " + target.name);
        triggerInTarget.Add(target);
    }
    private void exitTarget(Transform target)
    {
        Debug.Log("타겟 나감" + target.name);
        triggerInTarget.Remove(target);
    }
    /// <summary>
    /// isLife guards against a second loop on repeated calls. With no target assigned, it uses the
    /// one MovePoint.instens.getPlayer returns.
    /// </summary>
    public void startLife()
    {
        if (!isLife)
        {
            isLife = true;
            if(chaseTarn == null)
            {
                chaseTarn = MovePoint.instens.getPlayer();
            }
            StartCoroutine(life());
        }
    }
    /// <summary>
    /// Because check follows calc, a transition requested in calc has its entry actions done before
    /// the next calc runs. The loop ends once isLife is false.
    /// </summary>
    IEnumerator life()
    {
        WaitForEndOfFrame wait = new WaitForEndOfFrame();

        while (isLife)
        {
            updateInit();
            stateCalc();
            stateCheck();
            yield return wait;
        }

    }
    void updateInit()
    {
    }


    void stateCalc()
    {
        switch (nowState)
        {
            case M_EagleState.None:
                timeTemp += Time.deltaTime;
                if (timeTemp > reHuntTime)
                {
                    changeState(M_EagleState.Start);
                }
                break;
            case M_EagleState.Start:
                break;
            case M_EagleState.Follow:
                // After warningTime the last seen position is kept, so later target movement no
                // longer changes the path.
                if(warningTimeTemp < warningTime)
                {
                    warningTimeTemp += Time.deltaTime;
                    chasePos = chaseTarn.position;
                }
                nextMoveDisDirCalc(chasePos);
                moveRot();
                movePos();

                // Slides the warning marker from the model to a point targetDis ahead along its
                // facing over about one second. Lerp clamps t values above 1.
                if (timeTemp < 1f)
                {
                    timeTemp += Time.deltaTime;
                }
                warningUITran.SetPositionAndRotation(Vector3.Lerp(modelTran.position, modelTran.position + modelTran.forward * targetDis,timeTemp), modelTran.rotation);

                if (targetDis < attackRange)
                {
                    changeState(M_EagleState.Attack);
                }
                break;
            case M_EagleState.Attack:
                nextMoveDisDirCalc(chasePos);
                moveRot();
                movePos();
                break;
            case M_EagleState.End:
                nextMoveDisDirCalc(chasePos);
                moveRot();
                movePos();
                // Within 0.5 units of the aim point the pass ends. It goes to GameOver if
                // attackCheck grabbed the target, otherwise back to None for another wait.
                if(targetDis < 0.5f)
                {
                    if (isGameOver)
                    {
                        changeState(M_EagleState.GameOver);
                    }
                    else
                    {
                        changeState(M_EagleState.None);
                    }
                }
                break;
            case M_EagleState.GameOver:
                break;
        }
    }

    void stateCheck()
    {
        if (nowState != nextState)
        {
            nowState = nextState;
            switch (nowState)
            {
                case M_EagleState.None:
                    timeTemp = 0;
                    modelTran.gameObject.SetActive(false);
                    break;
                case M_EagleState.Start:
                    // Places the model startRange units from the target along world -Z and faces
                    // it toward the target. The offset is then +Z, so Atan2(x, z) gives a yaw of
                    // 0.
                    modelTran.position = chaseTarn.position - Vector3.forward * startRange;
                    nextPosition = chaseTarn.position - modelTran.position;
                    targetDir = Mathf.Atan2(nextPosition.x, nextPosition.z) * Mathf.Rad2Deg;
                    modelTran.eulerAngles = new Vector3(0, targetDir, 0);
                    modelTran.gameObject.SetActive(true);
                    warningUITran.gameObject.SetActive(true);
                    warningUITran.position = modelTran.position;
                    changeState(M_EagleState.Follow);
                    break;
                case M_EagleState.Follow:
                    warningTimeTemp = 0;
                    timeTemp = 0;
                    break;
                case M_EagleState.Attack:
                    // If the target is not inside the trigger, the attack animation is skipped and
                    // End is applied on the next stateCheck.
                    chasePos = modelTran.position + modelTran.forward * 20;
                    if (targetInCheck())
                    {
                        transAni.SetBool("Attack", true);
                        modelAni.SetTrigger("Attack");
                    }
                    else
                    {
                        changeState(M_EagleState.End);
                    }
                    break;
                case M_EagleState.End:
                    warningUITran.gameObject.SetActive(false);
                    transAni.SetBool("Attack", false);
                    break;
                case M_EagleState.GameOver:
                    timeTemp = 0;
                    modelTran.gameObject.SetActive(false);
                    break;
            }
        }
    }
    /// <summary>
    /// Turns targetDir into the signed shortest turn from the current yaw, in the range -180..180.
    /// If its size exceeds one frame's step, realRotateSpeed is that step in the direction
    /// directionFloat gives. Otherwise it takes the whole remainder, so the turn lands without
    /// overshoot. For example, rotateSpeed 90 at 0.02 s gives a 1.8° step: a 30° gap turns 1.8° and
    /// a 1° gap turns 1°.
    /// </summary>
    protected void nextMoveDisDirCalc(Vector3 chaseVector)
    {
        nextPosition = chaseVector - modelTran.position;
        targetDis = Vector3.Distance(modelTran.position, chaseVector);
        targetDir = Mathf.Atan2(nextPosition.x, nextPosition.z) * Mathf.Rad2Deg;
        targetDir = Mathf.DeltaAngle(modelTran.eulerAngles.y, targetDir);
        if (solidTooth.absFloat(targetDir) > rotateSpeed * Time.deltaTime)
        {
            realRotateSpeed = rotateSpeed * (solidTooth.directionFloat(targetDir)) * Time.deltaTime;
        }
        else
        {
            realRotateSpeed = targetDir;
        }
    }

    private void moveRot(float deltaSpeed = 1)
    {
        modelTran.Rotate(0, realRotateSpeed * deltaSpeed, 0);
    }
    private void movePos(float deltaSpeed = 1)
    {
        modelTran.Translate(Vector3.forward * realMoveSpeed * deltaSpeed * Time.deltaTime);
    }
    public void changeState(M_EagleState stateNext)
    {
        nextState = stateNext;
    }
    /// <summary>
    /// Enum.Parse matches case-sensitively and throws on a name that is not an M_EagleState member.
    /// </summary>
    public void changeState(string stateNextStr)
    {
        changeState((M_EagleState)System.Enum.Parse(typeof(M_EagleState), stateNextStr));
    }

    /// <summary>
    /// Parents the grabbed target to getTargetPivot and tweens it to the pivot's origin over 0.3 s.
    /// The target must carry NewAI_PlayableScorpionTrans. isGameOver set here makes End choose
    /// GameOver.
    /// </summary>
    public void attackCheck()
    {
        if (targetInCheck())
        {
            isGameOver = true;
            MovePoint.instens.inputLockOn();
            chaseTarn.SetParent(getTargetPivot);
            chaseTarn.DOLocalMove(Vector3.zero, 0.3f);
            chaseTarn.GetComponent<NewAI_PlayableScorpionTrans>().stopDeath();
        }
    }
    public bool targetInCheck()
    {
        return (triggerInTarget.IndexOf(chaseTarn) != -1);
    }
    private void OnGUI()
    {
        if (isDebug && GUILayout.Button("          시작"))
        {
            startLife();
        }

    }
}
