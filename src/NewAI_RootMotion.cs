/*
 * Base for characters moved by root motion. NavAgent only plans the path, because Awake calls
 * dontMove, and steering is written into the Animator's Forward, Turn and MoveSpeed parameters.
 * Start fills chaseTarget with the player when none is set, applies moveSpeed and then calls the
 * subclass init. After lifeStart, a coroutine runs once per frame until isLife is cleared. It
 * calls stateCalc then stateCheke, or, while a look-at request is active, only turns toward
 * lookAtTarget.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SolidLibray;

[RequireComponent(typeof(NavAgent))]
public abstract class NewAI_RootMotion : MonoBehaviour,I_Init,I_AIStateChange,I_LookAtSet
{
    [Header("기획자모드 Ctrl+Shift+D")]
    [SerializeField][SolidName(true)] bool isDebug = false;
    [SerializeField][SolidName(true)] protected Animator ani_;
    [SerializeField][SolidName(true)] protected Transform tran_;
    [SerializeField][SolidName(true)] protected Transform chaseTarget;
    [SerializeField][SolidName(true)] protected bool isLife = false;
    [SerializeField][SolidName(true)] protected bool isChase = false;
    protected NavAgent nav_;

    [SerializeField] [SolidName(true)] protected bool lockMove = false;
    [SerializeField] [SolidName(true)] protected bool lockRotate = false;

    /// <summary>
    /// true면 락 걸림
    /// </summary>
    [SerializeField][SolidName(true)] protected bool lockSpeed = false;

    /// <summary>
    /// Filled by nextChaseTargetCalc: distance and world yaw in degrees to the last chased
    /// position.
    /// </summary>
    protected float targetDis = 0;
    protected float targetDir = 0;
    /// <summary>
    /// Nav agent's desired velocity in local space, normalized; z feeds Forward and x feeds Turn.
    /// </summary>
    protected Vector3 nextPosition;

    [SerializeField] bool isNotNavNext;

    protected string forwardTag = "Forward";
    protected string turnTag = "Turn";
    protected string moveSpeedTag = "MoveSpeed";

    [Header("Move")]
    [SerializeField][SolidName("이동속도",false)] protected float moveSpeed = 1f;

    void Awake()
    {
        if (ani_ == null)
            ani_ = GetComponent<Animator>();
        if (tran_ == null)
            tran_ = GetComponent<Transform>();

        nav_ = tran_.GetComponent<NavAgent>();
        if (nav_ != null)
            nav_.dontMove();
        
    }

    void Start()
    {
        
        if (chaseTarget == null && GameManager.instens != null)
        {
            chaseTarget = GameManager.instens.getPlayerTran();
        }

        if (ani_ != null)
        {
            ani_.SetFloat(moveSpeedTag, moveSpeed);

        }

         

        init();
    }    

    

    #region AI
    

    bool isLookAt = false;
    protected Transform lookAtTarget;
    ActionEvent lookAtAction;

    public abstract void init();

    protected abstract void chaseInit();

    protected abstract void stateCalc();

    protected abstract void stateCheke();

    public abstract void changeState(string nextStateStr);

    protected virtual void moving()
    {
        nextMovePos(chaseTarget.position);
        moveAll(nextPosition);
    }

    /// <summary>
    /// A target straight to the right gives a local direction of (1,0,0), which is Forward 0 and
    /// Turn 1. The height is then set to the body's own, so distance and yaw ignore height
    /// difference.
    /// </summary>
    protected void nextMovePos(Vector3 chasePos)
    {
        nav_.SetDestination(chasePos);
        nextPosition = tran_.InverseTransformDirection(nav_.RealNavAgent.desiredVelocity).normalized;
        chasePos.y = tran_.position.y;
        nextChaseTargetCalc(chasePos);
    }

    protected void nextChaseTargetCalc(Vector3 chasePos)
    {
        targetDis = Vector3.Distance(tran_.position, chasePos);

        Vector3 agentVecter = chasePos - tran_.position;
        // Atan2(x, z) follows Unity's yaw convention: a target along +z gives 0 and one along +x
        // gives 90 degrees, comparable with eulerAngles.y through Mathf.DeltaAngle.
        targetDir = Mathf.Atan2(agentVecter.x, agentVecter.z) * Mathf.Rad2Deg;
    }

    /// <summary>
    /// Each parameter is damped over 0.1 seconds; a set lockMove or lockRotate drives Forward or
    /// Turn toward 0 instead of the computed value.
    /// </summary>
    protected void moveAll(Vector3 movePos,float speederPos = 1f,float speederRot = 1f,float speeder = 1f)
    {
        if (!lockSpeed)
        {
            ani_.SetFloat(moveSpeedTag, moveSpeed * speeder, 0.1f, Time.deltaTime);
        }
        else
        {
            ani_.SetFloat(moveSpeedTag, moveSpeed * speeder, 0.1f, Time.deltaTime);

        }
        if(!lockMove)
        {
            ani_.SetFloat(forwardTag, movePos.z * speederRot, 0.1f, Time.deltaTime);
        }
        else
        {
            ani_.SetFloat(forwardTag, 0, 0.1f, Time.deltaTime);
        }
        if (!lockRotate)
        {
            ani_.SetFloat(turnTag, movePos.x * speederPos, 0.1f, Time.deltaTime);
        }
        else
        {
            ani_.SetFloat(turnTag, 0, 0.1f, Time.deltaTime);
        }
    }

    protected void movePos(Vector3 movePos,float speederPos = 1f)
    {
        if (!lockMove)
        {
            ani_.SetFloat(forwardTag, movePos.z * speederPos, 0.1f, Time.deltaTime);
        }
        else
        {
            ani_.SetFloat(forwardTag, 0, 0.1f, Time.deltaTime);
        }
    }

    protected void moveRot(Vector3 movePos,float speederRot = 1f)
    {
        if (!lockRotate)
        {
            ani_.SetFloat(turnTag, movePos.x * speederRot, 0.1f, Time.deltaTime);
        }
        else
        {
            ani_.SetFloat(turnTag, 0, 0.1f, Time.deltaTime);
        }
    }

    /// <summary>
    /// With lockSpeed set, MoveSpeed keeps its last value.
    /// </summary>
    protected void moveSpeeder(float speeder = 1f)
    {
        if (!lockSpeed)
        {
            ani_.SetFloat(moveSpeedTag, moveSpeed * speeder, 0.1f, Time.deltaTime);
        }
    }

    /// <summary>
    /// Resets the nav agent's next position and lets the subclass refresh chase data before
    /// deciding anything. stateCalc runs before stateCheke, so a change requested in stateCalc is
    /// applied in the same frame and the new state's stateCalc first runs on the next frame.
    /// </summary>
    IEnumerator Cro_chaseLife()
    {
        WaitForEndOfFrame wait = new WaitForEndOfFrame();
        while (isLife)
        {
            nav_.nextPosReset();
            chaseInit();
            if (!isLookAt)
            {
                stateCalc();
                stateCheke();
            }
            else
            {
                // Look-at mode suspends the state machine: the body turns in place with Forward
                // held at 0. Once within 5 degrees, the optional action fires, lookAtChild runs
                // and state processing resumes on the next frame.
                nextMovePos(lookAtTarget.position);
                moveRot(nextPosition);
                ani_.SetFloat(forwardTag, 0, 0.1f, Time.deltaTime);

                if (solidTooth.absFloat(Mathf.DeltaAngle(tran_.eulerAngles.y, targetDir)) < 5)
                {
                    if (lookAtAction)
                    {
                        lookAtAction.action();
                    }
                    lookAtChild();
                    isLookAt = false;
                }
            }
            yield return wait;
        }
    }

    /// <summary>
    /// lookAt이 끝난 시점에 호출.
    /// </summary>
    protected virtual void lookAtChild()
    {
        
    }

    public void lifeStart()
    {
        // Guarded so a second call while alive does not start a second coroutine; lifeStartChild
        // runs before the coroutine starts.
        if (!isLife)
        {
            isLife = true;
            lifeStartChild();
            StartCoroutine(Cro_chaseLife());
        }
    }
    protected virtual void lifeStartChild()
    {

    }

    public void lifeStop()
    {
        // The coroutine exits when it next checks isLife after its end-of-frame wait;
        // lifeStopChild runs immediately.
        isLife = false;
        lifeStopChild();
    }
    protected virtual void lifeStopChild()
    {

    }

    public virtual void lookAtTran(Transform lookAtTran, ActionEvent action)
    {
        // Takes over the loop until the facing condition in Cro_chaseLife is met; a later call
        // replaces the target and action.
        isLookAt = true;
        lookAtTarget = lookAtTran;
        lookAtAction = action;
        lookAtStart();
    }
    protected virtual void lookAtStart()
    {

    }
    public virtual void chaseStart()
    {
        // isChase is left unchanged when there is no target.
        if (chaseTarget != null)
        {
            isChase = true;
        }
    }

    public virtual void chaseStart(Transform newTarget)
    {
        chaseTarget = newTarget;
       
        chaseStart();
    }

    public virtual void chaseStop()
    {
        Debug.Log("추격 중지 요청");
        isChase = false;
    }

    public virtual void changeChaseTarget(Transform nextChaseTarget)
    {
        chaseTarget = nextChaseTarget;
    }

    public virtual void moveStop()
    {
        lockMove = true;
    }

    public virtual void rotateStop()
    {
        lockRotate = true;
    }

    public virtual void moveStart()
    {
        lockMove = false;
    }

    public virtual void rotateStart()
    {
        lockRotate = false;
    }

    public virtual void allStop()
    {
        lockMove = true;
        lockRotate = true;
    }

    public virtual void allStart()
    {
        lockMove = false;
        lockRotate = false;
    }

    public void OnGUI()
    {
        // Debug buttons are drawn only when isDebug is set; subclasses add their own through
        // onGUIChild.
        if (isDebug)
        {
            if (GUILayout.Button("시작"))
            {
                lifeStart();
            }

            if (GUILayout.Button("추격"))
            {
                chaseStart();
            }
            onGUIChild();
        }
    }
    protected virtual void onGUIChild()
    {

    }
    #endregion
}
