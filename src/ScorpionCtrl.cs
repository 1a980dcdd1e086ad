/*
 * Drives a ridden or enemy scorpion over a NavAgent. Destinations go to the agent, and the first
 * move request starts a moveCheck coroutine that runs until disable. At the end of each frame it
 * feeds the agent's desired velocity into move. move turns that vector into a local forward amount
 * and turn angle, rotates the body, sets animator blend values and scales the agent speed by how
 * squarely the scorpion faces its path. The dash, attack and death methods change moveSpeed, the
 * isDontMove flag, the attacker colliders and the input locks; dash and attack put them back when
 * they finish.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(NavAgent))]
public class ScorpionCtrl : RideParent, ISpeedChanger
{
    private NavAgent navAgent;
    private Animator animator;

    [SerializeField]
    [Tooltip("이동중 확인")]
    private bool isMove;
    [SerializeField]
    [Tooltip("이동 속도")]
    private float moveSpeed;
    /// <summary>
    /// Set from moveSpeed in Awake. speedReset and the end of a dash put moveSpeed back to it,
    /// which discards any speedAdd or speedSet change.
    /// </summary>
    private float rememberMoveSpeed;   //원래 이동 속도 (복구용)
    [SerializeField]
    [Tooltip("전진 값")]
    [Range(-1f,1f)]
    private float forwardAmount;

    [SerializeField]
    [Tooltip("이동 제한 속도")]
    [Range(0f,1f)]
    private float moveLimit = 1;

    [SerializeField]
    [Tooltip("처음 회전 속도")]
    [Range(0,360)]
    private float startRotateSpeed = 180;
    [SerializeField]
    [Tooltip("최종 회전 속도")]
    [Range(0, 360)]
    private float endRotateSpeed = 360;
    [Header("회전 관련")]
    [SerializeField]
    [Tooltip("회전 잠금")]
    private bool isGrap;
    [SerializeField]
    [Tooltip("ReadOnly\n회전해야하는값")]
    private float turnAmount;
    [SerializeField]
    [Tooltip("턴 애니메이션 속도")]
    private float turnAniSpeed=1;
    [SerializeField]
    [Tooltip("이동애니메이션 스피드")]
    private float aniDashSpeed = 2;

    [SerializeField]
    [Tooltip("ReadOnly\n숨어있는지 체크")]
    public bool isHide;

    Coroutine moveChecker;

    /// <summary>
    /// Set by cutting and cleared by AttackEnd. While it is true, SetDestination ignores every
    /// request.
    /// </summary>
    bool isDontMove;    //공격중에는 이동 제한

    public bool isLive  =true;

    //================================

    [Space(20)]
    [Header("대쉬 관련")]
    [SerializeField]
    [Tooltip("대쉬 가능여부")]
    private bool isDash;
    [SerializeField]
    [Tooltip("대쉬 이동 속도")]
    private float dashSpeed;
    [SerializeField]
    [Tooltip("대쉬 유지 시간")]
    private float dashUseTime;
    [SerializeField]
    [Tooltip("대쉬 기능 대기시간")]
    private float dashWaitTime;
    [SerializeField]
    private Image btnImage;

    //공격 애니메이션 실행시 정지되는 컬라이더
    public Collider[] attackers;

    [SerializeField]
    private bool isPlayer;

    private void Awake()
    {
        navAgent = GetComponent<NavAgent>();
        animator = GetComponent<Animator>();

        rememberMoveSpeed = moveSpeed;
    }

    public override void setMovePointRide()
    {
        // Only the player's mount takes the taps; enemy scorpions share this class.
        if (isPlayer)
            MovePoint.instens.setRide(this);
    }

    public override void SetDestination(Vector3 targetPos)
    {
        if(isDontMove == true)
        {
            return;
        }

        if(isGrap == false)
        {
            navAgent.SetDestination(targetPos);
        }
        else
        {
            // Locked turning moves the target onto the scorpion's own forward axis by zeroing its
            // local x. For example, a target at local (3, 0, 5) becomes (0, 0, 5), five units
            // straight ahead.
            targetPos = transform.InverseTransformPoint(targetPos);
            targetPos.x = 0;
            targetPos = transform.TransformPoint(targetPos);
            navAgent.SetDestination(targetPos);
        }
        // Only one moveCheck runs at a time. It is cleared only in OnDisable, so later calls reuse
        // the running one.
        if (moveChecker == null)
        {
            moveChecker = StartCoroutine(moveCheck());
        }
    }

    #region 대쉬부분
    public void dash()
    {
        // A dash needs the button image, which shows the cooldown. isDash stays true until the
        // cooldown finishes, which blocks repeated dashes.
        if (isDash == false && btnImage != null)
        {
            isDash = true;
            StartCoroutine(dashGo());
        }
    }
    
    IEnumerator dashGo()
    {
        WaitForEndOfFrame wait = new WaitForEndOfFrame();
        MovePoint.instens.inputLockOn();
        btnImage.fillAmount = 0f;
        animator.SetFloat("AniSpeed", aniDashSpeed);
        // The agent is aimed ten dashSpeed-lengths ahead so its path stays in front while
        // Translate does the actual dash movement.
        Vector3 nextMovePos = transform.forward * 10 * dashSpeed;
        SetDestination(transform.position + nextMovePos);

        yield return wait;
        // A near-zero moveSpeed makes moveCheck's agent-driven move almost nothing during the
        // dash.
        moveSpeed = 0.1f;
        float temp = 0;
        while (temp < 1f)
        {
            // temp reaches 1 after dashUseTime seconds. For example, dashUseTime 0.5 at 60 fps
            // takes about 30 frames.
            temp += Time.deltaTime / dashUseTime;
            transform.Translate(Vector3.forward * dashSpeed * Time.deltaTime);
            yield return wait;
        }
        moveSpeed = rememberMoveSpeed;
        animator.SetFloat("AniSpeed", 1f);
        navAgent.ResetPath();
        yield return wait;
        // Input is unlocked one frame after the path is cleared.
        MovePoint.instens.inputLockOff();
        temp = 0f;
        while (temp < 1f)
        {
            // The button fills from 0 to 1 over dashWaitTime seconds, and only then can the next
            // dash start.
            temp += Time.deltaTime / dashWaitTime;
            btnImage.fillAmount = temp;
            yield return wait;
        }
        btnImage.fillAmount = 1f;
        isDash = false;
    }

    #endregion


    void OnDisable()
    {
        if (moveChecker != null)
        {
            StopCoroutine(moveChecker);
            moveChecker = null;
        }
    }

    //특정 조건에서 이동을 멈추기위한 방법
    public void moveCheckStart()
    {
        isMove = true;
        if (moveChecker == null)
        {
            moveChecker = StartCoroutine(moveCheck());
        }
    }

    public bool isMoveCheck()
    {
        return isMove;
    }

    public void moveStop()
    {
        if (navAgent)
        {
            navAgent.ResetPath();
        }
        isMove = false;
    }

    IEnumerator moveCheck()
    {
        isMove = true;
        WaitForEndOfFrame wait = new WaitForEndOfFrame();
        yield return wait;
        while (true)
        {
            // The scorpion counts as moving while the agent is active and farther than its
            // stopping distance. Otherwise move gets zero, and StopIdle is triggered on every such
            // frame.
            if (navAgent.RealNavAgent.isActiveAndEnabled &&
            navAgent.RealNavAgent.remainingDistance > navAgent.RealNavAgent.stoppingDistance)
            {
                isMove = true;
                Vector3 movePos = navAgent.RealNavAgent.desiredVelocity * moveSpeed;
                move(movePos);
            }
            else
            {
                move(Vector3.zero);
                animator.SetTrigger("StopIdle");
                isMove= false;
            }
            yield return wait;
        }
    }

    public override void move(Vector3 move)
    {
       
        // The vector is clamped to unit length and expressed in local space, so z is the forward
        // amount and x is sideways.
        if (move.magnitude > 1f) move.Normalize();
        move = transform.InverseTransformDirection(move);

        forwardAmount = move.z;

        if (isGrap == false)
        {
            // This is the angle in radians from forward to the move direction. For example, a move
            // straight to the right gives π/2 ≈ 1.57.
            turnAmount = Mathf.Atan2(move.x, move.z);
            rotation();
            // The turn animation speed is used only while there is some forward amount; with
            // exactly zero forward it is 1.
            animator.SetFloat("Turnnig", forwardAmount !=0? turnAniSpeed: 1, 0.1f,Time.deltaTime); //턴 애니메이션 조절 턴할때만 실행되게
            animator.SetFloat("ForwardFloat", forwardAmount, 0.1f,Time.deltaTime);
        }
        // For example, moveSpeed 4 while facing the path (forward 1) gives speed 4. Facing away
        // (forward ≤ 0) gives 0.04, so the scorpion mostly turns in place.
        navAgent.RealNavAgent.speed = moveSpeed * (moveLimit <= 0 ? 0.01f : moveLimit); 
    }

    protected override void rotation()
    {
        
        // Lerp clamps its factor to 0–1, so moving backwards uses startRotateSpeed. For example,
        // turnAmount 1.57 at forward 0 gives 1.57 × 180 ≈ 283 degrees per second.
        float turnSpeed = Mathf.Lerp(startRotateSpeed, endRotateSpeed, forwardAmount);

        // turnAniSpeed below is 1 at forward 1, 2.5 at forward 0 and 4 at forward −1, so turning
        // in place plays the turn faster.
        transform.Rotate(0, turnAmount * turnSpeed * Time.deltaTime, 0);

        //이동속도제한
        moveLimit = forwardAmount;

        //회전중에는 앞으로 이동하는 애니메이션을 잠시 늦추는 방식으로
        turnAniSpeed = 1.5f * (1- forwardAmount) +1; 
    }


    //밧줄 이동시 받아야 회전값
    public void rotation(Vector3 pos)
    {
    }

    /// <summary>
    /// Uses the same turn formula as rotation(), but with the caller's amounts. It returns the
    /// degrees turned this frame and sets the animator values without damping.
    /// </summary>
    public override float rotationInPlace(float turnAmount, float forwardAmount)
    {
        //회전속력 설정
        float turnSpeed = Mathf.Lerp(startRotateSpeed, endRotateSpeed, forwardAmount);

        //회전각
        float _turnAmount = turnAmount * turnSpeed * Time.deltaTime;

        //회전
        transform.Rotate(0, _turnAmount, 0);

        //회전중에는 앞으로 이동하는 애니메이션을 잠시 늦추는 방식으로
        turnAniSpeed = 1.5f * (1 - forwardAmount) + 1;

        //이동 속도 설정
        animator.SetFloat("Turnnig", turnAniSpeed);
        animator.SetFloat("ForwardFloat", forwardAmount);

        return _turnAmount;
    }

    public override void ResetPath()
    {
        moveStop();
    }

#region 사운드 루아 연결 부분
    public void speedAdd(float addS)
    {
        // Adds cumulatively. A dash sets moveSpeed back to the Awake value at its end.
        moveSpeed += addS;
    }
    public void speedSet(float setS)
    {
        moveSpeed = setS;
    }
    public void speedReset()
    {
        moveSpeed = rememberMoveSpeed;
    }
#endregion

    //공격 행위 함수
    public override void cutting()
    {
        isDontMove = true;      //이동 금지 상태로 변경
        // The attack colliders become solid for the swing and go back to triggers in AttackEnd,
        // which also lifts the movement block.
        if (attackers != null && attackers.Length !=0)
        {
            for (int i = 0; i < attackers.Length; i++)
            {
                attackers[i].isTrigger = false;
            }
        }
        animator.SetTrigger("AttackCut");
    }

    //특정 상황에 제한을 걸기위한 함수
    public void rotateLock()
    {
        // 플레이어 전용 부분
        if (isPlayer)
        {
            MovePoint.instens.inputLockOn();
            FollowCam.instens.setFollower(null);
        }

        // Shuts down collision, animation and navigation. isLive is cleared, and nothing in this
        // class sets it back.
        GetComponent<Collider>().enabled = false;
        animator.enabled = false;
        isMove = false;
        isLive = false;
        navAgent.RealNavAgent.enabled = false;
    }

    // 공격 애니메이션 이벤트
    // 전갈 애니메이션 무게 때문에 조작 빠르게 풀기

    public void AttackEnd()
    {
        if (attackers != null && attackers.Length != 0)
        {
            for (int i = 0; i < attackers.Length; i++)
            {
                attackers[i].isTrigger = true;
            }
        }
        isDontMove = false;
    }

}
