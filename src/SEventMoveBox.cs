/*
 * Lets the player grab a box and drag it along one world axis (x or z) in whole steps of unitM,
 * clamped to a block range, and runs per-block actions when a drag settles. The owning
 * SEventObject drives it through action<T> with an ActionType. Start plays the grab animation and
 * parents the focus centre to the player, and ActiveOn parents the box to the player.
 * SetDestinationMove snaps a requested point to a block and starts moveCheckerDis to tween player
 * and box there. ActiveOff and SelectOff release the box. State shared across these calls: isGrab,
 * isChecking, moveChecker and the MovePoint.instens input locks.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(ActionMoving))]
public class SEventMoveBox : ActionEvent, SMove
{
    /// <summary>
    /// Chooses how SetDestinationMove snaps the target: None uses the local realPosCal, Chess
    /// delegates to chessBoard.realPosCal. Any other value skips snapping but still restarts
    /// moveCheckerDis.
    /// </summary>
    [SerializeField] private SMoveType mType;
    /// <summary>
    /// Set in grabOnAniStart and cleared only in grabOffActionNext, so GrabON and GrabOFF do
    /// nothing unless a grab has started.
    /// </summary>
    [SerializeField, Tooltip("ReadOnly\n박스를 사용하고 있는지 확인용")] private bool isGrab;
    private PlayerCtrl playerCtrl;
    /// <summary>
    /// Only this checker may set unitM through setUnitM; it is also told when a grab starts, when a
    /// drag settles and when the box is released.
    /// </summary>
    [SerializeField] private SEventMoveChecker chessBoard;//.isChessBoard 시작 종료시 기능 호출

    [SerializeField, Tooltip("타겟에게 다가가는 액션 실행")] private ActionMoving mover;

    [SerializeField, Tooltip("포커스 애니메이션의 중심")] private AnimationManager focusCenter;
    [SerializeField] private Transform focusCenterTran;

    [SerializeField] private bool isChangeCanterPos;
    /// <summary>
    /// Distance from box to focus centre taken in Awake; with centerDir it lets GrabOFFAction put
    /// the focus centre back at the same offset from the box's new position.
    /// </summary>
    [SerializeField, Tooltip("ReadOnly\nisChangeCanterPos == ture 일때 사용됨")] private float centerRange;
    Vector3 centerDir;


    [SerializeField, Tooltip("포커스 애니메이션의 중심")] private FocusIK[] focus;

    [SerializeField, Tooltip("잡을때 호출할 애니메이션 파라미터")] private AniParameter[] grabOnPara;
    [SerializeField, Tooltip("잡기 애니메이션이 종료되고 실행될 액션")] private ActionEvent grabONAction;

    [SerializeField, Tooltip("내려 놓을때 호출할 애니메이션 파라미터")] private AniParameter[] grabOffPara;
    [SerializeField, Tooltip("놓기 애니메이션이 종료되 실행될 액션")] private ActionEvent grabOFFAction;

    [SerializeField, Tooltip("각 칸에 맞는 액션을 실행")] private List<ActionEvent> blockAction;

    [SerializeField, Tooltip("이동 종료시점에 늘 실행하는 액션")] private ActionEvent anyAction;

    /// <summary>
    /// maxBlock and nowBlock count blocks relative to the box's own range, while the real* fields
    /// are world block indices (world coordinate / unitM); blockReNum converts between them.
    /// </summary>
    [SerializeField] private int maxBlock;    //최대 이동가능거리
    private int realMaxBlock;    //최대 이동가능거리
    private int realMinBlock;    //최소 이동가능거리
    [SerializeField] private int nowBlock;   //처음의 시작 블럭
    private int realNowBlock;   //처음의 시작 블럭

    /// <summary>
    /// After Awake, the active axis holds only the box's offset inside its block (the remainder of
    /// position / unitM), and the other axes keep the original position; lockBox and realPosCal
    /// rely on both.
    /// </summary>
    [SerializeField] private Vector3 rememberPos = Vector3.zero;
    [SerializeField] private Vector3 nowPos = Vector3.zero;
    /// <summary>
    /// Awake divides by this before anything else, so it must be nonzero in the inspector; setUnitM
    /// changes it later without recomputing realNowBlock.
    /// </summary>
    [SerializeField] private float unitM;   //단위 m 체스판에서 가져옵니다

    [SerializeField, Tooltip("체크한 축으로 움직입니다")] private XYZ axisCheck;
    [SerializeField] private bool isDebug;

    [SerializeField] private SEventObject thisSEvent;
    [SerializeField] private List<STargetAction> targetTrans;

    WaitForEndOfFrame wait = new WaitForEndOfFrame();

    /// <summary>
    /// True from the first SetDestinationMove of a drag until moveCheckerDis finishes normally or
    /// GrabOFF cancels; both waiting loops in the coroutine stop as soon as it turns false.
    /// </summary>
    [SerializeField] private bool isChecking;

    [SerializeField, Tooltip("실제 플레이어가 위치해야하는 장소")] private Vector3 realPoint;
    /// <summary>
    /// Signed offset of the player from the box along the active axis, so the player's target keeps
    /// the same gap from the snapped block.
    /// </summary>
    float checkRange;
    Coroutine moveChecker;

    /// <summary>
    /// Only delayTime and ease are read; they time both the box tween and the player tween
    /// (TweenSetPlayer, created in Awake).
    /// </summary>
    [SerializeField, Tooltip("시간, 입력방식만 입력받습니다.")] private DoTweenSet TweenSetThis;
    private DoTweenSet TweenSetPlayer;

    [SerializeField] int count;

    private Collider myColl;
    private Transform rememberParent;

    public int getMaxBlock()
    {
        return maxBlock;
    }

    public void setNowBlock(int blockNum)
    {
        nowBlock = blockNum;
    }


    public float getUnitM()
    {
        return unitM;
    }

    /// <summary>
    /// Values from any checker other than the assigned chessBoard are ignored.
    /// </summary>
    public void setUnitM(SEventMoveChecker comemdChecker)
    {
        if (comemdChecker == chessBoard)
            unitM = comemdChecker.getUnitM();
    }


    /// <summary>
    /// Example on x with unitM 2 and box x 7.3: realNowBlock = 3 and rememberPos.x = 1.3, the
    /// offset re-added whenever a block index is turned back into a position.
    /// </summary>
    private void Awake()
    {
        rememberPos = this.transform.position;
        int pos = 0;
        if (axisCheck.x)
        {
            realNowBlock = (int)(rememberPos.x / unitM);
            rememberPos.x = rememberPos.x % unitM;
            pos++;
        }
        if (axisCheck.y)
        {
            Debug.Log("Y축은 사용하지 않습니다");
            pos++;
        }
        if (axisCheck.z)
        {
            realNowBlock = (int)(rememberPos.z / unitM);
            rememberPos.z = rememberPos.z % unitM;
            pos++;
        }
        // Exactly one axis flag must be set. Y counts toward that, so y alone passes with
        // realNowBlock left at 0. With none, or with two or more, the object is retagged and
        // deactivated before any component is looked up.
        if (pos != 1)
        {
            this.transform.tag = "NULL";
            Debug.Log("XYZ중 한가지만 선택하셔야합니다 사용할수 없습니다" + this.gameObject.name);
            this.gameObject.SetActive(false);
            return;
        }
        blockReNum();

        myColl = GetComponent<Collider>();
        rememberParent = this.transform.parent;

        focusCenterTran = focusCenter.GetComponent<Transform>();
        mover.setTarget(focusCenterTran, true);

        // Stored once here so the focus centre can be restored relative to the box after it has
        // been parented to the player and moved.
        centerDir = focusCenterTran.position - this.transform.position;
        centerRange = Vector3.Distance(this.transform.position, focusCenterTran.position);

        TweenSetPlayer = new DoTweenSet();
    }

    /// <summary>
    /// Only positive arguments override maxBlock and nowBlock, so the -1 defaults keep the current
    /// values. blockAction is padded with nulls up to maxBlock entries so the per-block index in
    /// moveCheckerDis stays in range; a longer list is left untouched.
    /// </summary>
    public void blockReNum(int max = -1, int now = -1)
    {
        if (max > 0)
        {
            maxBlock = max;
        }
        if (now > 0)
        {
            nowBlock = now;
        }
        if (blockAction == null)
            blockAction = new List<ActionEvent>();
        if (blockAction.Count != maxBlock)
        {
            for (int i = 0; i < maxBlock; i++)
            {
                if (i + 1 > blockAction.Count)
                    blockAction.Insert(i, null);
            }
        }

        // Example: realNowBlock 3, maxBlock 5, nowBlock 1 gives realMinBlock 2 and realMaxBlock 7,
        // so the box may travel world blocks 2..7.
        realMaxBlock = realNowBlock + (maxBlock - nowBlock);
        realMinBlock = realNowBlock - nowBlock;
    }

    /// <summary>
    /// Only the "GrabOff" and "GrabOn" tags replace an action; any other tag is ignored.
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

    public override void action()
    {
        throw new System.NotImplementedException("해당 로직은 여기 들어오지 않습니다.");
    }
    /// <summary>
    /// The first call caches the caller, its target actions and the player, so sEvent must be an
    /// SEventObject; the as cast yields null otherwise. ActionType.End and Look are accepted and do
    /// nothing.
    /// </summary>
    public override void action<T>(T sEvent, ActionType type)
    {
        if (thisSEvent == null)
        {
            thisSEvent = sEvent as SEventObject;
            targetTrans = thisSEvent.getTargetActions();
            playerSetting();
        }


        switch (type)
        {
            case ActionType.ActiveOn:
                GrabON();
                break;
            case ActionType.ActiveOff:
                GrabOFF();
                break;
            case ActionType.SelectOn:
                startPointGo();
                break;
            case ActionType.SelectCancle:
                checkStop();
                break;
            case ActionType.SelectOff:
                focusIKOff();
                break;
            case ActionType.Option:
                OptionCheck();
                break;
            case ActionType.Start:
                grabOnAniStart();
                break;
            case ActionType.End:
                break;
            case ActionType.Look:
                break;
        }
    }
    /// <summary>
    /// The first call of a drag (isChecking false) records checkRange and subscribes moveReset to
    /// MovePoint.instens.moveCheck. Later calls reuse that checkRange, re-snap and stop any live
    /// tweens. Any running coroutine is then stopped and a new one started, so a single
    /// moveCheckerDis tracks the latest realPoint.
    /// </summary>
    public void SetDestinationMove(Vector3 target)
    {
        switch (mType)
        {
            case SMoveType.None:
                if (isChecking)
                {
                    realPoint = realPosCal(target);
                    playerCtrl.SetDestinationMove(realPoint);
                    moveReset();
                }
                else
                {
                    isChecking = true;
                    checkRange = checkPlayerDis(this.transform.position, playerCtrl.transform.position);
                    realPoint = realPosCal(target);
                    playerCtrl.SetDestinationMove(realPoint);
                    MovePoint.instens.moveCheck += moveReset;
                }
                break;
            case SMoveType.Chess:
                if (isChecking)
                {
                    realPoint = chessBoard.realPosCal(target, axisCheck, checkRange, this.transform, rememberPos);
                    playerCtrl.SetDestinationMove(realPoint);
                    moveReset();
                }
                else
                {
                    isChecking = true;
                    checkRange = checkPlayerDis(this.transform.position, playerCtrl.transform.position);
                    realPoint = chessBoard.realPosCal(target, axisCheck, checkRange, this.transform, rememberPos);
                    playerCtrl.SetDestinationMove(realPoint);
                    MovePoint.instens.moveCheck += moveReset;
                }
                break;
            default:
                break;
        }

        if (moveChecker != null)
        {
            StopCoroutine(moveChecker);
            moveReset();
        }

        moveChecker = StartCoroutine(moveCheckerDis());
    }
    /// <summary>
    /// Waits a frame, then polls every frame until the player is within 0.3 of realPoint and tweens
    /// player and box together from there, the box 0.1 s longer. It waits delayTime + 0.15 s (0.65
    /// s for a delayTime of 0.5) unless isChecking drops first, then stops the tweens and sets both
    /// transforms to their exact targets.
    /// </summary>
    IEnumerator moveCheckerDis()
    {
        WaitForEndOfFrame wait = new WaitForEndOfFrame();
        yield return wait;//1프레임 뒤에 실행합니다
        float checkDis = Vector3.Distance(realPoint, playerCtrl.transform.position);
        // Refreshed after the frame wait; boxRealPos below reads the live offset again, so the box
        // target follows the player's position at this moment.
        checkRange = checkPlayerDis(this.transform.position, playerCtrl.transform.position);

        // Both targets are computed once here, so later changes to realPoint only reach the
        // coroutine through a restart by SetDestinationMove.
        Vector3 boxPos = boxRealPos();
        Vector3 playerPos = playerRealPos();

        while (isChecking)
        {
            checkDis = Vector3.Distance(playerRealPos(), playerCtrl.transform.position);
            if (checkDis <= 0.3f)
            {
                MovePoint.instens.followObjStop(true);
                TweenSetPlayer.tweener = TweenSetPlayer.DOMove(playerCtrl.transform, playerPos, TweenSetThis.delayTime, TweenSetThis.ease);
                TweenSetThis.tweener = TweenSetThis.DOMove(this.transform, boxPos, TweenSetThis.delayTime + 0.1f, TweenSetThis.ease);
                break;
            }
            yield return wait;
        }
        float time = 0;
        // Becomes false when isChecking is cleared during the settle wait; the block action, the
        // chessBoard notification and the reset of isChecking are then skipped, but anyAction
        // still runs.
        bool lastCheck = true;

        while (time < TweenSetThis.delayTime + 0.15f)
        {
            if (!isChecking)
            {
                lastCheck = false;
                break;
            }
            yield return wait;
            time += Time.deltaTime;
        }

        moveReset();
        yield return wait;
        playerCtrl.transform.position = playerPos;
        this.transform.position = boxPos;

        yield return wait;

        if (anyAction)
        {
            anyAction.action();
        }

            if (lastCheck)
        {
            // The float from getNowBlockNum is truncated, so a box with leftover remainder still
            // maps to its whole block. Per-block actions only fire for mType None and for a
            // non-null entry inside the list.
            int checkByte = (int)getNowBlockNum();
            Debug.Log("여기 안들어와? " + checkByte);
            if (checkByte >= 0 && blockAction.Count > checkByte)
            {
                if (blockAction[checkByte] != null)
                {
                    if (mType == SMoveType.None)
                    {
                        blockAction[checkByte].action();
                    }
                }
            }
            if (chessBoard != null)
            {
                chessBoard.movePause(this.transform);
            }
            isChecking = false;
        }
        moveChecker = null;
    }
    /// <summary>
    /// Integer part: world block minus realMinBlock, the same index blockAction uses. Example:
    /// unitM 2, rememberPos.x 1.3, realMinBlock 2, box x 9.3 gives block 4 - 2 = 2 and rest 1.3 %
    /// 1.3 = 0, so 2. A remainder within 0.015 of 0 or of the stored offset counts as aligned and
    /// adds nothing.
    /// </summary>
    public float getNowBlockNum()
    {
        Vector3 pos = transform.position;
        int returngetNowBlock = -1;
        float rest = -1;
        if (axisCheck.x)
        {
            returngetNowBlock = (int)(pos.x / unitM) - realMinBlock;
            rest = (pos.x % unitM) % rememberPos.x;
        }
        else
        if (axisCheck.z)
        {
            returngetNowBlock = (int)(pos.z / unitM) - realMinBlock;
            rest = (pos.z % unitM) % rememberPos.z;
        }
        if (solidTooth.absFloat(rest) > 0.015f && solidTooth.absFloat(rest - (axisCheck.x ? rememberPos.x : rememberPos.z)) > 0.015f)
        {
        }
        else
        {
            rest = 0;
        }

        return returngetNowBlock + solidTooth.absFloat(rest);
    }

    /// <summary>
    /// Stops only the tweens that exist; it is also the handler added to
    /// MovePoint.instens.moveCheck, so an external move check halts a drag's tweens.
    /// </summary>
    public void moveReset()
    {
        if (TweenSetThis.tweener != null)
            TweenSetThis.tweenStop();
        if (TweenSetPlayer.tweener != null)
            TweenSetPlayer.tweenStop();
    }

    /// <summary>
    /// Puts the box at realPoint, shifted back along the active axis by the player's current offset
    /// from the box, at the box's own height.
    /// </summary>
    private Vector3 boxRealPos()
    {
        Vector3 posReturn = realPoint;
        posReturn.y = this.transform.position.y;
        if (axisCheck.x)
        {
            posReturn.x = posReturn.x - checkPlayerDis(this.transform.position, playerCtrl.transform.position);
        }
        else
        if (axisCheck.z)
        {
            posReturn.z = posReturn.z - checkPlayerDis(this.transform.position, playerCtrl.transform.position);
        }
        return posReturn;
    }

    /// <summary>
    /// Uses the player's own height so the 0.3 arrival test in moveCheckerDis measures only
    /// horizontal distance.
    /// </summary>
    private Vector3 playerRealPos()
    {
        Vector3 posReturn = realPoint;
        posReturn.y = playerCtrl.transform.position.y;
        return posReturn;
    }

    /// <summary>
    /// Forces box and player back onto the off-axis coordinates kept in rememberPos, leaving y
    /// free. Running in both FixedUpdate and LateUpdate keeps the pair on the line after the
    /// physics step and after per-frame movement.
    /// </summary>
    private void lockBox()
    {
        isBoxPos = this.transform.position;
        isPlayerPos = playerCtrl.transform.position;

        if (!axisCheck.x)
        {
            isBoxPos.x = rememberPos.x;
            isPlayerPos.x = rememberPos.x;
        }
        if (!axisCheck.z)
        {
            isBoxPos.z = rememberPos.z;
            isPlayerPos.z = rememberPos.z;
        }
        this.transform.position = isBoxPos;
        playerCtrl.transform.position = isPlayerPos;
    }

    Vector3 isBoxPos;
    Vector3 isPlayerPos;

    /// <summary>
    /// Set when a grab begins in grabOnAniStart and cleared in GrabOFF; while true, lockBox runs
    /// every physics step and every frame.
    /// </summary>
    bool lateUpdate; // 끌어당기는 중에 활성화됩니다.

    private void FixedUpdate()
    {
        if (lateUpdate)
        {
            lockBox();
        }

    }
    private void LateUpdate()
    {
        if (lateUpdate)
        {
            lockBox();
        }

    }

    /// <summary>
    /// Returns player minus target on the active axis, or 0 when neither x nor z is set; Awake has
    /// already rejected the case where both are set.
    /// </summary>
    private float checkPlayerDis(Vector3 target, Vector3 player)
    {
        float posReturn = 0;
        if (axisCheck.x)
        {
            posReturn = player.x - target.x;
        }
        if (axisCheck.z)
        {
            posReturn = player.z - target.z;
        }
        return posReturn;
    }

    /// <summary>
    /// Truncates the requested coordinate to a block index, clamps it to realMinBlock..realMaxBlock
    /// and rebuilds a position as block * unitM + stored offset + checkRange; the unused axis takes
    /// rememberPos. Example: unitM 2, offset 1.3, checkRange -1, range 2..7, request x 20 gives
    /// block 10, clamped to 7, so x = 14 + 1.3 - 1 = 14.3.
    /// </summary>
    private Vector3 realPosCal(Vector3 pos)
    {
        Vector3 target = Vector3.zero;
        if (axisCheck.x)
        {
            target.x = (int)(pos.x / unitM);

            if (target.x <= realMinBlock)
            {
                target.x = realMinBlock;
            }
            else
            if (target.x >= realMaxBlock)
            {
                target.x = realMaxBlock;
            }
            realNowBlock = (int)(target.x / unitM);
            pos.x = (unitM * target.x) + rememberPos.x + checkRange;
        }
        else
        {
            pos.x = rememberPos.x;
        }
        if (axisCheck.z)
        {
            target.z = (int)(pos.z / unitM);
            if (target.z <= realMinBlock)
            {
                target.z = realMinBlock;
            }
            else
            if (target.z >= realMaxBlock)
            {
                target.z = realMaxBlock;
            }

            realNowBlock = (int)(target.z / unitM);
            pos.z = (unitM * target.z) + rememberPos.z + checkRange;
        }
        else
        {
            pos.z = rememberPos.z;
        }
        nowBlock = realNowBlock - realMinBlock;
        return pos;
    }
    /// <summary>
    /// Runs the first entry in targetTrans whose target is the SEventObject's current target; if
    /// none matches, only a log is written.
    /// </summary>
    private void OptionCheck()
    {
        Transform target = thisSEvent.getTargetTran();
        if (target == null)
        {
            Debug.Log("SObject 에서 Target이 없습니다");
            return;
        }

        for (int i = 0; i < targetTrans.Count; i++)
        {
            if (targetTrans[i].target == target)
            {
                targetTrans[i].action.action();
                if (isDebug)
                {
                    Debug.Log("액션을 찾았습니다." + targetTrans[i].tag);
                }
                return;
            }
        }

        Debug.Log("액션이 없어요 없다는건 Key이 해당없다는거같음  " + target.name);
    }

    private void playerSetting()
    {
        playerCtrl = thisSEvent.getPlayerTrans(transform).GetComponent<PlayerCtrl>();
    }

    private void startPointGo()
    {
        mover.action();
    }

    /// <summary>
    /// Only A and B are handled, and both handlers return the incoming state unchanged, so this
    /// never changes the joystick state.
    /// </summary>
    public override JoyState inputJoyBtn(BtnType btn, JoyState nowJoyState, Transform option)
    {
        switch (btn)
        {
            case BtnType.A:
                nowJoyState = inputJoyBtnA(nowJoyState, option);
                break;
            case BtnType.B:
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
            case JoyState.ItemThrow:
                MovePoint.instens.joyCheckState(option.transform);
                break;
            case JoyState.MoveBox:
                break;
            case JoyState.RotateBox:
                break;
            case JoyState.Item:
                break;
        }
        return nowJoyState;
    }
    /// <summary>
    /// In Idle, B cancels the selection and the approach and unlocks joystick movement. In MoveBox,
    /// it locks joystick movement again and hands the state check to the player.
    /// </summary>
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
            case JoyState.MoveBox:
                MovePoint.instens.joyMoveLockOn();
                MovePoint.instens.joyCheckState(playerCtrl.transform);
                break;
            case JoyState.RotateBox:
                break;
            case JoyState.Item:
                break;
        }
        return nowJoyState;
    }
    /// <summary>
    /// Sends each parameter, in array order, to the focus centre's AnimationManager after the
    /// delay.
    /// </summary>
    IEnumerator grabAnisendParameter(AniParameter[] paramater, float time)
    {
        yield return new WaitForSeconds(time);
        for (int i = 0; i < paramater.Length; i++)
        {
            focusCenter.sendParameter(paramater[i]);
        }
    }

    /// <summary>
    /// Aborts if MovePoint.instens will not accept this box as the active gimmick. Otherwise input
    /// stays locked until GrabONAction or grabOffActionNext unlocks it. The one-time setup runs
    /// only when no grab is active: collider off, line lock on, focus centre moved onto the player.
    /// Grab parameters are sent at 80% of the focus clip, 1.2 s for a 1.5 s clip.
    /// </summary>
    public void grabOnAniStart()
    {
        if (!MovePoint.instens.onGimmic(this.transform, PointState.SItem, JoyState.MoveBox))
        {
            Debug.Log("이미 사용중인 아이템이 있습니다.");
            return;
        }
        MovePoint.instens.inputLockOn();
        if (!isGrab)
        {
            myColl.enabled = false;
            lateUpdate = true;
            MovePoint.instens.joyMoveLockOff();
            MovePoint.instens.moveCollOff();
            isGrab = true;
            focusCenterTran.SetParent(playerCtrl.transform);
            focusCenterTran.localPosition = Vector3.zero;
        }
        float clipTime = playerCtrl.setFocus(focus);
        StartCoroutine(grabAnisendParameter(grabOnPara, clipTime * 0.8f));
    }

    /// <summary>
    /// Has effect only after grabOnAniStart has set isGrab; parenting to the player makes the box
    /// follow every player move.
    /// </summary>
    public void GrabON()
    {
        if (isGrab)
        {
            this.transform.SetParent(playerCtrl.transform);//이동시 플레이어을 따라다닐수 있게 입력
            playerCtrl.gripOn();//이동시 플레이어을 false시킨다.
            if (chessBoard)
                chessBoard.moveStartBlockOff(this.transform);//grid 방식이면 들어옴, 체스판도 종료시켜야함
            GrabONAction();
        }
    }
    /// <summary>
    /// Without a custom grab action, input is unlocked here; with one, this method leaves input
    /// locked.
    /// </summary>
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


    /// <summary>
    /// Locks input and stops following, then turns the box collider back on and sends the grab-off
    /// parameters at once.
    /// </summary>
    public void focusIKOff()
    {
        MovePoint.instens.inputLockOn();
        MovePoint.instens.followObjStop(true);

        myColl.enabled = true;

        StartCoroutine(grabAnisendParameter(grabOffPara, 0));
    }//타겟 트랜스폼 종료될때 불립니다

    /// <summary>
    /// A drag still running is cancelled here: its tweens stop and anyAction runs, but no per-block
    /// action fires and the box stays where the tween left it.
    /// </summary>
    public void GrabOFF()
    {
        if (isGrab)
        { 
            lateUpdate = false;
            MovePoint.instens.moveCollOn();
            this.transform.SetParent(rememberParent);//이동시 없음 판정나고 있음
            playerCtrl.gripOff();//이동시 없음 판정나고 있음
            if (moveChecker != null)
            {
                StopCoroutine(moveChecker);
                moveReset();
                isChecking = false;
                if (anyAction)
                {
                    anyAction.action();
                }
                moveChecker = null;
            }

            if (chessBoard != null)
            {
                chessBoard.moveEndBlockOn(this.transform);
            }
            GrabOFFAction();
        }
    }

    /// <summary>
    /// The focus centre returns to the saved direction and distance from the box. The follow-up
    /// runs 1.05 s later through Invoke by method name, so grabOffActionNext must keep that name.
    /// </summary>
    public void GrabOFFAction()
    {
        MovePoint.instens.resetPlayer();
        focusCenterTran.SetParent(rememberParent);
        focusCenterTran.position = this.transform.position + (centerDir.normalized * centerRange);
        Invoke("grabOffActionNext",1.05f);
    }
    /// <summary>
    /// isGrab is cleared only here, so a grab started within the 1.05 s delay skips the one-time
    /// setup in grabOnAniStart.
    /// </summary>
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
        isGrab = false;
    }


    /// <summary>
    /// Removes this box from MovePoint.instens so it is no longer the selected event object.
    /// </summary>
    public void checkStop()
    {
        MovePoint.instens.removeSEventObject(this.transform);

    }

    public Transform getTransform()
    {
        return null;
    }


    public string getTag()
    {
        return this.tag;
    }
}
