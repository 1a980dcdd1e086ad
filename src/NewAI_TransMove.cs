/*
 * Gives the AI movers their shared base. Awake finds the Animator, Transform and NavAgent and
 * calls dontMove on the agent. Start falls back to GameManager's player as the chase target and
 * calls the subclass init. lifeStart sets isLife and starts a coroutine that runs at the end of
 * each frame: it resets the NavAgent's next position, then calls chaseInit, stateCalc and
 * stateCheke in that order. Helpers compute distance and bearing to a point and a yaw step capped
 * by rotateSpeed, and move the transform forward.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SolidLibray;
/// <summary>
/// 추격체를 추격하고 따라붙음
/// </summary>
[RequireComponent(typeof(NavAgent))]
public abstract class NewAI_TransMove : MonoBehaviour,I_Init, I_AIStateChange//object를 끌고 다님
{ 
    #region 설정 변수
    [Header("기획자모드 Ctrl+Shift+D")]
    [SerializeField,SolidName(true)] protected bool isDebug;

    /// <summary>
    /// When unassigned, Awake falls back to the Animator and Transform on this object.
    /// </summary>
    [SerializeField, SolidName(true)] protected Animator ani_;
    [SerializeField, SolidName(true)] protected Transform tran_;

    [Header("MOVE")]
    [SerializeField, SolidName("추격체",true)] protected Transform chaseTarget;

    /// <summary>
    /// Yaw in degrees applied by the next moveRot; nextMoveRotCalc sets it.
    /// </summary>
    protected float realRotateSpeed;
    //보정용 기물
    protected NavAgent nav_;

    /// <summary>
    /// nextMoveRotCalc stores a normalized local-space direction here, taken from the agent's
    /// desired velocity.
    /// </summary>
    [SerializeField, SolidName(true)] protected Vector3 nextPosition;
    /// <summary>
    /// Distance to and world bearing of the last point given to nextMoveDisDirCalc; the bearing is
    /// in degrees from +Z toward +X.
    /// </summary>
    [SerializeField, SolidName(true)] protected float targetDis;
    [SerializeField, SolidName(true)] protected float targetDir;
    /// <summary>
    /// Keeps the life coroutine looping; once false, the loop ends after its current frame.
    /// </summary>
    [SerializeField, SolidName(true)] protected bool isLife;
    [SerializeField, SolidName(true)] protected bool isChase;

    
    [SerializeField, SolidName(true)] protected AIRotateType aIRotateType;

    /// <summary>
    /// Animator parameter names used by subclasses.
    /// </summary>
    protected string forwardTag = "Forward";
    protected string turnTag = "Turn";
    protected string moveSpeedTag = "MoveSpeed";
    [SerializeField,SolidName("이동속도")] protected float moveSpeed = 1f;
    /// <summary>
    /// Most yaw allowed in one second under MaxRotLimit.
    /// </summary>
    [SerializeField, SolidName("초당 회전각")] protected float rotateSpeed = 100f;
    #endregion
    #region function
    public abstract void init();
    protected abstract void chaseInit();
    protected abstract void stateCalc();
    protected abstract void stateCheke();
    public abstract void changeState(string nextStateSrt);


    private void Awake()
    {
        if (ani_ == null)
        {
            ani_ = GetComponent<Animator>();
        }
        if (tran_ == null)
        {
            tran_ = GetComponent<Transform>();
        }
        // RequireComponent makes a NavAgent present; the agent then supplies paths through
        // SetDestination and desiredVelocity.
        nav_ = tran_.GetComponent<NavAgent>();
        if (nav_ != null)
        {
            nav_.dontMove();
        }
    }
    // Use this for initialization
    void Start()
    {
        // An inspector target wins; otherwise the player from GameManager is used, when a
        // GameManager exists.
        if (chaseTarget == null && GameManager.instens != null)
        {
            chaseTarget = GameManager.instens.getPlayerTran();
        }
        init();
    }

    protected virtual void moving()
    {
        if (chaseTarget != null)
        {
            // Both calculations need a target; without one, moveRot and movePos reuse the last
            // realRotateSpeed.
            nextMoveDisDirCalc(chaseTarget.position);
            nextMoveRotCalc(chaseTarget.position);
        }
        moveRot();
        movePos();
    }
    /// <summary>
    /// 다음 방향을 계산하는 함수
    /// </summary>
    protected void nextMoveRotCalc(Vector3 targetPos)
    {
        nav_.SetDestination(targetPos);
        // Moves the desired velocity into local space, so its angle is measured from the current
        // heading.
        nextPosition = tran_.InverseTransformDirection(nav_.RealNavAgent.desiredVelocity).normalized;
        // Signed turn in degrees: 0 is straight ahead and positive is to the right, so local (1,
        // 0, 1) gives 45.
        float directionAngle = Mathf.Atan2(nextPosition.x, nextPosition.z) * Mathf.Rad2Deg;
        switch (aIRotateType)
        {
            case AIRotateType.MaxRotLimit:
                // Caps the step: with rotateSpeed 100 at 60 fps the cap is about 1.67 degrees, so
                // a 45 degree turn moves 1.67 per frame while a 1 degree turn is taken whole.
                if (solidTooth.absFloat(directionAngle) > rotateSpeed * Time.deltaTime)
                {
                    realRotateSpeed = rotateSpeed * solidTooth.directionFloat(directionAngle) * Time.deltaTime;
                }
                else
                {
                    realRotateSpeed = directionAngle;
                }
                break;
            case AIRotateType.NotRotLimit:
                // Turns the whole angle in one call.
                realRotateSpeed = directionAngle;
                break;
        }
    }
    protected void nextMoveDisDirCalc(Vector3 chaseVector)
    {
        targetDis = Vector3.Distance(tran_.position, chaseVector);
        Vector3 dirVector = chaseVector - tran_.position;
        targetDir = Mathf.Atan2(dirVector.x, dirVector.z) * Mathf.Rad2Deg;
    }
    /// <summary>
    /// 회전
    /// </summary>
    protected void moveRot(float childRotate = 1)
    {
        // childRotate scales the step taken this call.
        tran_.Rotate(0f, realRotateSpeed * childRotate, 0f);
    }
    /// <summary>
    /// 이동
    /// </summary>
    protected void movePos(float childSpeed=1)
    {
        // Moves along local forward at moveSpeed units per second, scaled by childSpeed.
        tran_.Translate(Vector3.forward * moveSpeed * Time.deltaTime * childSpeed);
    }
    IEnumerator Cro_chaseLife()
    {
        WaitForEndOfFrame wait = new WaitForEndOfFrame();
        while (isLife)
        {
            // The order matters: the reset comes first, then per-frame state work, then applying
            // any state change requested this frame.
            nav_.nextPosReset();
            chaseInit();
            stateCalc();
            stateCheke();
            yield return wait;
        }
    }
    public void lifeStart()
    {
        // The guard makes repeated calls, such as from the debug button, start only one loop.
        if (!isLife)
        {
            isLife = true;
            lifeStartChild();
            if (ani_ != null)
            {
                ani_.SetBool("Life", true);
            }
            StartCoroutine(Cro_chaseLife());
        }
    }
    protected virtual void lifeStartChild() 
    {

    }
    public virtual void chaseStart()
    {
        // isChase is set only when a target exists; nothing in this class clears it.
        if (chaseTarget != null)
        {
            isChase = true;
        }
    }

    //이벤트관련
    /// <summary>
    /// 외부에서 추격할 타겟트랜스폼을 지정
    /// </summary>
    /// <param name="nextChaseTarget">새로 추격할 대상</param>
    public virtual void changeChaseTarget(Transform nextChaseTarget)
    {
        // Only swaps the target; isChase stays as it was.
        chaseTarget = nextChaseTarget;
    }
    #endregion
    #region Debug
    public void OnGUI()
    {
        // Shows a start button for lifeStart while isDebug is on, then any subclass GUI.
        if (isDebug)
        {
            if (GUILayout.Button("시작"))
            {
                lifeStart();
            }
            onGUIChild();
        }
    }
    protected virtual void onGUIChild()
    {
    }
    #endregion Debug
}
