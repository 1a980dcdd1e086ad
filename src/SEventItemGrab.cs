/*
 * Lets the player pick up, carry and set down an item or a throwable item, driven step by step by
 * an SEventObject through action<T>. The first call caches that SEventObject, its target-action
 * list and the player's PlayerCtrl, and every later step depends on them. A grab runs SelectOn
 * (move to the focus center), then Start (lock input, attach the focus center to the player, delay
 * the grab-on animation parameters), then ActiveOn (attach the item) and Look. Release runs
 * SelectOff, ActiveOff and End. isGrab is set only in grabOnAniStart and cleared only in
 * grabOffActionNext, about 1.05 s after End.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SEventItemGrab : ActionEvent, Item
{

    /// <summary>
    /// Serialized string returned by getTag. Because it is declared here, it hides the inherited
    /// Component.tag inside this class.
    /// </summary>
    [SerializeField] private string tag;

    [SerializeField]
    private GrabKind grabKind;

    [SerializeField]
    [Tooltip("ReadOnly\n아이템을 들고있는지 확인용")] private bool isGrab = false; // 자동으로 체크됨

    /// <summary>
    /// When true, the focus center stays where it is. grabOnAniStart and GrabOffParent then skip
    /// every reparent, tween and restore of it.
    /// </summary>
    [SerializeField]
    private bool notCenterPlayer;

    private PlayerCtrl playerCtrl;

    [SerializeField]
    [Tooltip("타겟에게 다가가는 액션 실행")] private ActionMoving mover;

    [SerializeField]
    [Tooltip("포커스 애니메이션의 중심")] private AnimationManager focusCenter;

    [SerializeField] private Transform focusCenterTran;

    [SerializeField] private bool isChangeCanterPos;

    [SerializeField]
    [Tooltip("ReadOnly\nisChangeCanterPos == ture 일때 사용됨")] float centerRange;

    [SerializeField]
    [Tooltip("포커스 애니메이션의 중심")] private FocusIK[] focus;

    [SerializeField]
    [Tooltip("잡기 이후 아이템 기믹이 따라다녀야 하는 오브젝트")] private Transform itemFocus;

    [SerializeField]
    [Tooltip("잡을때 호출할 애니메이션 파라미터")] private AniParameter[] grabOnPara;

    [SerializeField]
    [Tooltip("잡기 애니메이션이 종료되고 실행될 액션")] private ActionEvent grabONAction;

    [SerializeField]
    [Tooltip("내려 놓을때 호출할 애니메이션 파라미터")] private AniParameter[] grabOffPara;

    [SerializeField]
    [Tooltip("놓기 애니메이션이 종료되 실행될 액션")] private ActionEvent grabOFFAction;

    /// <summary>
    /// Keeps the hold pose when another input ends the selection (SelectOff), and disables the
    /// B-button cancel while in Item state.
    /// </summary>
    [SerializeField] private bool isDontCancle;

    // 초기에 있는 위치 저장용

    Vector3 rememberCenterLocalRotate;

    /// <summary>
    /// Both values are captured after the focus center is parented to the player, so they are
    /// relative to the player. GrabOffParent tweens back to them before handing the focus center
    /// back to rememberParent.
    /// </summary>
    Vector3 rememberCenterLocalPosition;


    // ----------------------------

    // 임시 ----
    [SerializeField] private bool isDebug;

    SEventObject thisSEvent;

    [SerializeField]
    private List<STargetAction> targetTrans;

    #region 초기 설정
    private void Awake()
    {
        // Original parent, used by GrabOFF and GrabOffParent to detach the item and the focus
        // center again.
        rememberParent = transform.parent;
        if (focusCenterTran == null)
        {
            // Falls back to focusCenter's own transform, so focusCenter must be assigned when
            // focusCenterTran is left empty.
            focusCenterTran = focusCenter.GetComponent<Transform>();
        }
        // Aims the mover at the focus center once; each SelectOn later starts the approach through
        // mover.action().
        mover.setTarget(focusCenterTran, true);
        // Example: item at (0,0,0) and focus center at (0,0,2) gives centerRange = 2.
        centerRange = Vector3.Distance(transform.position, focusCenterTran.position);

    }
    #endregion

    #region 설정된 액션
    /// <summary>
    /// Lets other code replace the follow-up actions at runtime; tags other than "GrabOff" and
    /// "GrabOn" are ignored.
    /// </summary>
    public override void changeAction(string tag, ActionEvent action)
    {
        switch (tag)
        {
            case "GrabOff":
                grabOFFAction = action;

                break;

            case "GrabOn":
                grabONAction = action;

                break;
        }
    }
    #endregion
    #region Action 공통
    public override void action()
    {
        throw new System.NotImplementedException("해당 로직은 여기 들어오지 않습니다.");
    }
    public override void action<T>(T sEvent, ActionType type)
    {
        // Initialization happens only on the first call; later calls keep the first SEventObject
        // even if a different sEvent is passed.
        if (thisSEvent == null)
        {
            thisSEvent = sEvent as SEventObject;
            targetTrans = thisSEvent.getTargetActions();
            playerSetting();
        }

        switch (type)
        {
            case ActionType.ActiveOn: // 아이템 상호 작용 시작
                thisSEvent.shadowOff();
                GrabON();
                break;

            case ActionType.ActiveOff: // 이이템 상호 작용 종료
                thisSEvent.shadowOn();
                GrabOFF();
                break;

            case ActionType.SelectOn: // 아이템에 입력이 걸림
                focusCenterSetting();
                break;

            case ActionType.SelectCancle: // paht 갱신시 입력 캔슬됨 (주의 사항 : selectOff 같이 호출 안됨)
                checkStop();
                break;

            case ActionType.SelectOff: // 다른 갱신 갱신시 입력 종료 , Idle 모드일때 입력 종료

                if (!isDontCancle)
                {
                    focusIKOff();
                }
                break;

            case ActionType.Option: // 그룹 sEvent(SEventObject) 가 targetSEvent < 이런 입력을 받았을때
                OptionCheck();
                break;

            case ActionType.Start: // ★ grabInAniStart()
                grabOnAniStart();
                break;

            case ActionType.End: // ★ grabOFFAction()
                GrabOFFAction();
                break;

            case ActionType.Look: // ★ grabONAction()
                GrabONAction();
                break;


            default: break;
        }
    }
    #endregion
    #region 조이스틱 액션
    public override JoyState inputJoyBtn(BtnType btn, JoyState nowJoyState, Transform option)
    {
        switch (btn)
        {
            case BtnType.A: // 확인 버튼
                nowJoyState = inputJoyBtnA(nowJoyState, option);
                break;

            case BtnType.B: // 취소 버튼
                nowJoyState = inputJoyBtnB(nowJoyState, option);
                break;
        }
        return nowJoyState;
    }
    public JoyState inputJoyBtnA(JoyState nowJoyState, Transform option)
    {
        switch (nowJoyState)
        {
            case JoyState.Idle:
                // In Idle, A passes the option transform to MovePoint to resolve the next joystick
                // state.
                MovePoint.instens.joyCheckState(option.transform);
                break;

            case JoyState.MoveBox: break;

            case JoyState.RotateBox: break;

            case JoyState.Item:
                switch (grabKind)
                {
                    case GrabKind.Item: // 단순 아이템 잡기

                        MovePoint.instens.outLineActionCall();
                        break;

                    case GrabKind.Throw: // 던지기 아이템 잡기

                        GameManager.instens.getPlayerTran().GetComponent<Animator>().SetBool("ThrowReady", true);
                        // Returns immediately, so the state becomes ItemThrow while the animator's
                        // ThrowReady stays true until B is pressed.
                        return JoyState.ItemThrow;
                }
                break;

            case JoyState.ItemThrow:
                MovePoint.instens.outLineActionCall();

                break;
        }
        return nowJoyState;
    }
    public JoyState inputJoyBtnB(JoyState nowJoyState, Transform option)
    {
        switch (nowJoyState)
        {
            case JoyState.Idle:
                checkStop();
                mover.checkStop();
                MovePoint.instens.joyMoveLockOff();
                MovePoint.instens.followObjStop(true);
                break;

            case JoyState.MoveBox: break;

            case JoyState.RotateBox: break;

            case JoyState.Item:

                // With isDontCancle set, B does nothing in Item state and the player keeps the
                // item.
                if (!isDontCancle)
                {
                    MovePoint.instens.joyMoveLockOn();
                    MovePoint.instens.joyCheckState(playerCtrl.transform);
                }
                break;
            case JoyState.ItemThrow:
                Debug.Log("취소할거니까 자세 풀어");
                GameManager.instens.getPlayerTran().GetComponent<Animator>().SetBool("ThrowReady", false);


                // Backs out of aiming only. A second B press then reaches the Item branch above.
                return JoyState.Item;
        }
        return nowJoyState;
    }
    #endregion

    #region Action 세부 사항
    /// <summary>
    /// Runs the action of the first targetTrans entry whose target equals the SEventObject's
    /// current target. With no match, the outline is turned off.
    /// </summary>
    private void OptionCheck() // 옵션을 체크해서 effect를 실행시킴
    {
        Transform targetTran = thisSEvent.getTargetTran();

        if (targetTran == null)
        {
            Debug.Log("SObject 에서 Target이 없습니다");
            return;
        }
        for (int i = 0; i < targetTrans.Count; i++)
        {
            if (targetTrans[i].target == targetTran)
            {
                targetTrans[i].action.action();
                if (isDebug)
                {
                    Debug.Log("타겟을 찾았습니다." + targetTrans[i].tag);
                }

                return;
            }
        }
        MovePoint.instens.outLineOff();
        Debug.Log("액션이 없어요 없다는건 Key이 해당없다는거같음  " + targetTran.name);
    }
    private void playerSetting()
    {
        playerCtrl = thisSEvent.getPlayerTrans(transform).GetComponent<PlayerCtrl>();
    }
    private void focusCenterSetting()
    {
        if (isChangeCanterPos)
        {
            Vector3 pos = playerCtrl.transform.position - transform.position;
            pos = pos.normalized * centerRange;
            // The direction is scaled before y is zeroed, so height differences shorten the
            // result. Example: player at (0,3,4), centerRange 2 gives (0,1.2,1.6), which becomes
            // (0,0,1.6), a distance of 1.6 at the item's height.
            pos.y = 0;
            focusCenterTran.position = pos + transform.position;

            if (isDebug)
            {
                Debug.Log(centerRange + "기존 거리 > 변경된 거리 " + Vector3.Distance(transform.position, focusCenterTran.position));
            }
        }

        // Starts the approach toward focusCenterTran, the target set in Awake.
        mover.action();
    }

    /// <summary>
    /// Waits the given seconds, then sends each parameter to the focus-center animator in array
    /// order.
    /// </summary>
    IEnumerator grabAnisendParameter(AniParameter[] paramater, float time)
    {
        yield return new WaitForSeconds(time);

        for (int i = 0; i < paramater.Length; i++)
        {
            focusCenter.sendParameter(paramater[i]);
        }
    }
    #endregion

    Transform rememberParent;

    /// <summary>
    /// Single cached yield instruction, reused by GrabOffParent on every loop iteration.
    /// </summary>
    WaitForEndOfFrame wait = new WaitForEndOfFrame();


    #region 잡기 True
    public void grabOnAniStart()
    {
        #region 예외 로직 
        // If MovePoint does not accept this item as the active SItem gimmick in Item state, the
        // method stops before locking input.
        if (!MovePoint.instens.onGimmic(transform, PointState.SItem, JoyState.Item))
        {
            Debug.Log("이미 사용중인 아이템이 있습니다.");
            return;
        }
        #endregion
        // Stays locked until GrabONAction finds no custom action, or until grabOffActionNext runs.
        MovePoint.instens.inputLockOn();


        #region 오브젝트가 따라다님(플레이어한테)
        if (!isGrab)
        {
            MovePoint.instens.joyMoveLockOff();

            if (GrabKind.Throw == grabKind)
            {
                // Only throwable items switch the move collider off. GrabOFF turns it back on for
                // any held item.
                MovePoint.instens.moveCollOff();
            }

            #region 잡은 상태로 체크
            isGrab = true;
            #endregion

            #region 회전축 변경


            // 회전축 변경
            if (!notCenterPlayer)
            {
                // SetParent keeps the world pose, so the remembered local values describe where
                // the center sat relative to the player. The two tweens then pull it onto the
                // player's origin in 0.5 s.
                focusCenterTran.SetParent(playerCtrl.transform);
                rememberCenterLocalRotate = focusCenterTran.localEulerAngles;
                rememberCenterLocalPosition = focusCenterTran.localPosition;


                focusCenterTran.DOLocalRotate(Vector3.zero, 0.5f, RotateMode.Fast).SetEase(Ease.Linear);
                focusCenterTran.DOLocalMove(Vector3.zero, 0.5f).SetEase(Ease.Linear);

            }


            #endregion

        }
        #endregion

        #region FocusIK(포커스 , 플레이어 Ik 변화 체크)
        // This local wait hides the field of the same name. The parameters go out 0.5 s before the
        // returned time; for example, 1.2 becomes a 0.7 s delay.
        float wait = playerCtrl.setFocus(focus);

        #endregion

        StartCoroutine(grabAnisendParameter(grabOnPara, wait - 0.5f));

    }
    public void GrabON()
    {
        if (isGrab)
        {
            if (itemFocus)
            {
                // Without itemFocus the item stays in place but is still registered with the
                // player.
                transform.SetParent(itemFocus);
            }
            playerCtrl.setIem(this);
        }
    }
    public void GrabONAction()
    {
        if (grabONAction == null)
        {
            // With no custom follow-up, the input lock from grabOnAniStart is released here.
            MovePoint.instens.inputLockOff();
        }
        else
        {
            if (isDebug)
            {
                Debug.Log("grabOFFAction 커스텀 액션이 실행됩니다");
            }
            grabONAction.action();
        }

    }
    #endregion

    #region 잡기 False
    public void focusIKOff()
    {
        // Locks input and stops following, then sends the grab-off parameters after a zero-second
        // wait.
        MovePoint.instens.inputLockOn();
        MovePoint.instens.followObjStop(true);

        StartCoroutine(grabAnisendParameter(grabOffPara, 0));
    }
    public void GrabOFF()
    {
        if (isGrab)
        {
            MovePoint.instens.moveCollOn();

            if (itemFocus)
            {
                transform.SetParent(rememberParent);
            }

            playerCtrl.setIem(null);
        }
    }


    public void GrabOFFAction()
    {
        if (isGrab)
        {

            // Restores the focus center over about 0.3 s. This finishes before the 1.05 s delayed
            // step below runs.
            StartCoroutine(GrabOffParent()); // 선행 작업 중에 다음 작업 이미 실행 중 방지
        }

        // Scheduled even when the item is not held. Invoke finds the method by name, so renaming
        // grabOffActionNext breaks it silently.
        Invoke("grabOffActionNext", 1.05f);



    }

    IEnumerator GrabOffParent()
    {
        float time = 0;

        if (!notCenterPlayer)
        {
            focusCenterTran.DOLocalRotate(rememberCenterLocalRotate, 0.3f, RotateMode.Fast);
            focusCenterTran.DOLocalMove(rememberCenterLocalPosition, 0.3f);
        }

        // Adds up frame times at each end of frame until at least 0.3 s has passed, roughly
        // matching the tween length.
        while (time < 0.3f)
        {
            time += Time.deltaTime;
            yield return wait;
        }

        if (!notCenterPlayer)
        {
            // Snaps to the exact remembered pose in case the tweens stopped short, then detaches
            // the center from the player with its world pose kept.
            focusCenterTran.localEulerAngles = rememberCenterLocalRotate;
            focusCenterTran.localPosition = rememberCenterLocalPosition;
            focusCenterTran.SetParent(rememberParent);
        }
        MovePoint.instens.resetPlayer(-1);
    }

    private void grabOffActionNext()
    {
        if (grabOFFAction == null)
        {
            MovePoint.instens.inputLockOff();
        }
        else
        {
            if (isDebug)
            {
                Debug.Log("grabOFFAction 커스텀 액션이 실행됩니다");
            }
            grabOFFAction.action();
        }

        // Cleared last, so isGrab is still true while the follow-up action runs.
        isGrab = false;
    }



    public void checkStop()
    {
        // Unregisters this object from MovePoint. It is used for SelectCancle and for the Idle
        // B-button cancel.
        MovePoint.instens.removeSEventObject(transform);
    }
    #endregion

    #region Item 인터페이스 적용부
    public Transform getTransform()
    {
        return transform;
    }
    public string getTag() { return tag; }

    #endregion
}
