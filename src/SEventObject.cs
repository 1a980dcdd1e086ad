/*
 * Routes an interactive object's events (selection, option, start, end, look, input end) through
 * overridable hooks into actionCallSEvent. That method runs the matching ActionEvent from
 * isActionCheck only when its flag is set. An option with no assigned action falls back to
 * OptionCheck, which runs the action paired with targetTran in targetTrans. selectOn must come
 * before getPlayerTrans and before SetDestination's fallback, since both use the stored
 * playerCtrl. Joypad buttons and pointer positions are forwarded to the configured button and
 * input actions, with built-in handling of A and B when no button action is set.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 사물 이벤트를 담당하고 있는 녀석이야
/// Target을 가지고있지만
/// </summary>
public class SEventObject : GameObjectParent,GetPlayerTran,JoyPadInput
{
    //제대로된......? 그림자설정해주마........
    [SerializeField]
    GameObject[] shadow;
    [SerializeField]
    public SObjectType sType;//안에 내부 아이템이 또 돌아가고있음
    /// <summary>
    /// Set only by selectOn; getPlayerTrans and the SetDestination fallback dereference it, so both
    /// need a selection first.
    /// </summary>
    private PlayerCtrl playerCtrl;
    /// <summary>
    /// Holds one flag and one ActionEvent per event type; a set flag expects its action to be
    /// assigned, except for option, which falls back to OptionCheck when its action is empty.
    /// </summary>
    [System.Serializable]
    private class IsActionCheck
    {
        public bool isActiveOn;
        public ActionEvent activeOnAction;

        public bool isActiveOff;
        public ActionEvent activeOffAction;

        public bool isSelectOn;
        public ActionEvent selectOnAction;

        public bool isSelectCancle;
        public ActionEvent selectCancleAction;

        public bool isSelectOff;
        public ActionEvent selectOffAction;

        public bool isOption;
        public ActionEvent option;


        public bool isStartAction;
        public ActionEvent startAction;

        public bool isEndAction;
        public ActionEvent endAction;

        public bool isLookAction;
        public ActionEvent lookAction;

        public bool isBtnAction;
        public ActionEvent btnAction;

        public bool isInputAction;
        public ActionEvent inputAction;

        /// <summary>
        /// 디버그 사용 여부
        /// </summary>
        public void IsDebugSetting()
        {

        }
    }



    //isAction 을 true false로 두면 담겨있는지 확인할 수있음?
    [SerializeField,Tooltip("액션을 사용할지와 액션을 저장하는 장치")]
    private IsActionCheck isActionCheck;

    /// <summary>
    /// Guards the one-time setup in Start.
    /// </summary>
    private bool isFirst = false;
    [SerializeField, Tooltip("타겟들입니다")]
    private List<STargetAction> targetTrans;
    /// <summary>
    /// Written by optionCall(Transform) and read by the option fallback; optionCall() on its own
    /// reuses whatever was stored last, which may be null.
    /// </summary>
    [SerializeField, Tooltip("ReadOnly\n기믹에서 어떤 타겟을 사용중일때")]
    private Transform targetTran;

    /// <summary>
    /// Stored as GameObjectParent and cast with as in Start; if it is not an SMove, sMove stays
    /// null and SetDestination moves the player instead.
    /// </summary>
    [SerializeField]
    private GameObjectParent sMoveObj;
    private SMove sMove;
    [SerializeField]
    private bool isDebug;
    // Start is called before the first frame update
    void Start()
    {
        if (!isFirst)
        {
            sMove = sMoveObj as SMove;
            
            isFirst = true;
            if (isDebug)
            {
                isActionCheck.IsDebugSetting();
            }

        }
        base.Start();
    }

    /// <summary>
    /// Returns the serialized list itself, so changes made by the caller affect OptionCheck.
    /// </summary>
    public List<STargetAction> getTargetActions()
    {
        return targetTrans;
    }

    public Transform getTargetTran()
    {
        return targetTran;
    }

    //--------------------------------------------

    /// <summary>
    /// 선택되었을 때 -------------
    /// </summary>
    public void selectOn(PlayerCtrl playerCtrl)
    {
        //내가 플레이어 값
        //인공지능 + 추격
        //어떠한 요소에 의한 선택 on
        this.playerCtrl = playerCtrl;
        if(isDebug) Debug.Log("선택되었습니다.");

        // Each event entry point logs when isDebug is set and then calls a virtual hook, so a
        // subclass can replace the dispatch for a single event.
        selectOnAction();
    }
    /// <summary>
    /// 선택 되고나서 하는 액션일 뿐입니다.
    /// </summary>
    protected virtual void selectOnAction()
    {
        actionCallSEvent(ActionType.SelectOn);
    }

    /// <summary>
    /// 제자리로 가는 것을 취소하는 것
    /// </summary>
    public void selectCancle()
    {
        //선택 해제로 넘어가는 시간이 존재할 수 있으니 그시간에서 선택욜 사용.
        if(isDebug) Debug.Log("선택 취소되었습니다");

        selectCancleAction();
    }

    protected virtual void selectCancleAction()
    {
        actionCallSEvent(ActionType.SelectCancle);
    }


    /// <summary>
    /// 이벤트에서 바라보기를 하면 선택이 해제 되게
    /// </summary>
    public void selectOff()
    {
        if(isDebug) Debug.Log("해제되었습니다");


        selectOffAction();
    }
    protected virtual void selectOffAction()
    {
        actionCallSEvent(ActionType.SelectOff);
    }
    //----------------------------------------


    public void optionCall(Transform target)
    {
        // targetTran must be stored before optionCall so the option fallback sees this target.
        targetTran = target;
        optionCall();
    }

    /// <summary>
    /// 옵션이 체크되면 그 값을 실행시킨다.
    /// </summary>
    public bool OptionCheck(Transform target)
    {
        // A null target returns false without searching.
        if(target == null)
        {
            Debug.Log("SObject 에서 Target이 없습니다");
            return false;
        }

        // The first entry whose target matches by reference wins; its action runs and true is
        // returned, so a later entry with the same target never runs.
        for (int a = 0; a < targetTrans.Count; a++)
        {
            if (targetTrans[a].target == target)
            {
                targetTrans[a].action.action();
                if(isDebug) Debug.Log("액션을 찾았습니다." + targetTrans[a].tag);
                return true;
            }
        }
        MovePoint.instens.outLineOff();   //이벤트가 없어도 선택되기 때문에 선택 해제 해야됨
        Debug.Log("액션이 없어요 없다는건 Key이 해당없다는거같음  " + target.name);
        return false;
    }

    /// <summary>
    /// 옵션 한개에 대한 액션 내부의 OptionCheck가 검사합니다.
    /// </summary>
    public void optionCall()
    {
        if (isDebug) Debug.Log("액션을 실행합니다");
        optionAction();
    }

    protected virtual void optionAction()
    {
        actionCallSEvent(ActionType.Option);
    }
    //---------------------------------
    /// <summary>
    /// 남은 시간이나 그런걸 처리하는 장소?
    /// </summary>
    public void start()
    {
        if (isDebug) Debug.Log("시작 액션");
        startAction();
    }

    public virtual void startAction()
    {
        actionCallSEvent(ActionType.Start);
    }

    /// <summary>
    /// 옵션을 실행시킨 뒤
    /// </summary>
    public void end()
    {
        if (isDebug) Debug.Log("끝 액션");
        endAction();
    }

    public virtual void endAction()
    {
        actionCallSEvent(ActionType.End);
    }

    /// <summary>
    /// 마지막 액션이 가능해지면 이것도 실행되게끔!
    /// 바라보기
    /// </summary>
    public void look()
    {
        if (isDebug) Debug.Log("바라보고 액션 실행");

        lookAction();
    }
    protected virtual void lookAction()
    {
        actionCallSEvent(ActionType.Look);
    }



    public void inputEnd()
    {
        if (isDebug) Debug.Log("입력 액션 마무리");
        inputEndAction();
    }
    protected virtual void inputEndAction()
    {
        actionCallSEvent(ActionType.InputEnd);
    }



    /// <summary>
    /// 액션 콜을 하는건데
    /// </summary>
    public void actionCallSEvent(ActionType actionType)
    {
        // 액션을 여기서 여러개 쓰게..는 쓸 수 있겠지만
        //  override 해서 쓰는게 더 좋아보임?

        switch (actionType)
        {
            case ActionType.ActiveOn:
                if (isActionCheck.isActiveOn)
                {
                    isActionCheck.activeOnAction.action(this, ActionType.ActiveOn);
                }
                break;
            case ActionType.ActiveOff:
                if (isActionCheck.isActiveOff)
                {
                    isActionCheck.activeOffAction.action(this, ActionType.ActiveOff);
                }
                break;
            case ActionType.SelectOn:
                if (isActionCheck.isSelectOn)
                {
                    isActionCheck.selectOnAction.action(this, ActionType.SelectOn);
                }
                break;
            case ActionType.SelectCancle:
                if (isActionCheck.isSelectCancle)
                {
                    isActionCheck.selectCancleAction.action(this, ActionType.SelectCancle);
                }
                break;
            case ActionType.SelectOff:
                if (isActionCheck.isSelectOff)
                {
                    isActionCheck.selectOffAction.action(this, ActionType.SelectOff);
                }
                break;
            case ActionType.Option:
                if (isActionCheck.isOption)
                {
                    // With isOption set but no option action, the target list decides what runs;
                    // if targetTran is null, OptionCheck logs and returns false.
                    if(isActionCheck.option == null)
                    {
                        OptionCheck(targetTran);
                    }
                    else
                    {
                        isActionCheck.option.action(this, ActionType.Option);
                    }
                }
                break;
            case ActionType.Start:
                if (isActionCheck.isStartAction)
                {
                    isActionCheck.startAction.action(this, ActionType.Start);
                }
                break;
            case ActionType.End:
                if (isActionCheck.isEndAction)
                {
                    isActionCheck.endAction.action(this, ActionType.End);
                }
                break;
            case ActionType.Look:
                if (isActionCheck.isLookAction)
                {
                    isActionCheck.lookAction.action(this, ActionType.Look);
                }
                break;
            case ActionType.InputEnd:
                // InputEnd ignores the flag table and goes straight to focusOutRotate, which acts
                // only when isInputAction is set.
                focusOutRotate();
                break;
            default:
                break;
        }
    }





    //---------------------------------------

    public Transform getPlayerTrans(Transform tran)
    {
        // Answers only for this object's own Transform and returns null for any other; playerCtrl
        // must already be set by selectOn.
        if (tran == transform)
        {
            return playerCtrl.GetComponent<Transform>();
        }
        return null;
    }
    public void SetDestination(Vector3 position)
    {
        // An assigned SMove takes priority over moving the selected player.
        if(sMove != null)
        {
            sMove.SetDestinationMove(position);
        }
        else
        {
            playerCtrl.SetDestinationMove(position);
        }
    }
    
    public void shadowOn()
    {
        // A null array is skipped; otherwise every element is switched on.
        if(shadow != null)
        {
            for (int a = 0; a < shadow.Length; a++)
            {
                shadow[a].SetActive(true);
            }
        }
    }
    public void shadowOff()
    {
        if (shadow != null)
        {
            for (int a = 0; a < shadow.Length; a++)
            {
                shadow[a].SetActive(false);
            }
        }
    }





    // ------------------ 제이패드 조종 자리 --------------
    /// <summary>
    /// 이동으로 이벤트 발생된다
    /// </summary>
    public void thisMovePos()
    {
        MovePoint.instens.joyCheckState(transform);
    }

    
    /// <summary>
    /// A configured button action handles the press and decides the returned state. Otherwise A
    /// triggers thisMovePos, B releases the joystick move lock and stops following via
    /// followObjStop(true), and the incoming state is returned unchanged.
    /// </summary>
    public virtual JoyState inputJoyBtn(BtnType btn,JoyState nowJoyState)
    {
        if (isActionCheck.isBtnAction)
        {
            return isActionCheck.btnAction.inputJoyBtn(btn,nowJoyState,transform);
        }
        else
        {
            Debug.Log("사용가능한 녀석이 없어요 S기믹 조이패드 설정을 해줘야해요");
            switch (btn)
            {
                case BtnType.A:
                    thisMovePos();
                    break;
                case BtnType.B://B 커서 재자리 구분하기
                    MovePoint.instens.joyMoveLockOff();
                    MovePoint.instens.followObjStop(true);
                    break;
                default:
                    break;
            }
        }
        return nowJoyState;
    }

    public bool startPos(Vector3 startPos)
    {
        // startPos, ingPos and endPos return true when the position was passed to inputAction, and
        // false when no input action is set.
        if (isActionCheck.isInputAction)
        {
            isActionCheck.inputAction.startPos(startPos);
            return true;
        }
        return false;
    }
    public bool ingPos(Vector3 ingPos)
    {
        if (isActionCheck.isInputAction)
        {
            isActionCheck.inputAction.ingPos(ingPos);
            return true;
        }
        return false;
    }
    public bool endPos(Vector3 endPos)
    {
        if (isActionCheck.isInputAction)
        {
            isActionCheck.inputAction.endPos(endPos);
            return true;
        }
        return false;
    }
    public bool focusOutRotate()
    {
        // The result is the reverse of the position methods: false means the input action handled
        // the focus-out, and true means there was none.
        if (isActionCheck.isInputAction)
        {
            isActionCheck.inputAction.focusOutAction();
            return false;
        }
        return true;
    }
}
