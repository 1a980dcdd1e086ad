/*
 * Turns mouse or Rewired joypad input into a world-space pointer whose effect depends on
 * pointState. Update sends each frame to the mouse or joypad reader, which raycasts or steers the
 * pointer and passes the target to checkMoveState, one handler per state. Handlers move the
 * player's nav agent, a ride or the selected gimmick, and return to Player when the player is
 * picked. Gimmicks switch state back through onGimmic, onPlayer, setGimmic and setSolidGimmick.
 * Highlights come from OutlineSolid instances that pulse material emission and detach via the
 * shared outLineCheck delegate. resetPlayer and resetMovePoint drop every gimmick reference and
 * return to Player.
 */
using DG.Tweening;
using Rewired;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Chooses the checkMoveState handler and the MoveMask.maskList entry every raycast uses; None has
/// no handler and falls into the default case.
/// </summary>
public enum PointState
{
    Player,
    MoveGimmick,
    ButtonGimmick,
    RotateGimmick,
    ItemGimmick,
    Ride,
    SItem,
    None,
    Mirror
    
}
/// <summary>
/// Joypad sub-mode: Idle and Item walk the player, MoveBox steers the solid gimmick, RotateBox
/// rotates the rotate gimmick, and ItemThrow moves the UI cursor.
/// </summary>
public enum JoyState
{
    Idle,
    MoveBox,
    RotateBox,
    Item,
    ItemThrow,
    nonJoy
}

public class MovePoint : GameObjectParent
{
    [SerializeField]
    [Tooltip("조작방식")]
    InputTypeState inputType;
    [SerializeField]
    [Tooltip("무브 포인트의 조작 상태")]
    PointState pointState;

    /// <summary>
    /// Set in Awake; GameManager and OutlineSolid reach the pointer through it.
    /// </summary>
    public static MovePoint instens;

    [SerializeField]
    public Animator aniPointer;
    [SerializeField]
    [Tooltip("플레이어")]
    public PlayerCtrl ctrlPlayer;
    /// <summary>
    /// While true both input readers return at once; inputLockOff(float) clears it after a
    /// real-time delay.
    /// </summary>
    [SerializeField]
    [Tooltip("이동입력 잠금 확인")]
    bool isInputLock;

    Ray pointRay;
    RaycastHit pointHit;

    /// <summary>
    /// One-shot callback: each place that consumes it calls it and then sets it to null, so it
    /// fires at most once per subscription.
    /// </summary>
    public moveChecking moveCheck;

    public delegate void OutLineChecker();

    /// <summary>
    /// Every active OutlineSolid subscribes its outlineOff, so one invocation ends all highlights
    /// and each instance unsubscribes itself.
    /// </summary>
    public OutLineChecker outLineCheck;

    [SerializeField]
    [Tooltip("사용중인 기믹")]
    EventObject ctrlGimmic;

    [SerializeField]
    [Tooltip("사용중인 S기믹")]
    SEventObject ctrlSolidGimmic;

    [SerializeField]
    [Tooltip("회전용 기믹")]
    public EventObjectRotateBox rotateGimmic;

    [SerializeField]
    [Tooltip("탑승중 컨트롤할 탑승체")]
    RideParent rideObject;

    /// <summary>
    /// When set, it takes priority over rideObject in the ride handler, setMovingPointEnforcement
    /// and getPlayer.
    /// </summary>
    I_PlayableSet rideObjectNew;
    [SerializeField]
    [Tooltip("거울 기믹")]
    public MirrorAgent mirrorAgent;

    [SerializeField]
    [Tooltip("레이어 마스크\n체크된 것만 Raycast로 체크함")]
    public List<MoveMask> masks;
    [SerializeField]
    public static bool isUIClick;

    OutLineH outliner;

    [SerializeField]
    public bool isMovieREC; 

    #region 조이패드용 변수

    Player inputPlayer;
    [SerializeField]
    Vector3 axisValue = Vector3.zero;

    /// <summary>
    /// Set when playerCtrl selects a gimmick and cleared when it sends the player to a plain
    /// destination.
    /// </summary>
    public static bool isGimmickSelect; //기믹이 선택되었는지 확인하는 변수

    #endregion
    public PointState PointState { get { return pointState; } }

    Collider myColl;

    /// <summary>
    /// Next Time.time at which a held mouse button resamples the pointer. Example: a press at 5.0
    /// gives the first drag sample after 5.2, then one every 0.2 s.
    /// </summary>
    float dragTime;

    //카메라 각도에 따라 방향전환용
    Transform mainCamTran;

    //이동 버튼 땠을 때 초기화용
    float agoMoveRange;

    /// <summary>
    /// True while the stick is held; the first centred frame afterwards clears it and ends a joypad
    /// rotation.
    /// </summary>
    bool isJoyCancle;

    /// <summary>
    /// Objects entered by the pointer's trigger that were highlighted; Contains checks keep it free
    /// of duplicates.
    /// </summary>
    [SerializeField]
    List<GameObject> selectColliderIndex;
    [SerializeField]
    GameObject indexGameObj;

    [SerializeField]
    JoyState joyState;
    
    [SerializeField]
    private float cursorSpeed = 30;
    
    [SerializeField]
    bool isJoyMoveLock;

    [SerializeField]
    Image cursor;

    /// <summary>
    /// Filled in joypad init; each Unit field is one percent of the camera's pixel size and scales
    /// cursor speed.
    /// </summary>
    [SerializeField]
    float screenWidth;
    [SerializeField]
    float screenWidthUnit;
    [SerializeField]
    float screenHeight;
    [SerializeField]
    float screenHeightUnit;
    public bool getMoveLockCheck()
    {
        return isInputLock;
    }
    public void inputLockOn()
    {
        isInputLock = true;
    }
    IEnumerator invokeDelay(System.Action func,float delayTime)
    {
        // Uses real time, so a delayed unlock still fires while Time.timeScale is 0.
        yield return new WaitForSecondsRealtime(delayTime);
        func();
    }
    public void inputLockOff(float time)
    {
        StartCoroutine(invokeDelay(inputLockOff, time));
    }

    public void inputLockOff()
    {
        isInputLock = false;
    }
    public void moveCollOn()
    {
        myColl.enabled = true;    
    }
    public void moveCollOff()
    {
        myColl.enabled = false ;
    }

    public void joyMoveLockOn()
    {
        isJoyMoveLock = true;
    }
    public void joyMoveLockOff()
    {
        isJoyMoveLock = false ;
    }
    private void Awake()
    {
        // instens must be set before anything else, because input init and outline setup reach the
        // pointer through it.
        instens = this;

        myColl = GetComponent<Collider>();
        checkInputTypeInit();

        pointRay = new Ray();

        // Drops emission colors stored for materials of an earlier scene before any new highlight
        // records them.
        OutlineSolid.matColorSet.rememberColor.Clear();

        // Each state the pointer enters needs an entry: the raycasts index maskList directly, and
        // a missing key throws KeyNotFoundException.
        if(masks!=null)
        {
            for(int i=0;i<masks.Count;i++)
            {
                masks[i].setMoveMask();
            }
        }
        if(isMovieREC)
        {
            // Movie recording hides the pointer's animator object, and outlines are skipped
            // elsewhere.
            aniPointer.gameObject.SetActive(false);
        }
        
    }
    void checkInputTypeInit()
    {
        switch (inputType)
        {
            case InputTypeState.mouse:
                // Mouse mode turns the trigger collider off, so trigger highlighting starts off
                // and only a later moveCollOn or reset turns it back on.
                pointRay = new Ray();
                myColl.enabled = false;
                break;
            case InputTypeState.joypad:
                inputPlayer = ReInput.players.GetPlayer("Player0");
                mainCamTran = Camera.main.transform;
                screenWidth = Camera.main.scaledPixelWidth;
                screenHeight= Camera.main.scaledPixelHeight;

                // Example: a 1920 x 1080 camera gives units of 19.2 and 10.8 pixels.
                screenWidthUnit = screenWidth / 100;
                screenHeightUnit = screenHeight / 100;

                joyState = JoyState.Idle;
                myColl.enabled = true;

                if (selectColliderIndex == null)
                {
                    selectColliderIndex = new List<GameObject>();
                }
                // Clears leftover entries from an earlier trigger session.
                selectColliderIndex.Clear();
                break;
        }
    }
    public void followObjStop(bool moveCheckReset=true)
    {
        // Ends highlights, then stops whatever body the current state moves.
        if(outLineCheck!=null)
        {
            outLineCheck();
        }
        switch (pointState)
        {
            case PointState.Player:
            case PointState.MoveGimmick:
            case PointState.ButtonGimmick:
            case PointState.RotateGimmick:
            case PointState.ItemGimmick:
            case PointState.SItem:
                if (ctrlPlayer != null)
                {
                    ctrlPlayer.agent.ResetPath();
                }
                break;
            case PointState.Ride:
                if (rideObject != null)
                {
                    rideObject.ResetPath();
                }
                break;
        }
        // Passing false leaves a pending moveCheck to be consumed by the next move.
        if (moveCheck != null && moveCheckReset)
        {
            moveCheck();
            moveCheck = null;
        }
    }
    void Update()
    {
        //mouse
        switch (inputType)
        {
            // inputType is read every frame, but only the Awake init prepared the reader's fields,
            // so the mode is effectively fixed at start.
            case InputTypeState.mouse:
                inputMouseControl();
                break;
            case InputTypeState.joypad:
                inputJoypadControl();
                break;
            default:
                Debug.Log("초능력으로 조종중");
                break;
        }
    }
    void inputMouseControl()
    {
        if (isInputLock)
        {
            return;
        }

        // A fresh left press starts a selection; holds and releases are handled in the else
        // branch.
        if (Input.GetMouseButtonDown(0) && !isTimeStop)
        {
            // The first drag resample is pushed 0.2 s past the press, so a short click is not also
            // treated as a drag.
            dragTime = Time.time + 0.2f;
            if (ctrlPlayer.agent == null)
            {
                Debug.Log("플레이어가 없습니다 지금은 입력이 불가능해요");
                return;
            }

            // A press over any UI element that is a raycast target never reaches the world
            // raycast.
            if (IsPointerOverUIObject())
            {
                return;
            }
            
            pointRay = Camera.main.ScreenPointToRay(Input.mousePosition);

            if (ctrlPlayer.agent == null)
            {
                return;
            }
            // A 1000-unit ray against the current state's mask places the pointer at the hit
            // point.
            if (Physics.Raycast(pointRay.origin, pointRay.direction, out pointHit, 1000, MoveMask.maskList[pointState].value))
            {
                transform.position = pointHit.point;
                // The first GameObjectParent on the hit object that has outline renderers is
                // highlighted.
                GameObjectParent[] parents = pointHit.transform.GetComponents<GameObjectParent>();
                GameObjectParent parent =null;
                for(int i=0;i<parents.Length;i++)
                {
                    if(parents[i].outLineRenderer!=null &&
                        parents[i].outLineRenderer.Length>0)
                    {
                        parent = parents[i];
                        break;
                    }
                }
                if(parent!=null && !isMovieREC)
                {
                    Renderer[] rens = parent.outLineRenderer;
                    setOutLine(rens);
                }

                // The collider's own transform is passed, so its tag picks the handler branch.
                checkMoveState(pointHit.collider.transform);
            }
        }
        else
        {
            // Releasing in SItem or RotateGimmick finishes the gesture with the same kind of
            // position each start used: viewport for the rotate gimmick, pointer world position
            // for MoveBox, screen position for AniRotate. Return skips the drag code for that
            // frame.
            if (pointState == PointState.SItem || pointState == PointState.RotateGimmick)
            {
                if (Input.GetMouseButtonUp(0))
                {
                    if (rotateGimmic != null)
                    {
                        rotateGimmic.endPos(Camera.main.ScreenToViewportPoint(Input.mousePosition));
                    }
                    if (ctrlSolidGimmic != null)
                    {
                        switch (ctrlSolidGimmic.sType)
                        {
                            case SObjectType.None:
                                break;
                            case SObjectType.Move:
                                break;
                            case SObjectType.MoveBox:
                                ctrlSolidGimmic.endPos(transform.position);
                                break;
                            case SObjectType.AniRotate:
                                ctrlSolidGimmic.endPos(Input.mousePosition);
                                break;
                        }
                    }
                    return;
                }
            }
            

            if (Input.GetMouseButton(0))
            {
                if (ctrlPlayer.agent == null)
                {
                    Debug.Log("플레이어가 없습니다 지금은 입력이 불가능해요");
                    return;
                }
                // A rotation hold streams the viewport position every frame without the 0.2 s
                // throttle.
                if (pointState == PointState.RotateGimmick)
                {

                    if (rotateGimmic != null)
                    {
                        rotateGimmic.ingPos(Camera.main.ScreenToViewportPoint(Input.mousePosition));
                    }

                }
                else
                {
                    // Other states resample at most every 0.2 s and pass drag true, letting
                    // handlers steer instead of reselecting.
                    if (Time.time > dragTime)
                    {
                        dragTime = Time.time + 0.2f;

                        pointRay = Camera.main.ScreenPointToRay(Input.mousePosition);

                        if (ctrlPlayer.agent == null)
                        {
                            return;
                        }
                        if (Physics.Raycast(pointRay.origin, pointRay.direction, out pointHit, 1000, MoveMask.maskList[pointState].value))
                        {
                            transform.position = pointHit.point;
                            checkMoveState(pointHit.transform,true);
                        }
                    }
                }
            }
        }
    }

    void inputJoypadControl()
    {
        if(isInputLock)
        {
            return;
        }
        // Stick X drives world X and stick Y drives world Z.
        axisValue.x = inputPlayer.GetAxis("moveX");
        axisValue.z = inputPlayer.GetAxis("moveY");
        // Normalising keeps only direction. Example: a half tilt of (0.3, 0, 0.4) becomes (0.6, 0,
        // 0.8).
        axisValue = axisValue.normalized;

        // After normalising, range is always 1 or 0, so the movement check below passes on any
        // frame where the stick is off centre.
        float range=Vector3.Distance(Vector3.zero, axisValue);
            

        bool btnA= inputPlayer.GetButtonDown("BtnA");
        bool btnB = inputPlayer.GetButtonDown("BtnB");
        bool btnC = inputPlayer.GetButtonDown("BtnC");
        bool btnD = inputPlayer.GetButtonDown("BtnD");
        bool btnMenu = inputPlayer.GetButton("BtnMenu");

        if (!isJoyMoveLock && axisValue != Vector3.zero && range >= agoMoveRange)
        {
            isJoyCancle = true;

            switch (joyState)
            {
                case JoyState.Idle:
                case JoyState.Item:
                    // The direction is turned to match the camera, and the pointer is put one unit
                    // from the player's agent, which is re-targeted to it every frame.
                    axisValue = FollowCam.instens.camAngleDir(axisValue);

                    if (axisValue.x != 0|| axisValue.z != 0)
                    {
                        transform.position = ctrlPlayer.agent.transform.position + axisValue;
                        ctrlPlayer.agent.SetDestination(transform);
                    }

                    break;

                case JoyState.MoveBox:
                    axisValue = FollowCam.instens.camAngleDir(axisValue);

                    if (axisValue.x != 0|| axisValue.z != 0)
                    {
                        // The pointer is put one unit from the solid gimmick in the stick
                        // direction and run through the SItem handler as a non-drag selection.
                        transform.position = ctrlSolidGimmic.transform.position + axisValue;
                        checkMoveState(transform);
                    }
                    break;

                case JoyState.RotateBox:
                    rotateGimmic.joyRotate(axisValue);
                    break;

                case JoyState.ItemThrow:
                    if (cursor != null)
                    {
                        // Example: 1920 pixels wide, cursorSpeed 30, full tilt moves the cursor
                        // 19.2 x 30 = 576 pixels per second, about 30 percent of the width.
                        axisValue.x *= screenWidthUnit * Time.deltaTime * cursorSpeed;
                        axisValue.z *= screenHeightUnit * Time.deltaTime * cursorSpeed;

                        cursor.rectTransform.anchoredPosition = new Vector2(cursor.rectTransform.anchoredPosition.x + axisValue.x,
                            cursor.rectTransform.anchoredPosition.y + axisValue.z);
                    }
                    break;
            }

        }
        else if (isJoyCancle && axisValue == Vector3.zero)
        {
            // The first centred frame after movement ends a joypad rotation; the other modes need
            // no release step.
            isJoyCancle = false;
            switch (joyState)
            {
                case JoyState.Idle:
                    break;
                case JoyState.MoveBox:
                    break;
                case JoyState.RotateBox:
                    rotateGimmic.joyRotateEnd(axisValue);
                    break;
                case JoyState.Item:
                    break;
            }
        }

        if (joyState == JoyState.ItemThrow)
        {
            // While aiming, a ray goes through the cursor's screen position each frame; the player
            // turns to the hit, and the hit object is highlighted or the highlight cleared.
            pointRay = Camera.main.ScreenPointToRay(Camera.main.WorldToScreenPoint(cursor.transform.position));

            if (Physics.Raycast(pointRay.origin, pointRay.direction, out pointHit, 1000, MoveMask.maskList[pointState].value))
            {
                ctrlPlayer.agent.lookAtYSynk(pointHit.point);
                 GameObjectParent[] parents = pointHit.transform.GetComponents<GameObjectParent>();
                GameObjectParent parent = null;
                for (int i = 0; i < parents.Length; i++)
                {
                    if (parents[i].outLineRenderer != null &&
                        parents[i].outLineRenderer.Length > 0)
                    {
                        parent = parents[i];
                        break;
                    }
                }
                if (parent != null && !isMovieREC)
                {
                    Renderer[] rens = parent.outLineRenderer;
                    setOutLine(rens);
                }
                else
                {
                    outLineOff();
                }
            }
        }
        // Stored after use so the next frame compares against this frame's magnitude.
        agoMoveRange = range;

        if (btnA)
        {
            Debug.Log("버튼 눌림 A");
            //조종되는 오브젝트
            indexGameObj = getTargetCollider();

            
            if(indexGameObj!=null)
            {
                JoyPadInput jpInput = indexGameObj.GetComponent<JoyPadInput>();

                if(jpInput!=null)
                {
                    // The target's JoyPadInput decides the next mode; an unchanged mode returns at
                    // once, which also skips the B button for this frame.
                    JoyState newState = jpInput.inputJoyBtn(BtnType.A, joyState);

                    if(newState==joyState)
                    {
                        return;
                    }
                    switch(newState)
                    {
                        case JoyState.Idle:
                            break;
                        case JoyState.MoveBox:
                            break;
                        case JoyState.RotateBox:
                            break;
                        case JoyState.Item:
                            break;
                        // Only the switch into ItemThrow is applied, and only when a cursor
                        // exists; it starts centred at the anchor.
                        case JoyState.ItemThrow:
                            if (cursor != null)
                            {
                                cursor.rectTransform.anchoredPosition = Vector3.zero;
                                cursor.gameObject.SetActive(true);
                                joyState = newState;
                            }
                            break;
                    }
                }
            }
            
        }

        if (btnB)
        {
            Debug.Log("버튼 눌림 B");
            indexGameObj = getTargetCollider();
            if (indexGameObj != null)
            {
                JoyPadInput jpInput = indexGameObj.GetComponent<JoyPadInput>();

                if (jpInput != null)
                {
                    JoyState newState = jpInput.inputJoyBtn(BtnType.B, joyState);

                    if (newState == joyState)
                    {
                        switch(joyState)
                        {
                            // B with no mode change while Idle drops every gimmick reference and
                            // fires the pending moveCheck.
                            case JoyState.Idle:
                                if(ctrlGimmic!=null)
                                {
                                    ctrlGimmic=null;
                                }
                                if(rotateGimmic!=null)
                                {
                                    rotateGimmic=null;
                                }
                                if (ctrlSolidGimmic != null)
                                {
                                    ctrlSolidGimmic = null;
                                }
                                if (moveCheck != null)
                                {
                                    moveCheck();
                                    moveCheck = null;
                                }
                                break;
                            case JoyState.MoveBox:
                                break;
                            case JoyState.RotateBox:
                                break;
                            case JoyState.Item:
                                break;
                            case JoyState.ItemThrow:
                                break ;
                        }
                        return;
                    }
                    switch (newState)
                    {
                        case JoyState.Idle:
                            break;
                        case JoyState.MoveBox:
                            break;
                        case JoyState.RotateBox:
                            break;
                        case JoyState.Item:
                            // Leaving ItemThrow for Item hides the cursor; other returned modes
                            // are ignored here.
                            if (joyState == JoyState.ItemThrow)
                            {
                                cursor.gameObject.SetActive(false);
                                joyState = newState;
                            }
                            break;
                        case JoyState.ItemThrow:
                            break;
                    }
                }
            }
        }
    }

    GameObject getTargetCollider()
    {
        // Gimmick states return their controlled object, so that reference must be set; Player and
        // the other states fall through to the outliner's target, or null.
        switch (pointState)
        {
            case PointState.Player:
                break;
            case PointState.MoveGimmick:
            case PointState.ButtonGimmick:
            case PointState.ItemGimmick:
                return ctrlGimmic.gameObject;
            case PointState.RotateGimmick:
                return rotateGimmic.gameObject;
            case PointState.SItem:
                return ctrlSolidGimmic.gameObject;
            case PointState.Ride:
                return rideObject.gameObject;
        }

        if(outliner != null && outliner.target!=null)
        {
            return outliner.target.gameObject;
        }
        return null;
    }

    bool IsPointerOverUIObject()
    {
        PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);

        eventDataCurrentPosition.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);

        List<RaycastResult> results = new List<RaycastResult>();

        EventSystem.current.RaycastAll(eventDataCurrentPosition, results);

        // Any hit in the UI raycast counts, so one UI element under the mouse blocks the world
        // click.
        return results.Count > 0;
    }
    private void OnTriggerEnter(Collider other)
    {
        // Untagged and PLAYER objects never highlight.
        if(other.tag!=null && !other.tag.Equals("Untagged") && !other.tag.Equals("PLAYER"))
        {
            // Layer check by bit: an object on layer 8 needs bit 256 set in the current state's
            // mask.
            if ((MoveMask.maskList[pointState].value
                & (1 << other.gameObject.layer)) == (1<<other.gameObject.layer))
            {
                if (other.GetComponent(typeof(GameObjectParent)) != null)
                {
                    GameObjectParent[] parents = other.transform.GetComponents<GameObjectParent>();
                    GameObjectParent parent = null;
                    for (int i = 0; i < parents.Length; i++)
                    {
                        if (parents[i].outLineRenderer != null &&
                            parents[i].outLineRenderer.Length > 0)
                        {
                            parent = parents[i];
                            break;
                        }
                    }
                    if (parent !=null && !isMovieREC)
                    {
                        Renderer[] rens = parent.outLineRenderer;
                        setOutLine(rens);
                        if (rens != null)
                        {
                            // Only highlighted objects are recorded, and each object only once.
                            if (!selectColliderIndex.Contains(other.gameObject))
                            {
                                selectColliderIndex.Add(other.gameObject);
                            }
                        }
                    }
                }
            }
        }
    
    }

    private void OnTriggerExit(Collider other)
    {
        // Only objects recorded on entry are handled; leaving also ends every active highlight
        // through outLineCheck.
        if ( selectColliderIndex.Contains(other.gameObject))
		{
            outLineOff(other.GetComponent<GameObjectParent>().outLineRenderer);
            selectColliderIndex.Remove(other.gameObject);
            
            // Drops the joypad target if it was the object that left.
            if (other.gameObject == indexGameObj)
            {
                indexGameObj = null;
            }
        }
    }
    /// <summary>
    /// 포인트가 아웃라인이 잡힌 오브젝트를 가르키고 있는지?
    /// </summary>
    /// <returns></returns>
    public bool isOutlineObj()
    {
        // outliner.target converts to bool through Unity's object null check.
        return outliner != null && outliner.target;
    }

    /// <summary>
    /// 무브 포인트가 오브젝트를 밀수 있는 상태일때 S를 누르면 작동하는 함수
    /// </summary>
    public void outLineActionCall()
    {

        if (outliner == null)
        {
            return;
        }
        // Dispatches the outliner's target as a plain selection.
        checkMoveState(outliner.target.transform,false);
    }
    public void joyCheckState(Transform target)
    {
        // Stick movement is locked before dispatch, so the stick cannot move the pointer while the
        // selected gimmick reacts.
        instens.joyMoveLockOn();
        checkMoveState(target,false);
    }
    public void setJoyState(JoyState joyState)
    {
        this.joyState = joyState;
    }

    public JoyState getJoyState()
    {
       return joyState;
    }
    public void checkMoveStateSandPlayer()
    {
        // Sends the player object as the target, which the handlers treat as picking the player.
        checkMoveState(ctrlPlayer.transform);
    }
    
    void checkMoveState(Transform target,bool drag=false)
    {
        // Each handler reads pointState itself, so a handler that changes it affects only the next
        // call.
        switch (pointState)
        {
            case PointState.Player:
                playerCtrl(target,drag);
                break;
            case PointState.MoveGimmick:
                moveGimmicCtrl(target,drag);
                break;
            case PointState.ButtonGimmick:
                buttonGimmicCtrl(target,drag);
                break;
            case PointState.RotateGimmick:
                rotateGimmicCtrl(target,drag);
                break;
            case PointState.ItemGimmick:
                itemGimmicCtrl(target,drag);
                break;
            case PointState.Ride:
                rideGimmicCtrl(target,drag);
                break;
            case PointState.SItem:
                sItemCtrl(target,drag);
                break;
            case PointState.Mirror:
                mirrorCtrl(target,drag);
                break;

            default:
                outLineOff();
                Debug.Log("무브포인트에 외계인이 왔어!");
                break;
        }
    }
    void playerOutLineClear()
    {
    }
    void mirrorCtrl(Transform target,bool drag)
    {
        if(mirrorAgent)
        {
            // The mirror agent maps the pointer to a mirrored destination; the pointer jumps there
            // and the player walks to it.
            transform.position = mirrorAgent.SetDestinationMirror(transform.position);
            ctrlPlayer.agent.SetDestination(transform.position);
            pointerAni();
        }
    }
    void sItemCtrl(Transform target,bool drag)
    {
        // Drags steer the selected item according to its type and never reach the tag switch.
        if(drag && ctrlSolidGimmic != null)
        {
            switch(ctrlSolidGimmic.sType)
            {
                case SObjectType.None:
                case SObjectType.Move:
                    ctrlSolidGimmic.SetDestination(transform.position);
                    pointerAni();
                    break;
                case SObjectType.MoveBox:
                    ctrlSolidGimmic.ingPos(transform.position);
                    break;
                case SObjectType.AniRotate:
                    // Setting dragTime to now makes the next frame's Time.time > dragTime pass, so
                    // AniRotate drags sample every frame instead of every 0.2 s.
                    dragTime = Time.time;
                    ctrlSolidGimmic.ingPos(Input.mousePosition);
                    break;
            }
            return;
        }
        if(ctrlSolidGimmic == null)
        {
            Debug.Log("아이템 오브젝트 비어있음 플레이어 컨트롤로 전환함 ");
            // Without an item, the pointer resets the player fully and unlocks movement after 0.3
            // s.
            resetPlayer(true, true, 0, true);
            return;
        }
        switch (target.tag)
        {
            case "PLAYER":

                // Picking the player ends item control: input is locked, the gesture finished,
                // highlights cleared and the item deselected.
                inputLockOn();

                Debug.Log("플레이어 누름" + target.name);
                switch(ctrlSolidGimmic.sType)
                {
                    case SObjectType.None:
                        break;
                    case SObjectType.Move:
                        break;
                    case SObjectType.MoveBox:
                        ctrlSolidGimmic.endPos(transform.position);
                        break;
                    case SObjectType.AniRotate:
                        Debug.Log("AniRotate 해제할때 들어오는 구간");
                        ctrlSolidGimmic.endPos(Input.mousePosition);
                        break;
                }
                
                outLineOff();
                Invoke("playerOutLineClear", 0.6f);
                ctrlSolidGimmic.GetComponent<SEventObject>().selectOff();
                break;
            case "NPC":
                // NPC, RIDE and SItem targets go to the held item's optionCall; RIDE also selects
                // the ride with the player as rider.
                ctrlSolidGimmic.GetComponent<SEventObject>().optionCall(target);
                break;
            case "RIDE":
                rideObject = target.GetComponent<RideParent>();
                rideObject.rideChoice(ctrlPlayer.agent.GetComponent<PlayerCtrl>());
                ctrlSolidGimmic.GetComponent<SEventObject>().optionCall(target);
                break;
            case "SItem":
                Debug.Log("SItem 누름" + target.name);
                ctrlSolidGimmic.GetComponent<SEventObject>().optionCall(target);
                break;

            default:
                
                // Any other target starts or drives the item the same way the drag path does;
                // AniRotate again resets dragTime for per-frame sampling.
                switch (ctrlSolidGimmic.sType)
                {
                    case SObjectType.None:
                    case SObjectType.Move:
                        ctrlSolidGimmic.SetDestination(transform.position);
                        pointerAni();
                        break;
                    case SObjectType.MoveBox:
                        ctrlSolidGimmic.startPos(transform.position);
                        pointerAni();
                        break;
                    case SObjectType.AniRotate:
                        ctrlSolidGimmic.startPos(Input.mousePosition);
                        dragTime = Time.time;
                        break;
                }
                break;
        }

    }

    void rideGimmicCtrl(Transform target, bool drag)
    {
        if(rideObjectNew != null)
        {
            // A new-style ride takes every input, drag included, and the older ride logic is
            // skipped.
            rideObjectNew.SetDestination(target, drag);
            return;
        }
        if (drag)
        {
            rideObject.SetDestination(transform.position);
            pointerAni();

            return;
        }

        if (rideObject == null)
        {
            Debug.Log("탑승 오브젝트 비어있음 플레이어 컨트롤로 전환함 ");
            // With no ride left, the pointer switches back to the Player state without clearing
            // its other references.
            pointState = PointState.Player;
            return;
        }
        switch (target.tag)
        {
            case "TRIGGER_ON":
                ScorpionGimmick sGimmick = target.GetComponent<ScorpionGimmick>();

                if (sGimmick != null)
                {
                    Vector3 destiPos = sGimmick.tuch(rideObject.transform);
                    sGimmick.setRiderPlayer(ctrlPlayer.agent.GetComponent<PlayerCtrl>());
                    // A zero vector from tuch means no destination, and the ride stays where it
                    // is.
                    if (destiPos != Vector3.zero)
                    {
                        transform.position = destiPos;
                        rideObject.SetDestination(transform.position);

                    }
                }
                else
                {
                    Debug.Log("사용작용을 할수 없는다른거 선택했어요");
                }
                break;

            case "SItem":
                // An item picked while riding is selected for the player, but pointState stays
                // Ride.
                ctrlSolidGimmic = target.GetComponent<SEventObject>();

                ctrlSolidGimmic.selectOn(ctrlPlayer.agent.GetComponent<PlayerCtrl>());
                break;
            default:
                rideObject.SetDestination(transform.position);
                pointerAni();
                break;
        }

    }
    void itemGimmicCtrl(Transform target, bool drag)
    {
        if (drag)
        {
            ctrlPlayer.agent.SetDestination(transform.position);
            pointerAni();
            return;
        }
        switch (target.tag)
        {
            case "PLAYER":

                // Picking the player leaves item mode only while the gimmick's GetIsCheck reports
                // false.
                if (!ctrlGimmic.GetComponent<GetIsCheck>().getIsCheck())
                {
                    Invoke("playerOutLineClear", 0.6f);
                    
                    outLineOff();

                    ctrlGimmic.GetComponent<EventObject>().focusOut();
                    ctrlGimmic = null;
                    pointState = PointState.Player;
                }
                break;

            case "NPC":
                // Using the item on an NPC passes that target's ThrowItem to the gimmick.
                ctrlGimmic.GetComponent<EventObjectItem>().itemAction(target.GetComponent<ThrowItem>());
                break;
            default:
                ctrlPlayer.agent.SetDestination(transform.position);
                pointerAni();
                break;
        }
    }
    void rotateGimmicCtrl(Transform target, bool drag)
    {
        if (drag)
        {
            rotateGimmic.startPos(Camera.main.ScreenToViewportPoint(Input.mousePosition));
            return;
        }

        // Highlights end first, so a rotation start never keeps a stale outline.
        outLineOff();
        switch (target.tag)
        {
            case "PLAYER":
                if (rotateGimmic != null)
                {
                    Debug.Log("플레이어 선택");

                    Invoke("playerOutLineClear", 0.6f);
                    rotateGimmic.focusOutAction();
                    rotateGimmic = null;
                    // Releasing the rotate gimmick locks input; the lock stays until an
                    // inputLockOff call.
                    inputLockOn();
                }
                else
                {
                    Debug.Log("여기서 이게 없으면 안돼");
                }
                pointState = PointState.Player;
                break;
            default:
                // Any non-player target starts a rotation from the current viewport position.
                rotateGimmic.startPos(Camera.main.ScreenToViewportPoint(Input.mousePosition));

                break;
        }
    }
    void buttonGimmicCtrl(Transform target, bool drag)
    {
        if (drag)
        {
            Debug.Log("버튼 기믹은 드래그 기능이 필요없습니다");
        }

        // Only picking the player matters: it releases the button gimmick and returns to Player;
        // other targets are ignored.
        switch (target.tag)
        {
            case "PLAYER":
                outLineOff();

                Debug.Log("버튼 기믹 사용중인데 여기 들어옵니까?   플레이어 선택");
                ctrlGimmic.GetComponent<EventObject>().focusOut();
                ctrlGimmic = null;
                pointState = PointState.Player;
                break;
            default:
                break;
        }
    }
    void moveGimmicCtrl(Transform target,bool drag)
    {
        if (drag)
        {
            // The pointer transform itself becomes the box's target position, during drags and
            // clicks alike.
            ctrlGimmic.GetComponent<MoveGimmic>().moveBoxPosInput(transform);
            pointerAni();
            return;
        }
        switch (target.tag)
        {
            case "PLAYER":

                outLineOff();
                Invoke("playerOutLineClear", 0.6f);

                ctrlGimmic.GetComponent<EventObject>().focusOut();
                ctrlGimmic = null;
                pointState = PointState.Player;
                break;
            default:
                ctrlGimmic.GetComponent<MoveGimmic>().moveBoxPosInput(transform);
                pointerAni();
                break;
        }

    }
    void playerCtrl(Transform target,bool drag)
    {
        if (drag)
        {
            // A drag in Player state drops every gimmick, fires the pending moveCheck and walks to
            // the pointer.
            if (ctrlGimmic != null)
            {
                ctrlGimmic.focusOut();
                ctrlGimmic = null;
            }
            if (rotateGimmic != null)
            {
                rotateGimmic = null;
            }
            if (ctrlSolidGimmic != null)
            {
                ctrlSolidGimmic.selectCancle();
                ctrlSolidGimmic = null;
            }
            if (moveCheck != null)
            {
                moveCheck();
                moveCheck = null;
            }
            ctrlPlayer.agent.SetDestination(transform.position);
            
            pointerAni();
            return;
        }
        switch (target.tag)
        {
            case "TRIGGER_ON":
                // TRIGGER_ON and MOVEGIMMICK both select an EventObject and pass it the player's
                // agent transform.
                isGimmickSelect = true;

                ctrlGimmic = target.GetComponent<EventObject>();
                
                ctrlGimmic.movePointClick(ctrlPlayer.agent.transform);

                break;
            case "MOVEGIMMICK":
                isGimmickSelect = true;

                ctrlGimmic = target.GetComponent<EventObject>();
              
                ctrlGimmic.movePointClick(ctrlPlayer.agent.transform);

                break;

            case "SItem":
                isGimmickSelect = true;
                ctrlSolidGimmic = target.GetComponent<SEventObject>();
                ctrlSolidGimmic.selectOn(ctrlPlayer.agent.GetComponent<PlayerCtrl>());
                break;
            case "RIDE":
                isGimmickSelect = true;
                rideObject = target.GetComponent<RideParent>();
                // A RIDE-tagged object without RideParent is handled like a plain move.
                if(rideObject)
                {
                    rideObject.rideChoice(ctrlPlayer.agent.GetComponent<PlayerCtrl>());
                }
                else
                {
                    if (ctrlGimmic != null)
                    {
                        ctrlGimmic.focusOut();
                        ctrlGimmic = null;
                    }
                    if (rotateGimmic != null)
                    {
                        rotateGimmic = null;
                    }
                    if (ctrlSolidGimmic != null)
                    {
                        ctrlSolidGimmic.selectCancle();
                    }
                    ctrlPlayer.agent.SetDestination(transform.position);
                    isGimmickSelect = false;

                    pointerAni();
                }
                break;
            default:
                if (ctrlGimmic != null)
                {
                    ctrlGimmic.focusOut();
                    ctrlGimmic = null;
                }
                if (rotateGimmic != null)
                {
                    rotateGimmic = null;
                }
                if(ctrlSolidGimmic!=null)
                {
                    ctrlSolidGimmic.selectCancle();
                }
                // A plain destination releases the normal gimmick and sends the player to the
                // pointer.
                ctrlPlayer.agent.SetDestination(transform.position);
                isGimmickSelect = false;

                pointerAni();
                break;
        }
    }
    public void pointerAni()
    {
        outLineOff();
        if(moveCheck!=null)
        {
            moveCheck();
            moveCheck = null;
        }
        
        // Restarts the current animator state from time zero before firing Tuch, so rapid clicks
        // replay the marker.
        aniPointer.PlayInFixedTime(0, -1, 0);
        aniPointer.SetTrigger("Tuch");
    }

    public void removeSEventObject(Transform sGimmick)
    {
        outLineOff();
        // Only the item currently held can release itself; that sets joyState back to Idle and
        // leaves pointState unchanged.
        if (ctrlSolidGimmic!=null &&  ctrlSolidGimmic.transform==sGimmick.GetComponent<Transform>())
        {
            ctrlSolidGimmic = null;
            joyState = JoyState.Idle;
        }
        else
        {
            Debug.Log("어떤놈이 중간에 방해를하냐?" + sGimmick.name);
        }
    }
    public bool onGimmic(Transform gimmickTran,PointState pState,JoyState jState)
    {
        outLineOff();
        // Switches only when the state differs and the caller is the held gimmick. Example: an
        // item already in SItem asking for SItem gets false.
        if (pointState != pState)
        {
            if (ctrlGimmic == gimmickTran.GetComponent<EventObject>() || (ctrlSolidGimmic != null && ctrlSolidGimmic == gimmickTran.GetComponent<SEventObject>()))
            {
                pointState = pState;
                joyState = jState;
                return true;
            }
        }
        Debug.Log("주제를 모르는 애송이" + gimmickTran.name);

        return false;
    }
    public void onGimmic(Transform gimmickTran, string tag)
    {
        outLineOff();
        EventObject eventObj = gimmickTran.GetComponent<EventObject>();
        if (ctrlGimmic == eventObj || rotateGimmic== eventObj)
        {
            // Unknown tag strings leave pointState as it is.
            switch (tag)
            {
                case "MoveGimmick":
                    pointState = PointState.MoveGimmick;
                    break;
                case "ButtonGimmick":
                    pointState = PointState.ButtonGimmick;
                    break;
                case "RotateGimmick":
                    pointState = PointState.RotateGimmick;
                    break;
                case "ItemGimmick":
                    pointState = PointState.ItemGimmick;
                    break;
            }
        }
        else
        {
            Debug.Log("이건 뭔가 잘못됐어" + (gimmickTran != null ? gimmickTran.name : "없음 컨트롤중인 기믹 " +(ctrlGimmic!=null? ctrlGimmic.name:"없음") ));
        }
    }
    public void onPlayer( Transform gimmickTran)
    {
        outLineOff();
        // Only the held gimmick can hand control back; this clears the normal and rotate gimmicks
        // and the stick lock.
        if (ctrlGimmic == gimmickTran.GetComponent<EventObject>() || ctrlSolidGimmic == gimmickTran.GetComponent<SEventObject>())
        {
            ctrlGimmic = null;
            rotateGimmic = null;
            isJoyMoveLock = false;
            pointState = PointState.Player;
            joyState = JoyState.Idle;
        }
        else
        {
            Debug.Log("사용하던 기믹이 아니라 플레이어에게 주도권을 돌려줄수 없음");
        }
    }

    public void resetMovePoint()
    {
        pointState = PointState.Player;
        joyState = JoyState.Idle;
        outLineOff();

        rotateGimmic = null;
        ctrlGimmic = null;
        ctrlSolidGimmic = null;
        rideObject = null;
        rideObjectNew = null;
        indexGameObj = null;
        selectColliderIndex.Clear();
        joyMoveLockOff();
        // Turning the trigger off and on lets overlapping objects raise OnTriggerEnter again and
        // refill the list cleared above.
        myColl.enabled = false;
        myColl.enabled = true;

    }
	
	/// <param name="moveLockOffDelay">float로 입력하면 입력이 미뤄지고 -1로 하거나 입력하지 않으면 move는 유지됨</param>
    public void resetPlayer(float moveLockOffDelay=-1)
    {
        // Example: resetPlayer(1.5f) resets without the built-in unlock and clears the input lock
        // 1.5 real seconds later; -1 or 0 leaves the lock as it is.
        resetPlayer(false, false, 0, true);
        if (moveLockOffDelay > 0)
        {
            StartCoroutine(invokeDelay(inputLockOff, moveLockOffDelay));
            
        }
    }

    //기본은 수직 서기, 수평 서기 무브 막기 오프하는 함수
	/// <param name="moveUnLock">일정시간 동안 move 입력에 딜레이를 줘서 occurred Error줄임</param>
    /// <param name="rotateUnLock">true시 Nav 기울어지기 정지를 해제함</param>
    public void resetPlayer(bool moveUnLock,bool rotateUnLock=false,float outLineOff=0 , bool isResetIK = true)
    {
        // Invoke counts scaled time, so a delayed outline off waits while Time.timeScale is 0.
        Invoke("outLineOff", outLineOff);
        
        rotateGimmic = null;
        ctrlGimmic = null;
        ctrlSolidGimmic = null;
        rideObject = null;
        rideObjectNew = null;
        indexGameObj = null;
        GameManager.instens.gimmickCloseOff();
        selectColliderIndex.Clear();
        joyMoveLockOff();
        myColl.enabled = false;
        myColl.enabled = true;

        if (isResetIK)
        {
            // Resets every IK target on the player and passes the movement unlock flag through.
            ctrlPlayer.resetPlayer("All",moveUnLock);
        }

        ctrlPlayer.resetNavAgent();

        ctrlPlayer.gripOff();
        if (rotateUnLock)
        {
            ctrlPlayer.rotationLockOff();
        }
        if (moveUnLock)
        {
            // Input unlocks 0.3 real seconds after the reset, not at once.
            StartCoroutine(invokeDelay(inputLockOff, 0.3f));
        }
        // Runs while pointState still holds the old state, firing the pending moveCheck and
        // stopping that state's path.
        followObjStop();


        pointState = PointState.Player;
        
        joyState = JoyState.Idle;
    }

    public void goMovePoint()
    {
        ctrlPlayer.agent.SetDestination(transform.position);
    }
    public void setMovingPoint(Transform targetTran)
    {
        transform.position = targetTran.position;

        // Moves the pointer to the given transform and then dispatches with the pointer itself as
        // target.
        checkMoveState(transform,false);
    }
    public void setRide(RideParent rideCtrl)
    {
        rideObject = rideCtrl;
        pointState = PointState.Ride;
    }

    public void setRideNew(I_PlayableSet rideCtrlNew)
    {
        rideObjectNew = rideCtrlNew;
        pointState = PointState.Ride;
    }

    public RideParent getRide()
    {
        return rideObject;
    }
    public void setMovingPointEnforcement(Transform targetTran)
    {
        transform.position = targetTran.position;

        // Skips the handlers and sends the destination straight to whatever this state moves;
        // Mirror and None move nothing.
        switch (pointState)
        {
            case PointState.Player:
            case PointState.MoveGimmick:
            case PointState.ButtonGimmick:
            case PointState.RotateGimmick:
            case PointState.ItemGimmick:
            case PointState.SItem:
                ctrlPlayer.agent.SetDestination(transform.position);
                
                break;
            case PointState.Ride:
                if(rideObjectNew!=null)
                {
                    rideObjectNew.SetDestination(transform, false);
                }
                else
                {
                    rideObject.SetDestination(transform.position);
                }
                break;
        }
    }

    public Transform getPlayer()
    {
        // Gimmick states still return the player's agent; Mirror and None return null.
        switch (pointState)
        {
            case PointState.Player:
            case PointState.MoveGimmick:
            case PointState.ButtonGimmick:
            case PointState.RotateGimmick:
            case PointState.ItemGimmick:
            case PointState.SItem:
                return ctrlPlayer.agent.transform;
            case PointState.Ride:
                if(rideObjectNew!=null)
                {
                    return rideObjectNew.getTransfrom();
                }
                return rideObject.transform;
        }
        return null;
    }
    /// <summary>
    /// 기믹이 제어하긴 하지만 나중에 지저분해질때 확장성을 위해 타입트도입
    /// 1은 rotateGimmic
    /// </summary>
    public void setGimmic<T>(int kind ,T obj,JoyState joyType , bool joyLock = false)
    {
        // Only kind 1 is handled. obj is cast with as, so a wrong type leaves rotateGimmic null
        // while the state still switches.
        switch (kind)
        {
            case 1:
                rotateGimmic = obj as EventObjectRotateBox;
                pointState = PointState.RotateGimmick;
                joyState = joyType;
                isJoyMoveLock = joyLock;
                break;
            default:
                break;
        }
    }
    public void setSolidGimmick(SEventObject sItem)
    {
        // A null item returns the pointer to the Player state.
        pointState = sItem != null ? PointState.SItem : PointState.Player;
        ctrlSolidGimmic = sItem;
    }
    //기믹 종류에 상관없이 소유하고 있는 gimmicTran이 맞으면 플레이어 반환
    public Transform getPlayer(Transform gimmicTran)
    {
        // Matches only the normal gimmick; rotate and solid gimmicks get null.
        if(ctrlGimmic != null && ctrlGimmic.transform==gimmicTran)
        {
            return ctrlPlayer.agent.transform;
        }

        return null;
    }

    public PointState getPointState()
    {
        return pointState;
    }
    public delegate void moveChecking();
	
	/// <summary>
	/// targetObj 아웃라인 설정하는 함수
	/// </summary>
	/// <param name="outlineObjs">대상 오브젝트에서 Renderer 인스펙터창 가져와야함</param>
    public void setOutLine(Renderer[] outlineObjs)
    {
        // Existing highlights end first, so only the new renderers pulse.
        if (outLineCheck != null)
        {
            outLineCheck();
        }

        for(int i=0;i<outlineObjs.Length;i++)
        {
            // One OutlineSolid per renderer, each with its own coroutine running on this
            // MonoBehaviour.
            OutlineSolid outlineSolid = new OutlineSolid();
            outlineSolid.outlineSet(outlineObjs[i]);
            StartCoroutine(outlineSolid.outLiner());
        }
    }
    public void setOutLine(GameObjectParent obj,Collider coll)
    {
    }
    public void outLineOff(Renderer[] outlineObjs)
    {
        // The array is not read; this ends every active highlight, the same as outLineOff().
        if (outLineCheck != null)
        {
            outLineCheck();
        }
    }
    public void outLineOff()
    {
        if (outLineCheck != null)
        {
            outLineCheck();
        }
    }

    /// <summary>
    /// Pulses emission on a renderer's materials until outLineCheck tells it to stop, then restores
    /// the stored colors.
    /// </summary>
    class OutlineSolid
    {
       [System.Serializable]
       public class matColorSet
        {
            public Material rememberMat;
            /// <summary>
            /// Static, keyed by material; it keeps the first color seen, so overlapping highlights
            /// still restore the color from before any of them began.
            /// </summary>
            public static Dictionary<Material,Color> rememberColor = new Dictionary<Material, Color>();
            public matColorSet(Material mat ,Renderer renderer)
            {
                rememberMat = mat;

                if (!rememberColor.ContainsKey(mat))
                {
                    rememberColor.Add(mat, mat.GetColor("_EmissionColor"));
                }

                // Turns emission on so the color set each frame is visible; nothing here turns it
                // back off.
                mat.EnableKeyword("_EMISSION");

			}
            public void resetMatColor()
            {
                rememberMat.SetColor("_EmissionColor", rememberColor[rememberMat]);
            }
        }




        
        bool isOutline;
        List<matColorSet> matList = new List<matColorSet>();

        public void outlineSet(Renderer renderer)
        {
            
            if (renderer != null)
            {
                Material[] mats = renderer.materials;

                for(int i=0;i<mats.Length;i++)
                {
                    // Materials without an _EmissionColor property are skipped and only logged.
                    if (mats[i].HasProperty("_EmissionColor"))
                    {
                        matList.Add(new matColorSet(mats[i],renderer));
                    }
                    else
                    {
                        Debug.Log("이미션값이 없는 메터리얼입니다" + renderer.gameObject.name);
                    }
                }
                

            }
            isOutline = true;
            // Subscribes even when renderer is null, so the coroutine keeps running until the next
            // outLineCheck.
            MovePoint.instens.outLineCheck += outlineOff;
        }
        public IEnumerator outLiner()
        {
            WaitForEndOfFrame wait = new WaitForEndOfFrame();

                Color white = Color.white;
                float range = 1;
                bool isWhite = false;
                yield return wait;
                while (isOutline)
                {
                    // Range falls from 1 to 0 and climbs back at one unit per second. Example: at
                    // 30 fps each frame changes it by about 0.033, so one full pulse takes about
                    // two seconds.
                    range += isWhite ? Time.deltaTime : -Time.deltaTime;
                    

                    for(int i = 0; i < matList.Count; i++)
                    {
                        matList[i].rememberMat.SetColor("_EmissionColor", white * range);
                    }

                    if (isWhite ? range >= 1 : range <= 0f)
                    {
                        isWhite = !isWhite;
                    }
                    yield return wait;
                }
            // Once outlineOff clears the flag, the loop ends at the next frame and every material
            // gets its stored color back.
            for (int i = 0; i < matList.Count; i++)
            {
                matList[i].resetMatColor();
            }
        }

        public void outlineOff()
        {
            // Unsubscribing here means each instance runs once per outLineCheck invocation and
            // then detaches.
            MovePoint.instens.outLineCheck -= outlineOff;
            isOutline = false;
        }
    }
}
