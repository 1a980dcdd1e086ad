/*
 * Drives the player character by feeding the current nav agent's desired velocity, scaled by a
 * speed built from stacked reductions, into the ThirdPersonCharacter mover once per frame. Other
 * objects call in for IK focus, crouching, diving, ladders, rotation locks, animation parameters,
 * footstep sounds, tagged actions and game over. A focus request reparents a focus transform found
 * by name onto a target, then starts a coroutine that tweens an IK weight, while isIKUseCheck
 * tracks which parts are active and switches the full-body IK on or off. Most of the IK and diving
 * coroutines hold their progress while isTimeStop is set. componentSetting runs in Awake and must
 * precede the other calls, since they rely on the components it caches.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RootMotion.FinalIK;
using UnityEngine.AI;
using UnityStandardAssets.Characters.ThirdPerson;
using DG.Tweening;
using FMODUnity;

[RequireComponent(typeof(NavMeshAgent))]
[RequireComponent(typeof(NavAgent))]
[RequireComponent(typeof(ThirdPersonCharacter))]
public class PlayerCtrl : GameObjectParent, TrapCatch, SMove
{//IK를 전부 들고있으면서 트리거에 사용될 이벤트와 함수를 가진 플레이어 컨트롤 객체

    public static PlayerCtrl instens;
    [SerializeField]
    private float playerSpeed = 1;
    [SerializeField]
    [Range(0, 1f)]
    private float playerSpeedChanger = 1;
    [SerializeField]
    private bool playerMoving;
    public List<SpeedReduction> speedReductions = new List<SpeedReduction>();//이속 감소치들을 리스트로 가진 이속관리 리스트
    private Vector3 agoPos = Vector3.zero;//지나간핫 위치는?
    [SerializeField]
    private float rMoving_Turn_Speed = 0;
    [SerializeField]
    private float rStationary_Turn_Speed = 0;
    public ThirdPersonCharacter thirdPersonChar { get; private set; }
    private Rigidbody rigid;//NavMesh에서 Rigidbody를 지우면 동작을 안하던데 이것은 NavMesh 컴포넌트가 무력화되는 경우입니다.
    public NavAgent agent;//실제로 사용할 NavMesh
    /// <summary>
    /// Set to this object's own NavAgent in componentSetting, so resetNavAgent can switch back
    /// after changeNavAgent has replaced agent.
    /// </summary>
    public NavAgent rememberAgent;//영구적으로 보존되는 실제경로를 계산하는 NavMesh
    public LookAtIK headLookAt;//헤드IK
    public FullBodyBipedIK bodyIK;//바디IK

    [SerializeField]
    private isIKCheck read_IsIK;//IK작동 상황 읽기 전용
    [SerializeField]
    private List<Transform> focusIKs;//초점 IK 리스트
    [SerializeField]
    private List<PlayerIK> useIKCheck;//IK포인트의 사용이 가능하나 체크 할수 잇는 리스트
    [SerializeField]
    private List<Transform> bodyTran;//IK 위치 잡을때 사용될 포인트 리스트
    /// <summary>
    /// Keeps the focusing loop running. It is cleared by the head release coroutine or when the
    /// focus leaves range.
    /// </summary>
    private bool headFocusOn;
    private Animator animator;
    [SerializeField]
    [Tooltip("수구리")]
    private GameObject ceilingObj;//수구리 판정 객체 

    /// <summary>
    /// Restores the controller captured in componentSetting, undoing any swap made to the animator
    /// since then.
    /// </summary>
    public void resetAniCtrl()
    {
        animator.runtimeAnimatorController = originController;
    }
    /// <summary>
    /// Caches the sibling components and starts with bodyIK disabled until a hand or head IK is
    /// requested. The rotation locks call it again when rigid is found null.
    /// </summary>
    private void componentSetting()
    {
        agent = GetComponent<NavAgent>();
        rememberAgent = agent;
        headLookAt = GetComponent<LookAtIK>();
        bodyIK = GetComponent<FullBodyBipedIK>();
        bodyIK.enabled = false;
        thirdPersonChar = GetComponent<ThirdPersonCharacter>();
        rigid = GetComponent<Rigidbody>();
        animator = GetComponent<Animator>();
        disperse = GetComponent<dispersePixels>();
        originController = animator.runtimeAnimatorController;
    }

    /// <summary>
    /// Awake에서만 실행 아래 함수들은 메모리에 존재하는 NavMesh를 삭제해도 초기화를 하지않는다.
    /// </summary>
    private void Awake()
    {
        componentSetting();

    }
    
    private void Start()
    {
        base.Start();
        agent.firstSetting();
        // The agent must not rotate the transform, because turning comes from
        // ThirdPersonCharacter.Move following the velocity passed in Update.
        agent.RealNavAgent.updateRotation = false;//회전 갱신을 끄썽요 
        agent.RealNavAgent.updatePosition = true;//거리 갱신은 켜젇ㅅ어요
        rMoving_Turn_Speed = thirdPersonChar.mMovingTurnSpeed;
        rStationary_Turn_Speed = thirdPersonChar.mStationaryTurnSpeed;
        agoPos = transform.position;
        // Raises the FMOD parameter for the inspector-set ground to 1. changeGroundType later
        // drops it back to 0 before switching.
        setFootParameter(groundType, 1);
    }
    /// <summary>
    /// Locks MovePoint input and stops it following. aniMoveStart only unlocks the input again.
    /// </summary>
    public void aniMoveStop()
    {
        MovePoint.instens.inputLockOn();
        MovePoint.instens.followObjStop(true);
    }
    public void aniMoveStart()
    {
        MovePoint.instens.inputLockOff();
    }
    [SerializeField]
    private Transform hip;
    public Transform getHipTran()
    {
        return hip;
    }
    private Item item;
    [SerializeField]
    private string itemTag;
    public void resetItem()
    {
        item = null;
        itemTag = null;
    }
    public Item getItem()
    {
        return item;
    }
    /// <summary>
    /// A null item clears both the item and its tag. Otherwise the tag is cached from the item.
    /// </summary>
    public void setIem(Item setItem)
    {
        if (setItem == null)
        {
            item = null;
            itemTag = null;
        }
        else
        {
            item = setItem;
            itemTag = setItem.getTag();
        }
    }
    private PlayerRiding ridingObj;
    /// <summary>
    /// Applies each request through the string overload and returns a wait time. maxReturn keeps
    /// the smallest negative Range, so ranges -2 and -0.5 leave -2 and the method returns
    /// solidTooth.absFloat of -1.6. Positive ranges never replace 0, and with no negative range the
    /// 0.8 branch is used. Null or empty input returns -1.
    /// </summary>
    public float setFocus(FocusIK[] focus)
    {
        float maxReturn = 0;
        if (focus == null || focus.Length == 0)
        {
            Debug.Log("포커스 요청이 비었어요");
            return -1;
        }
        for (int i = 0; i < focus.Length; i++)
        {           
            setFocus(focus[i].focus, focus[i].ik.ToString(), focus[i].Range);
            if (maxReturn > focus[i].Range)
            {
                maxReturn = focus[i].Range;                
            }
        }
        return solidTooth.absFloat((maxReturn == 0 ? 0.8f : maxReturn * 0.8f));
    }
    /// <summary>
    /// Range selects the mode. Zero releases the IK. A negative value blends it in over -range
    /// seconds. For the head, a positive value starts distance-based look-at within range units;
    /// for hands, a positive value releases over range seconds. A null target parks the focus under
    /// the player. The name must match a focusIKs entry. Names other than HeadIK, LeftHandIK and
    /// RightHandIK only reparent the focus.
    /// </summary>
    public void setFocus(Transform target , string name, float range = 4.5f)
    {        
        Transform Ik = findFocusIk(name);
        if (target != null)
        {
            Ik.SetParent(target);
            Ik.localPosition = Vector3.zero;
        }
        else
        {
            Ik.SetParent(transform);
        }
        switch (name)
        {
            case "HeadIK":
                if (range == 0)
                {
                    StartCoroutine(clingOff(headLookAt.solver, Ik, name));
                }
                else if (range < 0)//끈끈이로 고정하는 방식
                {
                    StartCoroutine(clingOn(headLookAt.solver, range, name));
                }
                else if(range > 0)//LookAt방식으로 시선을 고정하는 방식
                {
                    // Set before focusing starts, because that coroutine loops only while this
                    // flag holds.
                    headFocusOn = true;
                    StartCoroutine(focusing(headLookAt.solver, Ik, range));
                }
                break;
            case "LeftHandIK":
                if (range == 0)
                {
                    StartCoroutine(clingOff(bodyIK.solver.leftHandEffector, Ik, name));
                }
                else if (range < 0)
                {
                    StartCoroutine(clingOn(bodyIK.solver.leftHandEffector, range, name));
                }
                else if (range > 0)
                {
                    StartCoroutine(clingOff(bodyIK.solver.leftHandEffector, Ik, name, range));
                }
                break;
            case "RightHandIK":
                if (range == 0)
                {
                    StartCoroutine(clingOff(bodyIK.solver.rightHandEffector, Ik, name));
                }
                else if (range < 0)
                {
                    StartCoroutine(clingOn(bodyIK.solver.rightHandEffector, range, name));
                }
                else if (range > 0)
                {
                    StartCoroutine(clingOff(bodyIK.solver.rightHandEffector, Ik, name, range));
                }
                break;
            case "LeftChainIK":
                break;
            case "RightChainIK":
                break;
            case "LeftShoulderIK":
                break;
            case "RightShoulderIK":
                break;
            case "LeftFootIK":
                break;
            case "RightFootIK":
                break;
            case "EyeIK":
                break;
        }
    }

    public void ceilingOn()
    {
        ceilingObj.SetActive(true);
        animator.SetBool("Crouch", true);
    }
    public void ceilingOff()
    {
        ceilingObj.SetActive(false);
        animator.SetBool("Crouch", false);
    }
    /// <summary>
    /// Crouches now and stands after delayTime seconds. Invoke calls ceilingOff by its string name,
    /// so renaming that method would silently stop the uncrouch.
    /// </summary>
    public void ceilingOnOff(float delayTime)
    {
        ceilingOn();
        Invoke("ceilingOff", delayTime);
    }
    /// <summary>
    /// Only reparents focus transforms, leaving IK weights as they are. A null focus here moves the
    /// transform to the scene root, whereas getFocusSetting ignores null targets.
    /// </summary>
    public void getFocus(FocusIK[] targets)
    {
        if (targets == null || targets.Length == 0)
        {
            Debug.Log("포커스 요청이 비어써요");
            return;
        }
        for (int i = 0; i < targets.Length; i++)
        {
            Transform target = targets[i].focus;
            Transform myFocus = findFocusIk(targets[i].ik.ToString());
            myFocus.SetParent(target);
            myFocus.localPosition = Vector3.zero;
        }
    }//어디에 IK를 붙일것인가                

    public void getFocusSetting(Transform target, string name)
    {
        Transform myFocus = findFocusIk(name);
        if (target != null)
        {
            myFocus.SetParent(target);
            myFocus.localPosition = Vector3.zero;
        }
    }//어디에 IK를 붙일것인가

    /// <summary>
    /// Linear search by GameObject name. Returns null when nothing matches.
    /// </summary>
    private Transform findFocusIk(string name)
    {
        for (int i = 0; i < focusIKs.Count; i++)
        {
            if (focusIKs[i].name == name)
            {
                return focusIKs[i];
            }
        }
        return null;
    }

    /// <summary>
    /// IK 사용 상황 체크하여 bool 설정 명령
    /// </summary>
    private void isIKUseCheck(string name, bool setBool)
    {
        if (setBool)
        {
            if(!read_IsIK.leftH && !read_IsIK.rightH)
            {
                bodyIK.enabled = true;
            }
        }
        switch (name)
        {
            case "HeadIK":
                read_IsIK.head = setBool;
                break;
            case "LeftHandIK":
                read_IsIK.leftH = setBool;
                break;
            case "RightHandIK":
                read_IsIK.rightH = setBool;
                break;
            case "LeftShoulderIK":
                break;
            case "RightShoulderIK":
                break;
            case "LeftFootIK":
                break;
            case "RightFootIK":
                break;
            case "EyeIK":
                break;
        }
        if (!setBool)
        {
            if (!read_IsIK.leftH && !read_IsIK.rightH)
            {
                bodyIK.enabled = false;
            }
        }
    }

    /// <summary>
    /// Blends the effector's position weight from 0 toward 1 with a cubic DOTween ease. The tween
    /// writes a local value that the loop copies in each frame, so during time stop the effector
    /// keeps its weight. Nothing is blended if the weight is already above 0.
    /// </summary>
    private IEnumerator clingOn(IKEffector ikEffector,float delayTime,string name)
    {//clingOn방식의 IK를 붙이는방식
        isIKUseCheck(name, true);

        if (ikEffector.positionWeight <= 0)
        {
            WaitForEndOfFrame wait = new WaitForEndOfFrame();
            // setFocus passes the negative range, so negating it gives the duration: -2 becomes a
            // 2-second blend.
            delayTime *= -1;
            float weightValue = 0;
            DOTween.To(delegate (float x) { weightValue = x; }, 0, 1, delayTime).SetEase(Ease.InOutCubic);
            while (weightValue < 1)
            {
                if (isTimeStop)
                {
                    yield return wait;
                }
                else
                {
                    ikEffector.positionWeight = weightValue;
                    yield return wait;
                }
            }
        }
        yield return null;
    }

    /// <summary>
    /// Tweens the weight from its current value to 0 over range seconds (default 1). It then
    /// returns the focus under the player, forces the weight to exactly 0 and clears the part's
    /// flag. If the weight is already 0, none of this runs and the flag stays as it was.
    /// </summary>
    private IEnumerator clingOff(IKEffector ikEffector, Transform focusIK,string name, float range = 1)
    {//clingOn방식으로 사용하던 IK를 해제하는 방식
        if (ikEffector.positionWeight > 0)
        {
            WaitForEndOfFrame wait = new WaitForEndOfFrame();

            float weightValue = ikEffector.positionWeight;
            DOTween.To(delegate (float x) { weightValue = x; }, weightValue, 0, range).SetEase(Ease.InOutCubic);
            while (weightValue > 0)
            {
                if (isTimeStop)
                {
                    Debug.Log("시간정지중");
                    yield return wait;
                }
                else
                {
                    ikEffector.positionWeight = weightValue;
                    yield return wait;
                }
            }
            focusIK.SetParent(transform);
            ikEffector.positionWeight = 0;
            isIKUseCheck(name, false);

        }        
        yield return null;
    }

    /// <summary>
    /// Ramps the solver weight linearly as elapsed time divided by the negated delay. For example,
    /// -0.5 reaches full weight after half a second of unpaused frames.
    /// </summary>
    private IEnumerator clingOn(IKSolver solver, float delayTime, string name)
    {//LookAt을 사용할때 - gimZero가중치를 이용하여 IK를 걸때사용

        if (solver.IKPositionWeight <= 0 )
        {
            WaitForEndOfFrame wait = new WaitForEndOfFrame();
            delayTime *= -1;
            float checkTime = 0;
            while (checkTime <= delayTime)
            {
                if (isTimeStop)
                {
                    yield return wait;
                }
                else
                {
                    checkTime += Time.deltaTime;
                    solver.IKPositionWeight = (checkTime / delayTime);
                    yield return wait;
                }
            }
            isIKUseCheck(name, false);
        }

        yield return null;
    }

    /// <summary>
    /// Clearing headFocusOn first ends any running focusing loop. The weight then drops at 8 per
    /// second, so a full weight of 1 reaches 0 in about 0.125 s, before the focus is reparented and
    /// the flag cleared.
    /// </summary>
    private IEnumerator clingOff(IKSolver solver, Transform focusIK,string name)
    {//LookAt을 제거할대사용
        if (solver.IKPositionWeight > 0 )
        {
            WaitForEndOfFrame wait = new WaitForEndOfFrame();

            headFocusOn = false;
            float checkTime = solver.IKPositionWeight;
            while (checkTime >= 0)
            {
                if (isTimeStop)
                {
                    yield return wait;
                }
                else
                {
                    checkTime -= (Time.deltaTime * 8);
                    solver.IKPositionWeight = checkTime;
                    yield return wait;
                }
            }
            focusIK.SetParent(transform);
            solver.IKPositionWeight = 0;
            isIKUseCheck(name, false);
        }
        yield return null;
    }

    /// <summary>
    /// While headFocusOn holds and the focus is within range, the head weight is 1.3 minus distance
    /// over range. With range 4.5 and distance 1.5 that gives about 0.97, rising to 1.3 at zero
    /// distance. Once the focus has been in range and then leaves, the weight fades out, the focus
    /// goes back under the player and the loop ends.
    /// </summary>
    private IEnumerator focusing(IKSolver solver, Transform focusIK, float range)
    {//lookAt으로 시선을 고정하는방식 이방식을 사용할 경우 지속시켜야할 코루틴 걸어주기 (확인 했음 정상 작동하나 사용할지 안할지 모름 )                
        bool lookOn = false;

        if(range == 0)
        {
            headFocusOn = false;
            solver.IKPositionWeight = 0;
        }
        while (headFocusOn)
        {
            if (isTimeStop)
            {
                yield return new WaitForFixedUpdate();
            }
            else
            {
                float distance = Vector3.Distance(focusIK.position, transform.position);

                if (distance <= range)
                {
                    lookOn = true;
                    solver.IKPositionWeight = 1.3f - (distance / range);
                }
                else
                {
                    if (lookOn)
                    {
                        focusIK.SetParent(transform);
                        float time = 0;
                        while (time < 1)
                        {
                            time += Time.deltaTime;
                            // Subtracting the accumulated time rather than deltaTime makes each
                            // frame's drop larger than the last, so the fade speeds up.
                            solver.IKPositionWeight -= time;
                            if (solver.IKPositionWeight <= 0)
                            {
                                solver.IKPositionWeight = 0;
                                break;
                            }
                            yield return new WaitForEndOfFrame();
                        }
                        solver.IKPositionWeight = 0;
                        focusIK.position = Vector3.zero;
                        headFocusOn = false;
                    }
                }

                yield return new WaitForEndOfFrame();
            }
        }
        // The focus transform's name serves as the IK name, which works because focus transforms
        // are found by that same name.
        isIKUseCheck(focusIK.name, false);
        yield return null;
    }

    /// <summary>
    /// 공중 체크
    /// </summary>
    /// <returns></returns>
    public bool onGround()
    {
        return thirdPersonChar.m_IsGrounded;
    }

    /// <summary>
    /// 수영 OnOff
    /// </summary>
    public void divingOn()
    {
        animator.SetBool("Sliding", true);
        thirdPersonChar.enabled = false;
        agent.RealNavAgent.enabled = false;
        StartCoroutine(divingOns());
    }

    public void divingOff()
    {
        StartCoroutine(divingOffs());
    }
    /// <summary>
    /// Tweens drag from 5 to 0 over one second with a bouncing ease, applying it on unpaused frames
    /// until it falls below 0.1. After one more second it zeroes drag and velocity and re-enables
    /// the nav agent. The mover is re-enabled separately by rotationLockOff or rotationLockOffNav.
    /// </summary>
    private IEnumerator divingOffs()
    {
        float dragValue = 5f;
        animator.SetBool("Sliding", false);
       
        DOTween.To(delegate (float value) { dragValue = value; }, 5, 0, 1).SetEase(Ease.InOutBounce);
        Debug.Log("다이빙 오프중");
        while (dragValue >= 0.1f)
        {
            if (isTimeStop)
            {
                yield return new WaitForFixedUpdate();
            }
            else
            {
                rigid.drag = dragValue;
                yield return new WaitForEndOfFrame();
            }
        }
        yield return new WaitForSeconds(1);
        rigid.drag = 0;
        rigid.velocity = Vector3.zero;
        agent.RealNavAgent.enabled = true;
    }

    /// <summary>
    /// Called when standing up finishes. It releases the rotation lock so physics and the mover
    /// take over again.
    /// </summary>
    public void moveStart()
    {

        Debug.Log("일어서기 종료");
        rotationLockOff();
    }
    private IEnumerator divingOns()
    {
        float dragValue = 5f;        
        while (dragValue >= 0.4f)
        {
            if (isTimeStop)
            {
                yield return new WaitForFixedUpdate();
            }
            else
            {
                rigid.drag = dragValue;
                dragValue -= (Time.deltaTime * 2);
                yield return new WaitForEndOfFrame();
            }
        }
    }

    public void gripOn()
    {
        thirdPersonChar.gripObjectIs = true;
    }
    public void gripOff()
    {
        thirdPersonChar.gripObjectIs = false;
    }
    private dispersePixels disperse;//플레이어 오브젝트의 디스퍼스 픽셀 시스템
    [SerializeField]
    private PlayerCtrl playerMirror;//뒤집히는 플레이어 잡는 녀석
    [SerializeField]
    private Animator animatorOriginal;// 원본의 애니메이터 아직사용안함 
    private RuntimeAnimatorController originController;

    public void ridingObjSetting(PlayerRiding ridingObj)
    {//라이딩 오브젝트
        Debug.Log("지금은 사용하지 않음 전갈 탑승시 사용하려했으나 보류");
        this.ridingObj = ridingObj;
    }

    public bool navRotateLockOff = false;
    /// <summary>
    /// Full lock: MovePoint stops following, the rigidbody turns kinematic and agent rotation is
    /// locked. navRotateLockOff makes the two Nav variants return early until rotationLockOff
    /// clears it.
    /// </summary>
    public void rotationLockOn()
    {
        Debug.Log("회전 잠금");
        navRotateLockOff = true;
        if (rigid == null)
        {//컴포넌트 초기화했다 다시 가져오는 방식
            componentSetting();
        }
        MovePoint.instens.followObjStop(true);
        rigid.isKinematic = true;
        agent.rotateLockOn();
    }
    /// <summary>
    /// Re-enables the mover if diving or another caller turned it off, then restores physics and
    /// agent rotation.
    /// </summary>
    public void rotationLockOff()
    {
        Debug.Log("회전 해제");

        if (!thirdPersonChar.enabled)
        {
            thirdPersonChar.enabled = true;
        }
        rigid.isKinematic = false;
        agent.rotateLockOff();
        navRotateLockOff = false;
    }
    /// <summary>
    /// Lighter lock used only when no full lock is held. It makes the body kinematic and disables
    /// the nav agent, which Update treats as standing still.
    /// </summary>
    public void rotationLockOnNav()
    {
        if (navRotateLockOff)
        {
            return;
        }
        else
        {
            if (rigid == null)
            {//컴포넌트 초기화했다 다시 가져오는 방식
                componentSetting();
            }
            rigid.isKinematic = true;
            agent.RealNavAgent.enabled = false;
        }
    }
    public void rotationLockOffNav()
    {
        if (navRotateLockOff)
        {
            return;
        }
        else
        {
            if (!thirdPersonChar.enabled)
            {
                thirdPersonChar.enabled = true;
            }
            rigid.isKinematic = false;
            agent.RealNavAgent.enabled = true;
        }
    }
    public void rotateHalfLeft()
    {
        rotating(-180, 1.3f);
    }
    public void rotateHalfRight()
    {
        rotating(180, 1.3f);
    }
    private Tweener rotateTween;
    /// <summary>
    /// Pauses any earlier rotation tween and turns relative to the current yaw, so a call mid-turn
    /// starts from the partial angle. For example, 180 at y = 30 targets 210 over time seconds.
    /// </summary>
    public void rotating(float angle, float time)
    {
        if (rotateTween != null)
        {
            rotateTween.Pause();
        }
        Vector3 target = transform.eulerAngles;
        target.y += angle;
        rotateTween = transform.DORotate(target, time).SetEase(Ease.OutQuart);

    }

    /// <summary>
    /// "All" releases every focus transform with range 0. Any other string releases only that name.
    /// </summary>
    public void resetPlayer(string focuses, bool moveUnLock)
    {
        if (focuses == "All")
        {
            for (int i = 0; i < focusIKs.Count; i++)
            {
                setFocus(null, focusIKs[i].name, 0);
            }
        }
        else
        {
            setFocus(null, focuses, 0);
        }
    }

    public void setMoveSpeed(Vector3 vector3)
    {
        Debug.Log("효과없음");

    }
    /// <summary>
    /// Releases each named focus, unlocks rotation, and unlocks MovePoint input only when
    /// moveUnRock is true.
    /// </summary>
    public void resetPlayer(List<string> focuses, bool moveUnRock)
    {
        for (int i = 0; i < focuses.Count; i++)
        {
            setFocus(null, focuses[i], 0);
        }
        rotationLockOff();
        if (moveUnRock)
        {
            MovePoint.instens.inputLockOff();
        }
    }
    /// <summary>
    /// The same reduction instance is added at most once. A repeated add only logs.
    /// </summary>
    public void reductionSpeedAdd(SpeedReduction reduction)
    {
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
    /// With smooth above 0, the reduction stays listed while reductionRemoveSmooth fades it.
    /// Otherwise it is removed and the speed recomputed at once. Unknown reductions only log.
    /// </summary>
    public void reductionSpeedRemove(SpeedReduction reduction,  float smooth = 0)
    {
        if (speedReductions.IndexOf(reduction) != -1)
        {
            if (smooth > 0) 
            {
                StartCoroutine(reductionRemoveSmooth(reduction, smooth));
            }
            else
            {
                speedReductions.Remove(reduction);
                reductionCalculation();
            }
        }
        else
        {
            Debug.Log("안지워 메롱~");
        }
    }
    /// <summary>
    /// Scales the reduction linearly down to 0 over smooth seconds, then removes it. This writes to
    /// the SpeedReduction instance itself, and its original value is restored after removal.
    /// </summary>
    private IEnumerator reductionRemoveSmooth(SpeedReduction reduction, float smooth)
    {
        float timeStemp = 0;
        float speed = reduction.reductionSpeed;
        WaitForEndOfFrame wait = new WaitForEndOfFrame();
        while (timeStemp <= smooth)
        {
            timeStemp += Time.deltaTime;
            // For example, reductionSpeed 0.4 with smooth 2 holds 0.2 after one second.
            reduction.reductionSpeed = speed * (1-(timeStemp / smooth));
            reductionCalculation();
            yield return wait;
        }
        speedReductions.Remove(reduction);
        reduction.reductionSpeed = speed;
        reductionCalculation();
    }
    public void playerSpeedChange(float speed)
    {
        playerSpeed = speed;
    }
    /// <summary>
    /// Starts from 1, subtracts every listed reduction, floors the result at 0 and scales it by
    /// playerSpeedChanger. Reductions 0.3 and 0.5 with a changer of 0.5 give (1 - 0.8) * 0.5 = 0.1.
    /// </summary>
    private void reductionCalculation()
    {
        float playerMaxSpeed = 1;
        for (int i = 0; i < speedReductions.Count; i++)
        {
            playerMaxSpeed -= speedReductions[i].reductionSpeed;
        }
        if (playerMaxSpeed < 0)
        {
            playerMaxSpeed = 0;
        }
        playerSpeed = playerMaxSpeed * playerSpeedChanger;
    }
    public void playerSpeedChange(float endSpeed, bool smooth, float delay)
    {
        if (smooth)
        {
            StartCoroutine(speedChanger(endSpeed, delay));
        }
        else
        {
            playerSpeedChanger = endSpeed;
            reductionCalculation();
        }
    }
    /// <summary>
    /// Interpolates linearly from the current changer to endSpeed over delay seconds, recomputing
    /// speed each frame and finishing exactly on endSpeed. Going from 1 to 0.5 over 2 s gives 0.75
    /// after one second. With delay 0 the loop is skipped and the final value applies at once.
    /// </summary>
    private IEnumerator speedChanger(float endSpeed, float delay)
    {
        float timeStemp = 0;
        float startSpeed = playerSpeedChanger;
        float midSpeed = endSpeed - startSpeed;
        WaitForEndOfFrame wait = new WaitForEndOfFrame();
        while (timeStemp < delay)
        {
            timeStemp += Time.deltaTime;
            playerSpeedChanger = (startSpeed + (midSpeed * (timeStemp / delay)));
            reductionCalculation();
            yield return wait;
        }
        playerSpeedChanger = endSpeed;
        reductionCalculation();
    }

    /// <summary>
    /// SMove entry point. It targets whichever agent is current, which changeNavAgent may have
    /// swapped.
    /// </summary>
    public void SetDestinationMove(Vector3 target)
    {
        agent.SetDestination(target);
    }
    // Update is called once per frame
    void Update()
    {
        // Skipped entirely while time is stopped, so the mover receives no input and agoPos is not
        // updated.
        if (isTimeStop)
        {
            return;
        }
        if (agent.RealNavAgent.isActiveAndEnabled)
        {
            // Beyond stopping distance, the agent's desiredVelocity times playerSpeed goes to the
            // mover, which turns and animates the body. Otherwise a zero move is sent so the
            // character settles into idle.
            if (agent.RealNavAgent.remainingDistance > agent.RealNavAgent.stoppingDistance)
            {
                Vector3 moveFoward = agent.RealNavAgent.desiredVelocity * playerSpeed;
                thirdPersonChar.Move(moveFoward, false, false);
                if (!playerMoving)
                {
                    playerMoving = true;
                }
            }
            else
            {
                thirdPersonChar.Move(Vector3.zero, false, false);
                if (playerMoving)
                {
                    playerMoving = false;
                }
            }
        }
        else
        {
            thirdPersonChar.Move(Vector3.zero, false, false);
            if (playerMoving)
            {
                playerMoving = false;
            }
        }
        agoPos = transform.position;
    }

    public override void timeStop()
    {
        base.timeStop();
    }

    /// <summary>
    /// Starts two coroutines at once: 180 degrees about local up and 35 about local left, both at
    /// rotateSpeed degrees per second.
    /// </summary>
    public void turn180()
    {
        Debug.Log("180 달라진 모습 보여줄께");
        //180도 회전
        StartCoroutine(turnRotate(Vector3.up, 180));
        //위로 35도 회전
        StartCoroutine(turnRotate(Vector3.left, 35));
    }

    #region [[180도 회전]]
    /// <summary>
    /// Adds rotateSpeed times deltaTime each frame until the total reaches the target, so the last
    /// step can pass it by up to one frame's step. rotateSpeed must be above 0 for the loop to
    /// finish.
    /// </summary>
    private IEnumerator turnRotate(Vector3 direction, float rotateValue)
    {
        float totalAngle = 0;
        while (totalAngle< rotateValue)
        {
            float step = Time.deltaTime * rotateSpeed;
            totalAngle += step;
            transform.Rotate(direction, step);
            yield return new WaitForEndOfFrame();
        }
        Debug.Log("다이빙 회전 종료");
    }
    #endregion
    public Transform getBodyTran(PlayerBody bodyName)
    {
        switch (bodyName)
        {
            case PlayerBody.Head:
                return bodyTran[3];
            case PlayerBody.LeftHand:
                return bodyTran[0];
            case PlayerBody.RightHand:
                return bodyTran[1];
            case PlayerBody.Hip:
                return bodyTran[2];
            case PlayerBody.Spine:
                return bodyTran[4];
            case PlayerBody.PlayerPivot:
                return transform;
            default:
                return null;
        }
    }
    private bool isRotating = false;//회전중일때 추가 회전 요청이 있을시 회전방식
    [SerializeField]
    private float rotateSpeed;//다이빙 회전속도
    private bool isGameOber = false;
    /// <summary>
    /// Sets one animator parameter according to its type. Triggers are also sent to playerMirror
    /// when it is assigned. An empty name is only logged, and the animator is fetched here if
    /// componentSetting has not run yet.
    /// </summary>
    public void sendAnimationParameter(AniParameter parameter)
    {//MovePointCtrl
        if (parameter.name == null || parameter.name == string.Empty)
        {
            Debug.Log("요청을 할거면 뭘할건지 말하란말이다잉!");
        }
        if (animator == null)
        {
            animator = GetComponent<Animator>();
        }
        switch (parameter.type)
        {
            case ParameterType.Trigger:
                animator.SetTrigger(parameter.name);
                if(playerMirror!=null)
                playerMirror.animator.SetTrigger(parameter.name);
                break;
            case ParameterType.Bool:
                animator.SetBool(parameter.name, parameter.valueBool);
                break;
            case ParameterType.Float:
                animator.SetFloat(parameter.name, parameter.valueFloat);
                break;
            case ParameterType.Int:
                animator.SetInteger(parameter.name, parameter.valueInt);
                break;
        }
    }

    public void trapCatchAction(GameOverType tag, Transform dirForceTran = null)
    { 
        gameOver(tag);
    }

    /// <summary>
    /// Runs once per instance, because isGameOber blocks repeats. The FMOD death parameter and
    /// unpause run even for the test type, which then returns. Other types lock rotation, enable
    /// the disperse effect, close gimmicks, raise GameOverCheck if subscribed and start the scene
    /// reset.
    /// </summary>
    public void gameOver(GameOverType type)
    {
        if (isGameOber)
        {
            Debug.Log(" 이미 게임오버");
            return;
        }
        GameManager.instens.deadFMOD_Parameter = 1;
        GameManager.instens.pauseOff();
        isGameOber = true;
        if (type == GameOverType.test)
        {
            Debug.Log("테스트용 게임 오버");
            return;
        }

         rotationLockOn();
         disperse.enabled = true;
         GameManager.instens.gimmickCloseOff();//모든 중단형 기믹 종료
        if (ActionChangeTimeScale.GameOverCheck != null)
            ActionChangeTimeScale.GameOverCheck();
        //잠시 뒤 로딩화면으로 넘어감
        StartCoroutine(resetScene());
    }

    /// <summary>
    /// Realtime waits are unaffected by Time.timeScale. After 0.5 s the death restart UI runs, and
    /// after 4 s more the current stage is loaded.
    /// </summary>
    IEnumerator resetScene()
    {
        yield return new WaitForSecondsRealtime(0.5f);
        UISceneManager.instens.deathReStart();
        yield return new WaitForSecondsRealtime(4F);
        GameManager.instens.lodingSceneUnTimeStop(UISceneManager.instens.ThisStage);
    }
    #region[[액션구조를 사용할때의 함수들]]

    /// <summary>
    /// For example, adding tag "jump" while index 2 already holds "jump" renames that entry to
    /// "jump2". The first entry tagged plain "jump" is then the new action, which is the one
    /// actionCall and removeAction(string) reach.
    /// </summary>
    public void setAction(STargetAction action)
    {
        for (int i = 0; i < actionList.Count; i++)
        {
            // The comparison uses the new action's tag. On a match that tag is extended with the
            // index and written to the existing entry.
            if (actionList[i] != action && actionList[i].tag == action.tag)
            {
                Debug.Log("타겟이 중복값이 있습니다."+ action.tag+" 변경하겠습니다"+ action.tag+i);
                actionList[i].tag = action.tag + i;
            }
        }
        actionList.Add(action);
    }
    public void removeActionAll()
    {
        actionList.Clear();
    }
    public void removeAction(STargetAction action)
    {
        actionList.Remove(action);
    }
    /// <summary>
    /// Removes every entry with that target. The i-- keeps the index on the element that shifted
    /// into the removed slot.
    /// </summary>
    public void removeAction(Transform target)
    {
        for (int i = 0; i < actionList.Count; i++)
        {
            if (actionList[i].target == target)
            {
                actionList.Remove(actionList[i]);
                i--;
            }
        }
    }

    /// <summary>
    /// Only the first entry with that tag is removed.
    /// </summary>
    public void removeAction(string tag)
    {
        for (int i = 0; i < actionList.Count; i++)
        {
            if (actionList[i].tag == tag)
            {
                actionList.Remove(actionList[i]);
                return;
            }
        }
    }

    /// <summary>
    /// Invokes only the first entry with a matching tag, then returns.
    /// </summary>
    public void actionCall(string tag)
    {
        for (int i = 0; i < actionList.Count; i++)
        {
            if (actionList[i].tag == tag)
            {
                actionList[i].action.action();
                return;
            }
        }
        Debug.Log("플레이어에게 요청하신 액션은 없습니다."+tag);
    }
    [SerializeField]
    [Tooltip("ReadOnly")]
    private List<STargetAction> actionList = new List<STargetAction>();//ReadOnly
    #endregion

    #region [[사다리 관련 오브젝트]]
    private float ladderSpeedParcent = 1f;
    private float ladderSpeed = 0.425f;
    private float tweenSpeed = 0.6f;
    [SerializeField]
    private int ladderCount = 3;//Ladder 갯수
    private int ladderNowCount = 0;
    Tweener ladderTween;
    [SerializeField]
    private bool isLadder = false;
    /// <summary>
    /// Ignored while a climb is already running. It locks rotation if the nav agent is active,
    /// stores the step count and speed percentage, resets the counter and sets the Ladder blend
    /// value to type.
    /// </summary>
    public void ladderSetting(int count, float type, float speed = 1f)
    {
        if (!isLadder)
        {
            if (agent.RealNavAgent.enabled)
            {
                rotationLockOn();
            }
            isLadder = true;
            ladderSpeedParcent = speed;
            ladderCount = count;
            ladderNowCount = 0;
            animator.SetFloat("Ladder", type);
        }
    }
    public void LadderEnd()
    {
        MovePoint.instens.resetPlayer(true, true, 0, true);
    }
    /// <summary>
    /// Called once per climbing step. Each call pauses the previous tween and rises 0.425 times the
    /// percentage over 0.6 times the percentage seconds; a percentage of 1 gives 0.425 units in 0.6
    /// s. After ladderCount rising calls, the next call ends the climb and moves one unit forward
    /// over 1 s.
    /// </summary>
    public void LadderUP()
    {
        if (isLadder) //사다리 올라가는중이라면
        {
            if (ladderTween != null)
            {
                ladderTween.Pause();
            }
            if (ladderNowCount == ladderCount)
            {//멈차라아!!
                isLadder = false;
                Debug.Log("종료합니다");
                animator.SetFloat("Ladder", 0);
                ladderTween = transform.DOMove(transform.position + transform.forward, 1).SetEase(Ease.InQuad); //트위닝 설정
            }
            else
            {
                ladderNowCount++;
                Debug.Log(" 올라가요");
                ladderTween = transform.DOMoveY(transform.position.y + (ladderSpeed * ladderSpeedParcent), (tweenSpeed * ladderSpeedParcent)).SetEase(Ease.OutBack); //트위닝 설정
            }
        }
        else
        {
            Debug.Log("올라가기 끝났어 저리가");
        }
    }


    /// <summary>
    /// Moves one unit forward and half a unit down over 2 s while turning 180 degrees to the right.
    /// </summary>
    public void ladderDOWNTurn()
    {
        ladderTween = transform.DOMove(transform.position + 
            transform.forward + new Vector3(0,-0.5f,0), 2).SetEase(Ease.InQuad);
        rotateHalfRight();
    }


    /// <summary>
    /// Mirrors LadderUP downward with 0.8 times the tween time. Once the count is reached, it
    /// clears the ladder state and calls LadderEnd after 0.2 s, which resets the player through
    /// MovePoint.
    /// </summary>
    public void LadderDOWN()
    {
        if (isLadder) //사다리 내려오는중이라면
        {
            if (ladderTween != null)
            {
                ladderTween.Pause();
            }
            if (ladderNowCount >= ladderCount)
            {//멈차라아!!
                isLadder = false;
                animator.SetFloat("Ladder", 0);
                Invoke("LadderEnd", 0.2f);
            }
            else
            {
                ladderNowCount++;
                Debug.Log(" 내려가요");
                ladderTween = transform.DOMoveY(transform.position.y - (ladderSpeed * ladderSpeedParcent), (tweenSpeed * ladderSpeedParcent * 0.8f)).SetEase(Ease.OutBack); //트위닝 설정
            }
        }
        else
        {
            Debug.Log("내려가기 끝났어 저리가");
        }
    }
    #endregion
    public void playerReset()
    {
        MovePoint.instens.resetPlayer(true, false, 0, true);
    }

    #region[[발소리 관련 코드]] 
    /// <summary>
    /// Pairs a ground type with the clips used by the AudioSource footstep path.
    /// </summary>
    [System.Serializable]
    class footSoundSet
    {//타입별 사운드 배열로 설정
        public GroundType type;
        public AudioClip[] footSounds;
    }
    [SerializeField]
    private AudioSource source;
    [SerializeField]
    private List<footSoundSet> footSet;
    [SerializeField]
    private GroundType groundType;
    [SerializeField]
    private footSoundSet useFootSet;
    [SerializeField]
    private StudioEventEmitter studio;

    /// <summary>
    /// Drops the old ground's FMOD parameter to 0 before raising the new one to 1, so only the
    /// current ground's parameter is high.
    /// </summary>
    public void changeGroundType(GroundType nextType)
    {
        setFootParameter(groundType, 0);
        groundType = nextType;
        setFootParameter(groundType, 1);
    }

    /// <summary>
    /// Maps each ground type to an FMOD parameter on the emitter. The None, Asphalt, Snowy, Dirten
    /// and Wooden types set nothing and only log. The room type uses the capitalised name "Room".
    /// </summary>
    private void setFootParameter(GroundType _groundType, float value)
    {
        if (studio == null)
        {
            Debug.Log("FMOD를 확인하세요 캐릭터 발소리가 들어가지 않습니다");
            return;
        }
        switch (_groundType)
        {
            case GroundType.None:
            case GroundType.Asphalt:
            case GroundType.Snowy:
            case GroundType.Dirten:
            case GroundType.Wooden:
                Debug.Log("구방식 발소리 사용하지 않음");
                break;
            case GroundType.ice:
                studio.SetParameter("ice", value);
                break;
            case GroundType.snow:
                studio.SetParameter("snow", value);
                break;
            case GroundType.stone:
                studio.SetParameter("stone", value);
                break;
            case GroundType.grass:
                studio.SetParameter("grass", value);
                break;
            case GroundType.sand:
                studio.SetParameter("sand", value);
                break;
            case GroundType.dirt:
                studio.SetParameter("dirt", value);
                break;
            case GroundType.wood:
                studio.SetParameter("wood", value);
                break;
            case GroundType.brick:
                studio.SetParameter("brick", value);
                break;
            case GroundType.water:
                studio.SetParameter("water", value);
                break;
            case GroundType.room:
                studio.SetParameter("Room", value);
                break;
            default:
                break;
        }
    }
    [SerializeField]
    private ActionEvent footAction;
    /// <summary>
    /// Footstep call. It runs footAction, then restarts the FMOD emitter only in play mode. If the
    /// AudioSource path is unmuted and sets exist, it also plays a random clip for the current
    /// ground.
    /// </summary>
    public void RunSound()
    {
        if (footAction != null)
        {
            footAction.action();
        }
        if (studio == null || !Application.isPlaying)
        {//예외처리 (미디어 매칭)
            return;
        }

        Debug.Log("발소리 호출");
        studio.Stop();
        studio.Play();
        if (!FootSoundMute && footSet != null && footSet.Count > 0)
        {//mute가 false이고와 사운드세트가 존재할경우
            // If no entry matches the new ground, the previously chosen set stays in use.
            if (useFootSet == null || groundType != useFootSet.type)
            {//최초 발소리 설정
                for (int i = 0; i < footSet.Count; i++)
                {
                    if (groundType == footSet[i].type)
                    {
                        useFootSet = footSet[i];
                    }
                }
            }
            if (source == null)
            {//사운드소스 없을시
                // Created on first use when no source is assigned. Otherwise the previous footstep
                // is stopped, so steps never overlap.
                source = gameObject.AddComponent<AudioSource>();
            }
            else
            {
                source.Stop();
            }
            // The integer Random.Range excludes its upper bound, so halving 0..2n-1 yields indexes
            // 0..n-1. With 3 clips, 0..5 maps to 0, 1 and 2 twice each.
            source.PlayOneShot(useFootSet.footSounds[Random.Range(0, useFootSet.footSounds.Length * 2) / 2]);//발소리 출력
        }
    }
    /// <summary>
    /// Starts muted, so the AudioSource footstep path stays silent until soundOff has cleared it
    /// after its delay.
    /// </summary>
    private bool FootSoundMute = true;
    private IEnumerator soundOff(float delay)
    {
        FootSoundMute = true;
        yield return new WaitForSeconds(delay);
        FootSoundMute = false;
    }


    #endregion


    /// <summary>
    /// Routes movement to another agent and disables this player's own. resetNavAgent re-enables
    /// the player's agent and switches back to it.
    /// </summary>
    public void changeNavAgent(NavAgent newAgent)
    {
        agent = newAgent;
        rememberAgent.RealNavAgent.enabled = false;
    }
    public void resetNavAgent()
    {
        rememberAgent.RealNavAgent.enabled = true;
        agent = rememberAgent;
    }
    [SerializeField]
    private TagActionEventDictionary fmodSound = new TagActionEventDictionary();
    /// <summary>
    /// Runs the action registered under the tag. Missing keys and null entries are ignored.
    /// </summary>
    public void soundCall(string tag)
    {
        if (fmodSound.ContainsKey(tag))
        {
            if (fmodSound[tag] != null)
            {
                fmodSound[tag].action();
            }
        }
    }

    /// <summary>
    /// Forwards only when a UISceneManager instance exists.
    /// </summary>
    public void CollectionGrabSound()
    {
        if (UISceneManager.instens != null)
        {
            UISceneManager.instens.collectionSoundCall();
        }
    }
}
