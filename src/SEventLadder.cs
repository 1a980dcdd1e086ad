/*
 * Drives climbing a ladder through the same SEventObject step calls that grabbable items use.
 * SelectOn compares the ladder's height with the player's to choose the up or down start point,
 * then moves there. Start locks rotation and input, runs grabONAction for up or grabOFFAction for
 * down, and passes the matching count, direction and ladderSpeed to PlayerCtrl.ladderSetting.
 * checkLadderType carries the direction from SelectOn to Start. End and Look do nothing here.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Unity adds an ActionMoving to the object if none is present; the code itself only uses the
/// serialized moving field.
/// </summary>
[RequireComponent(typeof(ActionMoving))]
public class SEventLadder : ActionEvent, Item
{
    [SerializeField]
    [Tooltip("ReadOnly\n사다리 사용중인지 확인용")] private bool isGrab = false; // 자동으로 체크됨

    private PlayerCtrl playerCtrl;

    [SerializeField]
    [Tooltip("타겟에게 다가가는 액션 실행")] private ActionMoving moving;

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
    // 임시 ----
    [SerializeField] private bool isDebug;

    SEventObject thisSEvent;

    [SerializeField]
    private List<STargetAction> targetTrans;

    [SerializeField]
    private Transform upMovingPos;

    [SerializeField]
    private Transform downMovingPos;

    /// <summary>
    /// Step counts for climbing up or down, passed to ladderSetting by grabOnAniStart.
    /// </summary>
    [SerializeField]
    private int upCount;

    [SerializeField]
    private int downCount;

    /// <summary>
    /// Sign chosen in startPointGo: positive means up, negative means down, and zero selects
    /// neither branch.
    /// </summary>
    [SerializeField]
    private float checkLadderType;

    [SerializeField] private float ladderSpeed = 1;
    #region 초기 설정
    private void Awake()
    {

    }
    #endregion

    #region 설정된 액션
    /// <summary>
    /// GrabOn and GrabOff replace the actions that grabOnAniStart runs for the upward and downward
    /// cases.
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
        // Same one-time caching as the item grab: the first SEventObject, its target list and the
        // player are kept for all later calls.
        if (thisSEvent == null)
        {
            thisSEvent = sEvent as SEventObject;
            targetTrans = thisSEvent.getTargetActions();
            playerSetting();
        }

        switch (type)
        {
            case ActionType.ActiveOn: // 아이템 상호 작용 시작
                GrabON();
                break;

            case ActionType.ActiveOff: // 이이템 상호 작용 종료
                GrabOFF();
                break;

            case ActionType.SelectOn: // 아이템에 입력이 걸림

                startPointGo();
                break;

            case ActionType.SelectCancle: // paht 갱신시 입력 캔슬됨 (주의 사항 : selectOff 같이 호출 안됨)
                checkStop();
                break;

            case ActionType.SelectOff: // 다른 갱신 갱신시 입력 종료 , Idle 모드일때 입력 종료
                // There is no isDontCancle check here, so every SelectOff sends the grab-off
                // parameters.
                focusIKOff();
                break;

            case ActionType.Option: // 그룹 sEvent(SEventObject) 가 targetSEvent < 이런 입력을 받았을때
                OptionCheck();
                break;

            case ActionType.Start: // ★ grabInAniStart()
                grabOnAniStart();
                break;

            case ActionType.End:

                break;

            case ActionType.Look: // ★ 없음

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
            // Idle and ItemThrow share this branch: the option transform is handed to MovePoint to
            // resolve the next state.
            case JoyState.Idle:
            case JoyState.ItemThrow:
                MovePoint.instens.joyCheckState(option.transform);
                break;

            case JoyState.MoveBox: break;

            case JoyState.RotateBox: break;

            case JoyState.Item:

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
                moving.checkStop();
                MovePoint.instens.joyMoveLockOff();
                MovePoint.instens.followObjStop(true);

                break;

            case JoyState.MoveBox:
                // In MoveBox, B locks joystick movement again and re-resolves the state from the
                // player's own position.
                MovePoint.instens.joyMoveLockOn();
                MovePoint.instens.joyCheckState(playerCtrl.transform);

                break;

            case JoyState.RotateBox: break;

            case JoyState.Item:


                break;
        }
        return nowJoyState;
    }
    #endregion

    #region Action 세부 사항
    /// <summary>
    /// First matching target wins. Unlike the item grab, a miss here only logs and leaves the
    /// outline unchanged.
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
                    Debug.Log("액션을 찾았습니다." + targetTrans[i].tag);
                }

                return;
            }
        }
        Debug.Log("액션이 없어요 없다는건 Key이 해당없다는거같음  " + targetTran.name);
    }
    private void playerSetting()
    {
        playerCtrl = thisSEvent.getPlayerTrans(transform).GetComponent<PlayerCtrl>();
    }
    private void startPointGo()
    {
        // Example: ladder at y 5 and player at y 1 pass 4. A positive result targets upMovingPos,
        // a negative one targets downMovingPos, and zero leaves the previous target before moving.
        checkLadderType = solidTooth.directionFloat(transform.position.y - playerCtrl.transform.position.y);

        if (checkLadderType > 0) // 올라간다
        {
            moving.setTarget(upMovingPos, true);
        }
        else if (checkLadderType < 0) // 내려간다
        {
            moving.setTarget(downMovingPos, true);
        }
        moving.action();
    }

    #endregion

    Transform rememberParent;

    WaitForEndOfFrame wait = new WaitForEndOfFrame();

    IEnumerator grabAnisendParameter(AniParameter[] paramater, float time)
    {
        yield return new WaitForSeconds(time);

        for (int i = 0; i < paramater.Length; i++)
        {
            focusCenter.sendParameter(paramater[i]);
        }
    }

    #region 잡기 True
    public void grabOnAniStart()
    {
        #region 예외 로직 
        // Registers the ladder with MovePoint in Idle state, not Item state as the item grab does.
        // A refusal stops everything, including the rotation lock.
        if (!MovePoint.instens.onGimmic(transform, PointState.SItem, JoyState.Idle))
        {
            Debug.Log("이미 사용중인 아이템이 있습니다.");
            return;
        }
        #endregion

        playerCtrl.rotationLockOn();

        MovePoint.instens.inputLockOn();
        #region 오브젝트가 따라다님(플레이어한테)
        if (!isGrab)
        {
            MovePoint.instens.joyMoveLockOff();
            isGrab = true;
        }
        #region 온오프에 따른 실행 순서

        // Stays 0 when checkLadderType is 0, so ladderSetting then receives a zero count and a
        // zero direction.
        int checkLadder = 0;

        if (checkLadderType > 0)
        {
            grabONAction.action();
            checkLadder = upCount;
        }
        else if (checkLadderType < 0)
        {
            grabOFFAction.action();
            checkLadder = downCount;
        }


        playerCtrl.ladderSetting(checkLadder, checkLadderType, ladderSpeed);   // 플레이어 전용 세팅하기 //

        #endregion


        #endregion


    }
    public void GrabON()
    {
        if (isGrab)
        {
            // Unlike the item grab, there is no itemFocus check here; the ladder is always
            // reparented.
            transform.SetParent(itemFocus);
            playerCtrl.setIem(this);


        }
    }
    public void GrabONAction()
    {
        if (grabONAction == null)
        {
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
        MovePoint.instens.inputLockOn();
        MovePoint.instens.followObjStop(true);

        StartCoroutine(grabAnisendParameter(grabOffPara, 0));
    }
    public void GrabOFF()
    {
        if (isGrab)
        {
            transform.SetParent(rememberParent);
            playerCtrl.setIem(null);
        }
    }


    public void GrabOFFAction()
    {
        // Resets the player right away and detaches the focus center. The follow-up runs 1.05 s
        // later through Invoke, by method name.
        MovePoint.instens.resetPlayer(-1);
        focusCenterTran.SetParent(rememberParent);
        Invoke("grabOffActionNext", 1.05f);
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

        // Cleared after the follow-up so the next Start starts from the not-grabbed state.
        isGrab = false;
    }

    public void checkStop()
    {
        MovePoint.instens.removeSEventObject(transform);
    }
    #endregion
    #region Item 인터페이스 적용부
    public Transform getTransform()
    {
        throw new System.NotImplementedException();
    }
    /// <summary>
    /// No tag field is declared in this class, so this returns the inherited GameObject tag.
    /// </summary>
    public string getTag()
    {
        return tag;
    }
    #endregion
}
