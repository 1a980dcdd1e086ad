/*
 * Abstract base for interactive gimmicks that the player walks to and uses, each paired with a
 * StoryManagerBase on the same object. Awake creates an ActionMoving toward the child
 * EventTrigger. movePointClick records the player and starts that move. eventTriggerSettingON then
 * registers the gimmick with MovePoint, applies the IK focus entries and runs the subclass hook.
 * focusOut tears all of this down. The gimmickSelect flag keeps the story manager's select on and
 * off calls paired. Gimmicks can be chained through nextGimmick, which can supply the player, be
 * readied after a look-at and take over the end action.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

[RequireComponent(typeof(StoryManagerBase))]
public abstract class EventObject : GameObjectParent, GetPlayerTran, CamRotate,JoyPadInput
{
    #region Valiable & Method    //변수, 선언

    //상태의 변화(인게임)
    [SerializeField]
    [Tooltip("기믹이 가지고있는 플레이어 정보")]
    protected PlayerCtrl playerCtrl;

    /// <summary>
    /// Set by eventTriggerSettingON and cleared by focusOut or selectCancle, so gimmickSelectOn is
    /// sent once per use rather than on every repeated setup call.
    /// </summary>
    [SerializeField]
    [Tooltip("사용중인지 확인용")]
    protected bool gimmickSelect;

    /// <summary>
    /// Not read here; EventObjectButton calls storyManager.gimmickEnd on player exit only when this
    /// is false.
    /// </summary>
    [SerializeField]
    [Tooltip("기믹 동작후 재사용을 할것인지")]
    protected bool manyUse;

    /// <summary>
    /// Passed to MovePoint.onGimmic as the enum member's name ("g" format), not as a number.
    /// </summary>
    [SerializeField]
    [Tooltip("MovePoint 제어 종류")]
    protected PointState pointState;


    /// <summary>
    /// When true, lookAtMe leaves MovePoint input locked after the turn; something else must call
    /// inputLockOff later.
    /// </summary>
    [SerializeField]
    [Tooltip("바라보고 서기 이후 MovePoint이동 제한")]
    protected bool lookMovePointLock;



    /// <summary>
    /// Chained gimmick. It is readied after lookAtMe, can supply the player transform or
    /// controller, and takes over the end action when nextGimmickEndAction is set.
    /// </summary>
    [SerializeField]
    [Tooltip("연계되는 기믹")]
    protected EventObject nextGimmick;

    /// <summary>
    /// When true and nextGimmick is set, endGimmicAction runs nextGimmick's child end instead of
    /// this gimmick's own, and releases no locks.
    /// </summary>
    [SerializeField]
    [Tooltip("--연계되는 기믹에서 기믹 엔드 처리할때")]
    public bool nextGimmickEndAction;


    /// <summary>
    /// Only checked by nextNavOn, which just logs when it is set.
    /// </summary>
    [SerializeField]
    [Tooltip("--기믹이 실행시킬 네브메쉬")]
    protected GameObject onNav;

    //IK 및 Point 조정관련 (오브젝트마다 다른것을 체크하여 즉시 수정)
    [SerializeField]
    [Tooltip("IK의 포커스 포인트")]
    protected List<Transform> focusPoint;


    /// <summary>
    /// Range passed with the "HeadIK" focus that setPlayerCtrl applies, unless headFocusOff is set.
    /// </summary>
    [SerializeField]
    [Tooltip("시선 바라보기 사거리")]
    float hFocusRange = 4.5f;

    [SerializeField]
    [Tooltip("시선 IK를 사용할지 체크")]
    protected bool headFocusOff;

    /// <summary>
    /// Each entry is applied in eventTriggerSettingON as setFocus(focus, IK enum name, Range), and
    /// playerIKName collects the IK names.
    /// </summary>
    [SerializeField]
    [Tooltip("IK 포커스 상세 처리\n -N(물체잡기 N은 속도)\n0(IK 해제)\nN(바라보기 N은 사거리)")]
    protected FocusIK[] focusIns;




    //Move the point
    [SerializeField]
    [Tooltip("모든 방향에서 접근할때 셋팅")]
    protected Transform ik_Pivot;


    /// <summary>
    /// If left empty, Awake looks for an EventTrigger among the children.
    /// </summary>
    public EventTrigger trigger;
    /// <summary>
    /// If left empty, Awake creates one when a trigger exists; without a trigger it stays null and
    /// movePointClick moves nothing.
    /// </summary>
    public ActionMoving mover;
    /// <summary>
    /// RequireComponent guarantees the StoryManagerBase exists, but it is read in Awake, so calls
    /// made before Awake see null.
    /// </summary>
    public StoryManagerBase storyManager { get; private set; }

    #endregion

    #region Override Method

    /// <summary>
    /// Called from eventTriggerSettingON after MovePoint registration and focus setup, and before
    /// the select notification.
    /// </summary>
    protected abstract void eventTriggerAction();   //기믹 작동조건 셋팅
    #endregion

    #region Default Method    //유니티 Default Method
    /// <summary>
    /// A pre-assigned mover skips all of this, including the trigger lookup. The created mover
    /// targets the trigger's transform. The outline parent is linked only when the inherited
    /// outLineRenderer array has at least one entry.
    /// </summary>
    protected void Awake()
    {

        storyManager = GetComponent<StoryManagerBase>();
        if (mover == null)
        {
            if (trigger == null)
            {
                trigger = GetComponentInChildren<EventTrigger>();
            }
            if (trigger != null)
            {
                mover = gameObject.AddComponent<ActionMoving>();
                mover.setTarget(trigger.transform, true, true, null);
                mover.setEventGimmick(this);
                if (outLineRenderer!=null&& outLineRenderer.Length>0)
                {
                    mover.outlineParent = this;
                }
            }
        }
    }
    #endregion

    #region Custom Method         //기믹 구현 메서드
    protected abstract void lookOnChild();      //완료 처리할 자식

    protected abstract void nextGimmickReadyChild(EventObject eventObject);     //연계기믹 사용할것인지에 대한 자식

    /// <summary>
    /// Called by focusOut after resetPlayerIK.
    /// </summary>
    public abstract void resetGimmic();       //강제 넘기는 대용으로 사용 할것인지

    /// <summary>
    /// Called first by focusOut, right after the child trigger is closed.
    /// </summary>
    public abstract void resetPlayerIK();   //기믹 초기화


    /// <summary>
    /// The order matters. The player controller must be known before the focus loop calls setFocus
    /// on it. The fallback takes it from GameManager's player transform, and if that transform has
    /// no PlayerCtrl, a non-empty focusIns fails.
    /// </summary>
    public void eventTriggerSettingON()                                            //컨트롤 중인 Tran 가지고 있기
    {
        Debug.Log("플레이어가 기믹 제단을 사용하기 시작");
        if (storyManager == null)
        {
            Debug.Log("스토리 매니저 설정");
            storyManager = GetComponent<StoryManagerBase>();
        }
        //기믹 초기화 :  범위 이탈(Exit)에서 처리
        if (playerCtrl == null)
        {
            playerCtrl = GameManager.instens.getPlayerTran().GetComponent(typeof(PlayerCtrl)) as PlayerCtrl;
            Debug.Log("기믹정보에 플레이어 정보 없음");
        }
        MovePoint.instens.onGimmic(this.transform, pointState.ToString("g"));
        if (focusIns != null)
        {
            for (int i = 0; i < focusIns.Length; i++)
            {
                playerCtrl.setFocus(focusIns[i].focus, focusIns[i].ik.ToString("g"), focusIns[i].Range);
            }
        }
        eventTriggerAction();


        // The guard keeps a second setup call, made while the gimmick is already selected, from
        // notifying the story manager again.
        if (!gimmickSelect)
        {
            gimmickSelect = true;
            storyManager.gimmickSelectOn();
        }
    }



    /// <summary>
    /// Coroutine that turns targetTran to face this object. Atan2(x, z) gives a yaw in degrees
    /// measured from +Z: a direction of (1, 0, 0) gives 90 and (0, 0, -1) gives 180. Input stays
    /// locked during the wait. Afterwards the completion hook runs, then the chained gimmick is
    /// readied with this gimmick as the caller.
    /// </summary>
    protected IEnumerator lookAtMe(Transform targetTran)
    {
        MovePoint.instens.inputLockOn();
        Vector3 direction = this.transform.position - targetTran.position;
        float angle = Mathf.Atan2(direction.x, direction.z) * Mathf.Rad2Deg;
        Tweener tweener = targetTran.DORotate(new Vector3(0, angle, 0)
            , 0.5f).SetEase(Ease.InOutCubic);
        yield return new WaitForSeconds(tweener.timeScale);
        if (!lookMovePointLock)
        {
            MovePoint.instens.inputLockOff();
        }
        lookOn();
        if (nextGimmick != null)
        {
            nextGimmick.nextGimmickReady(this);
        }
    }

    /// <summary>
    /// The subclass hook runs before the story manager is told, so child state is already updated
    /// when the story reacts.
    /// </summary>
    protected void lookOn()
    {
        lookOnChild();

        storyManager.gimmickLookOn();         //스토리 매니저에게 알림
    }


    /// <summary>
    /// Points ik_Pivot's yaw from the pivot toward the player, using the same Atan2 formula as
    /// lookAtMe. It then records the player and starts the mover toward the trigger.
    /// </summary>
    public void movePointClick(Transform playerTran)
    {
        if (ik_Pivot != null)
        {
            Vector3 direction = playerTran.position - ik_Pivot.position;
            float angle = Mathf.Atan2(direction.x, direction.z) * Mathf.Rad2Deg;
            ik_Pivot.eulerAngles = new Vector3(0, angle, 0);
        }
        setPlayerCtrl(playerTran);
        if (mover != null)
        {
            mover.action();
        }
    }

    /// <summary>
    /// Only objects tagged "PLAYER" are accepted. The head focus uses the focusPoint entry named
    /// "Head", which findFocusPoint returns as null when no such entry exists.
    /// </summary>
    public void setPlayerCtrl(Transform tran)
    {
        if (tran.tag == "PLAYER")
        {
            playerCtrl = tran.GetComponent(typeof(PlayerCtrl)) as PlayerCtrl;
            if (!headFocusOff)
            {
                playerCtrl.setFocus(findFocusPoint("Head"), "HeadIK", hFocusRange);
            }
        }
    }

    /// <summary>
    /// Hands out the controller only to this gimmick or its nextGimmick; any other caller gets
    /// null.
    /// </summary>
    public PlayerCtrl getPlayerCtrl(EventObject eventObject)
    {
        if ((nextGimmick == eventObject))
        {
            return playerCtrl;
        }
        if (this == eventObject)
        {
            return playerCtrl;
        }
        Debug.Log("없어요 없다고 본인도 아니고 대리인도 아니잖아 도장있어도 안돼 돌아가");
        return null;
    }



    /// <summary>
    /// Answers only when asked with this gimmick's own transform. Without a controller it asks the
    /// next gimmick with that gimmick's own transform, so the answer can come from further down the
    /// chain. For example, if A has no player and its next gimmick B has one, A returns B's player.
    /// </summary>
    public Transform getPlayerTrans(Transform trans)
    {
        if (trans == this.transform)
        {
            if (playerCtrl != null)
            {
                return playerCtrl.GetComponent<Transform>();
            }
            else if (nextGimmick != null)
            {
                return nextGimmick.getPlayerTrans(nextGimmick.transform);
            }
        }
        else
        {
            Debug.Log("해당 이벤트 기믹에서 요청한것이 아님");
        }
        return null;
    }

    /*
    FocusIk : IK 조정
    focusPoint : IK 조정의 명을 가진 Tran*/
    protected void focusIn(string point, string focusIK, float range)
    {
        // A missing point is logged and skipped, so setFocus is never called with a null transform
        // here.
        Transform pointTran = findFocusPoint(point);
        if (pointTran == null)
        {
            Debug.Log("IK 고정지점 못찾아옴");
            return;
        }
        playerCtrl.setFocus(pointTran, focusIK, range);
    }

    /// <summary>
    /// Teardown order: the child trigger is closed, the subclass IK and gimmick resets run, and
    /// only then is the selection released. The story manager hears gimmickSelectOff only if it was
    /// told gimmickSelectOn.
    /// </summary>
    public void focusOut()
    {
        EventTrigger eventTrigger = this.GetComponentInChildren<EventTrigger>();
        if (eventTrigger != null)
        {
            eventTrigger.closeTrigger();
        }
        resetPlayerIK();
        resetGimmic();
        if (gimmickSelect)
        {
            gimmickSelect = false;
            storyManager.gimmickSelectOff();
        }
    }
    #endregion

    #region OutSide Method
    /// <summary>
    /// Linear search by GameObject name. The first match wins when names repeat, and null is
    /// returned when none match. focusPoint must not be null.
    /// </summary>
    public Transform findFocusPoint(string name)
    {
        for (int i = 0; i < focusPoint.Count; i++)
        {
            if (focusPoint[i].name == name)
            {
                return focusPoint[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Called by the previous gimmick's lookAtMe, with that gimmick as the argument. A null
    /// storyManager is only logged, and the following call still uses it.
    /// </summary>
    public void nextGimmickReady(EventObject eventObject)   //Get으로 처리할 수 있음
    {
        nextGimmickReadyChild(eventObject);
        if (storyManager == null)
        {
            Debug.Log("스토리 매니저 확인" + storyManager +"   누구냐 " + this.name );
        }
        storyManager.gimmickReady();


    }
    #endregion

    #region interface(CamRotate)
    /// <summary>
    /// Needs an ActionCamRotation on the same GameObject.
    /// </summary>
    public virtual void camRotation()   //Get으로 처리할 수 있음
    {
        GetComponent<ActionCamRotation>().action();
    }

    public void camRotateBefore()
    {
        storyManager.enableActiveCamChangeBefore();

    }

    /// <summary>
    /// Passing true keeps the gimmick running after the camera turn; false ends it through
    /// endGimmicAction.
    /// </summary>
    public void camRotateAfter(bool notEndAction)
    {
        storyManager.enableActiveCamChangeAfter();
        if (!notEndAction)
        {
            endGimmicAction();
        }
    }
    #endregion

    #region interface(GetPlayerTran)    //JumpAction에서 사용(여기서 사용하지 않는 것 같음)
    #endregion

    #region Use Check   //스토리 매너저에서 확인
    protected abstract bool endGimmickActionChild();                  //실제 끝나기 처리하는 명령(Outside)
    /// <summary>
    /// True means this gimmick has finished, and the caller should release the player's rotation
    /// and input locks.
    /// </summary>
    protected abstract bool endGimmickActionChild(EventObject eventObject);

    /// <summary>
    /// Returns null rather than an empty list when there are no focus entries.
    /// </summary>
    protected List<string> playerIKName()
    {
        List<string> pns = new List<string>();
        if (focusIns !=null)
        {
            for (int i = 0; i < focusIns.Length; i++)
            {
                pns.Add(focusIns[i].ik.ToString("g"));
            }
        }
        return pns.Count>0? pns :null;
    }

    /// <summary>
    /// There are three paths. Delegating to nextGimmick ignores its result and releases nothing.
    /// This gimmick's own child end returning true unlocks rotation and input, but only if a player
    /// is known. A false result does nothing more. gimmickEnd is called on every path so the
    /// gimmick can be used again.
    /// </summary>
    public void endGimmicAction()    //외부에서 관여시 이걸 끝낼수 있도록 만들어 놓기
    {
        if (nextGimmickEndAction && nextGimmick != null)
        {
            nextGimmick.endGimmickActionChild();
        }
        else if (!nextGimmickEndAction && endGimmickActionChild())
        {
            if (playerCtrl != null)
            {
                playerCtrl.rotationLockOff();
                MovePoint.instens.inputLockOff();
            }
            else
            {
                Debug.Log("카메라 회전 이후 플레이어의 잠금을 해제해야하는데 플레이어가 없어 이거 확인 꼭 해봐");
            }
        }

        storyManager.gimmickEnd();        //다시 사용할 수 있도록
    }


    /// <summary>
    /// Same routing as the parameterless overload, with the caller passed on to the child end.
    /// </summary>
    public void endGimmicAction(EventObject eventObject)    //외부에서 관여시 이걸 끝낼수 있도록 만들어 놓기
    {
        if (nextGimmickEndAction && nextGimmick != null)
        {
            nextGimmick.endGimmickActionChild(eventObject);
        }
        else if (!nextGimmickEndAction && endGimmickActionChild(eventObject))
        {
            // Unlike the overload without a parameter, this one releases the input lock even without playerCtrl.
            if (playerCtrl != null)
            {
                playerCtrl.rotationLockOff();
            }
            MovePoint.instens.inputLockOff();
        }
        storyManager.gimmickEnd();        //다시 사용할 수 있도록
    }

    /// <summary>
    /// Only logs when onNav is set; nothing is activated.
    /// </summary>
    protected void nextNavOn()
    {
        if (onNav != null)
        {
            Debug.Log("현재 사용하지 않는 부분");
        }
    }
    #endregion

    #region Selcet Cancle   //강제 취소(미사용)
    /// <summary>
    /// Clears gimmickSelect directly without sending gimmickSelectOff. resetAction chooses whether
    /// the story manager's resetAction also runs.
    /// </summary>
    public void selectCancle(bool resetAction)
    {
        gimmickSelect = false;
        selectCancleChild();
        if (resetAction)
        {
            storyManager.resetAction();
        }
    }
    protected abstract void selectCancleChild();        // 셀렉트 캔슬 자식
    #endregion

    #region Input&Active

    /// <summary>
    /// Forwards straight to the story manager; subclasses can override.
    /// </summary>
    public virtual void gimmickAction()//이벤트(기믹) 대상 지점 : 실행체 작동
    {
        Debug.Log("여기 들어오지? 액션기믹을 실행할것이야!");
        storyManager.gimmickAction();
    }


    /// <summary>
    /// Unlike setPlayerCtrl, this skips the "PLAYER" tag check and the head focus.
    /// </summary>
    public void setPlayer(Transform playerTran)
    {
       playerCtrl = playerTran.GetComponent(typeof(PlayerCtrl)) as PlayerCtrl;
    }

    #endregion

    #region 조이패드 입력 처리
    public void thisMovePos()
    {
        MovePoint.instens.joyCheckState(this.transform);
    }


    /// <summary>
    /// Only A and B are routed. Other buttons, and the base handlers themselves, return the state
    /// unchanged; subclasses override the handlers to change it.
    /// </summary>
    public virtual JoyState inputJoyBtn(BtnType btn, JoyState nowJoyState)
    {
        switch (btn)
        {
            case BtnType.A:
                nowJoyState = inputJoyBtnA(nowJoyState);
                break;

            case BtnType.B:
                nowJoyState = inputJoyBtnB(nowJoyState);
                break;
        }
        return nowJoyState;
    }

    /// <summary>
    /// Only Idle acts, by sending MovePoint's joypad check to this gimmick's position.
    /// </summary>
    public virtual JoyState inputJoyBtnA(JoyState nowJoyState)
    {

        switch (nowJoyState)
        {
            case JoyState.Idle:
                thisMovePos();
                break;

            case JoyState.MoveBox:
                break;
            case JoyState.RotateBox:
                break;
            case JoyState.Item:
                break;
            default:
                break;
        }

        return nowJoyState;
    }

    /// <summary>
    /// In Idle, B stops the mover, unlocks joypad movement and stops following. MoveBox, RotateBox
    /// and Item fall through to one branch that locks joypad movement and moves the joypad check
    /// back to the player.
    /// </summary>
    public virtual JoyState inputJoyBtnB(JoyState nowJoyState)
    {

        switch (nowJoyState)
        {
            case JoyState.Idle:
                if (mover != null)
                {
                    mover.checkStop();
                }
                MovePoint.instens.joyMoveLockOff();
                MovePoint.instens.followObjStop(true);
                break;
            case JoyState.MoveBox:


            case JoyState.RotateBox:

            case JoyState.Item:

                MovePoint.instens.joyMoveLockOn();
                MovePoint.instens.joyCheckState(GameManager.instens.getPlayerTran());
                break;
            default:
                break;
        }

        return nowJoyState;
    }
    #endregion
}
