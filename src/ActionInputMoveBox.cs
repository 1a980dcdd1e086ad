/*
 * Lets the player drag a box along chosen local axes of parentTran: the first drag input grabs the
 * player's NavAgent and parents the box to it, and every later input turns the pointer's world
 * position into a locked, grid-snapped, range-clamped target in goingPos that the agent walks
 * toward. While engaged, LateUpdate pins box and agent to the allowed axes each frame and, once
 * the box is within checkRange of the target, tweens both onto it and fires the configured
 * actions. action() releases the box back to parentTran, and a matching trap tag releases it
 * before running that tag's action. The two other classes lock against world coordinates instead,
 * steer the agent to the target point itself, and stop engaging on arrival rather than on
 * action().
 */
using DG.Tweening;
using Rewired;
using SolidLibray;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Playables;

[AddComponentMenu("ActionSolid/Input/ActionInputMoveBox")]
public class ActionInputMoveBox : ActionEvent, TrapCatch
{
    /// <summary>
    /// Axes set here are free; the others are held at lockPosLocal by lockLocalPos and
    /// lockWorldPos.
    /// </summary>
    [SerializeField]
    [Tooltip("이동하는 방향 (X,Y,Z)")]
    XYZ moveAxis;
    [SerializeField]
    Transform boxTran;
    /// <summary>
    /// Grid step for snapping the target; 0 or less turns snapping off, and unitActionNum uses it
    /// to build intAction keys.
    /// </summary>
    [SerializeField]
    float unitM;
    [SerializeField]
    NavAgent navAgent;

    [SerializeField]
    Transform parentTran;

    [SerializeField]
    NavMeshObstacle obs;
    [SerializeField]
    ActionEvent soundMoveOn;
    [SerializeField]
    ActionEvent soundMoveOff;

    [SerializeField]
    ActionEvent anyAction;

    /// <summary>
    /// trapCatchAction reacts only to trap types present in this dictionary.
    /// </summary>
    [SerializeField]
    TraptypeActionDictionary trapTypeAction = new TraptypeActionDictionary();

    /// <summary>
    /// Keyed by the snapped coordinate from unitActionNum; the action runs endTime after the box
    /// settles on that cell unless MovePoint.moveCheck fires first.
    /// </summary>
    [SerializeField]
    IntActionDictionary intAction = new IntActionDictionary();

    [HeaderAttribute("Debug")]
    [SerializeField]
    bool isFirstSet;
    /// <summary>
    /// Read in Awake from the box's own parent, while lockWorldPos applies it in parentTran's
    /// space, so the two agree when the box starts under parentTran.
    /// </summary>
    [SerializeField]
    Vector3 lockPosLocal;
    [SerializeField]
    Vector3 lockPosWorld;
    [SerializeField]
    Transform goingPos; // 계산된 마지막 포지션
    [SerializeField]
    float disRange;
    [SerializeField]
    bool isEndInput;
    [SerializeField]
    float checkRange = 0.2f;
    [SerializeField]
    float endTime = 0.2f;
    [SerializeField]
    Vector2 rangeMax = Vector2.zero;
    /// <summary>
    /// Set once the settle tween has started so settling runs once per approach; each drag input
    /// clears it.
    /// </summary>
    [SerializeField]
    bool isCorrection = false;

    Tweener boxTween;
    Tweener navTween;
    /// <summary>
    /// Box position minus agent position at grab time; subtracting it from a target gives where the
    /// agent must stand for the box to land there.
    /// </summary>
    Vector3 navDis;
    Coroutine actionCallCoroutine;

    PlayerCtrl playerCtrl;

    bool isSoundOn = false;
    private void LateUpdate()
    {
        if (isFirstSet)
        {
            correctionAll();
        }
    }

    /// <summary>
    /// Runs every LateUpdate while engaged and once from action(): pulls box and agent back onto
    /// the allowed axes, which removes drift from the agent's movement, then starts the settle step
    /// when the box is close enough.
    /// </summary>
    void correctionAll()
    {
        // 상자 잠금
        boxTran.position = lockWorldPos(boxTran.position);

        // 캐릭터 움직임 잠금
        // 캐릭터 움직임 고려하여 계산
        if (navAgent != null)
        {
            // nextPosReset receives the agent's position with the fixed axes restored, so the
            // agent stays on the same line as the box.
            navAgent.nextPosReset(lockWorldPos(navAgent._transform.position));
        }

        // 상자와 최종위치 체크 하여 할당
        disRange = Vector3.Distance(boxTran.position, goingPos.position);
        // With checkRange 0.2, a box 0.15 from goingPos starts the settle, and later frames skip
        // it until startPos or ingPos clears isCorrection.
        if (!isCorrection && disRange < checkRange)
        {
            isCorrection = true;

            isSoundOn = false;
            if (soundMoveOff != null)
                soundMoveOff.action();

            // The box tweens onto goingPos and the agent onto the target less navDis over the same
            // endTime, so both keep their offset while settling.
            boxTween = boxTran.DOMove(goingPos.position, endTime);

            if (navAgent != null)
            {
                navTween = navAgent.DOMove(goingPos.position - navDis, endTime);
            }

            if (anyAction != null)
                anyAction.action();

            // The key comes from the target's local position, which moveGo has already snapped
            // when unitM is above 0.
            var unitIndex = unitActionNum(goingPos.localPosition);
            if(intAction.ContainsKey(unitIndex))
            {
                // checkMove is subscribed so a move reported through moveCheck before endTime
                // passes cancels the pending action; an earlier pending call is stopped so only
                // the newest cell's action can run.
                MovePoint.instens.moveCheck += checkMove;
                if (actionCallCoroutine != null)
                {
                    StopCoroutine(actionCallCoroutine);
                    actionCallCoroutine = null;
                }

                actionCallCoroutine = StartCoroutine(actionCallWait(intAction[unitIndex]));
            }
        }
    }

    IEnumerator actionCallWait(ActionEvent actionEvent)
    {
        yield return new WaitForSeconds(endTime);

        if(actionEvent != null)
            actionEvent.action();
    }

    /// <summary>
    /// Unsubscribes itself and stops any pending intAction call, so it acts only on the first
    /// moveCheck after a settle.
    /// </summary>
    public void checkMove()
    {
        MovePoint.instens.moveCheck -= checkMove;

        if (actionCallCoroutine != null)
        {
            StopCoroutine(actionCallCoroutine);
            actionCallCoroutine = null;
        }
    }

    /// <summary>
    /// Returns the snapped coordinate on the first free axis, in x, y, z order, cast to int; with
    /// no free axis it returns int.MaxValue, which finds no entry unless that key is configured.
    /// </summary>
    int unitActionNum(Vector3 actionVector)
    {
        if (moveAxis.x)
        {
            return (int)actionVector.x.roundingOff(unitM);
        }
        else if (moveAxis.y)
        {
            return (int)actionVector.y.roundingOff(unitM);
        }
        else if (moveAxis.z)
        {
            return (int)actionVector.z.roundingOff(unitM);
        }

        return int.MaxValue;
    }

    private void Awake()
    {
        if (boxTran == null)
        {
            boxTran = GetComponent<Transform>();
        }
        lockPosWorld = boxTran.position;
        lockPosLocal = boxTran.localPosition;
       
        // goingPos is a marker created at runtime under parentTran, so its localPosition shares
        // the space of the axis lock and the range clamp; the TestGizmo draws it in blue.
        goingPos = new GameObject().GetComponent<Transform>();
        goingPos.SetParent(parentTran);
        goingPos.gameObject.AddComponent<TestGizmo>().color = Color.blue;
    }

    public override void action()
    {
        // Input stays locked while the box is released and is unlocked after the player is reset.
        MovePoint.instens.inputLockOn();

        boxTran.SetParent(parentTran);
        // Targeting the box's current position, with the correctionAll call below, settles the box
        // where it stands and fires its actions if no settle happened yet, while the agent is
        // still known.
        goingPos.position = boxTran.position;

        isFirstSet = false;
        correctionAll();
        // Clearing navAgent and playerCtrl makes the next grab look up the current player again.
        navAgent = null;
        playerCtrl = null;

        // localPosition is relative to parentTran again after the reparent, so lockLocalPos can
        // hold the box on its axes.
        boxTran.localPosition = lockLocalPos(boxTran.localPosition);

        MovePoint.instens.resetPlayer(-1);
        MovePoint.instens.inputLockOff(1);
        // The obstacle is enabled once the box stands alone; firstSetting disables it while the
        // box is carried.
        if (obs != null)
            obs.enabled = true;
    }

    /// <summary>
    /// Called once per grab before any moveGo; moveGo and correctionAll rely on the navAgent and
    /// navDis set here.
    /// </summary>
    void firstSetting()
    {
        // 잠금을 할때 navAgent를 초기값으로 불러와서 초기화 한다.
        if (navAgent == null)
        {
            // The player is looked up only when no agent is assigned and the cached controller is
            // missing or no longer the current player; gripOn is called on each such lookup.
            if (playerCtrl == null || playerCtrl.transform != GameManager.instens.getPlayerTran())
            {
                playerCtrl = GameManager.instens.getPlayerTran().GetComponent<PlayerCtrl>();
                playerCtrl.gripOn();
                navAgent = playerCtrl.GetComponent<NavAgent>();
            }
        }

        // 진행중이던 트윈이 있으면 잠시 멈춘다.
        if (boxTween != null)
        {
            // Pausing keeps a settle tween from the last approach from pulling the box while the
            // new drag moves it.
            boxTween.Pause();
        }

        if (navTween != null)
            navTween.Pause();

        // Parenting the box to the agent makes it follow the agent; LateUpdate then removes any
        // movement off the allowed axes.
        if (boxTran.parent != navAgent._transform)
            boxTran.SetParent(navAgent._transform);

        if (obs != null)
            obs.enabled = false;

        // 캐릭터와 상자의 거리차이를 계산
        navDis = boxTran.position - navAgent._transform.position;
    }

    /// <summary>
    /// Both callers pass positions local to parentTran, so only the fixed axes are replaced.
    /// </summary>
    Vector3 lockLocalPos(Vector3 inputPos)
    {
        if (!moveAxis.x)
        {
            inputPos.x = lockPosLocal.x;
        }
        if (!moveAxis.y)
        {
            inputPos.y = lockPosLocal.y;
        }
        if (!moveAxis.z)
        {
            inputPos.z = lockPosLocal.z;
        }

        return inputPos;
    }


    /// <summary>
    /// Converts into parentTran space, replaces the fixed axes and converts back, so a moved or
    /// rotated parentTran still defines the axes.
    /// </summary>
    Vector3 lockWorldPos(Vector3 inputPos)
    {
        var localInput = parentTran.InverseTransformPoint(inputPos);
        if (!moveAxis.x)
        {
            localInput.x = lockPosLocal.x;
        }
        if (!moveAxis.y)
        {
            localInput.y = lockPosLocal.y;
        }
        if (!moveAxis.z)
        {
            localInput.z = lockPosLocal.z;
        }
        inputPos = parentTran.TransformPoint(localInput);

        return inputPos;
    }

    Vector3 unitPos(Vector3 inputPos)
    {
        if (moveAxis.x)
        {
            inputPos.x = inputPos.x.roundingOff(unitM);
        }
        if (moveAxis.y)
        {
            inputPos.y = inputPos.y.roundingOff(unitM);
        }
        if (moveAxis.z)
        {
            inputPos.z = inputPos.z.roundingOff(unitM);
        }

        return inputPos;
    }

    /// <summary>
    /// Every free axis is clamped with the same bounds, rangeMax.x and rangeMax.y, in parentTran
    /// space.
    /// </summary>
    Vector3 lockRangeLocal(Vector3 inputPos)
    {
        if (moveAxis.x)
        {
            inputPos.x = inputPos.x.checkRange(rangeMax.x, rangeMax.y);
        }
        if (moveAxis.y)
        {
            inputPos.y = inputPos.y.checkRange(rangeMax.x, rangeMax.y);
        }
        if (moveAxis.z)
        {
            inputPos.z = inputPos.z.checkRange(rangeMax.x, rangeMax.y);
        }

        return inputPos;
    }

    /// <summary>
    /// Placing goingPos at the world input and reading its localPosition converts the input into
    /// parentTran space; lock, snap and clamp then run in that order.
    /// </summary>
    void moveGo(Vector3 inputPos)
    {
        var agoPos = goingPos.localPosition;


        goingPos.position = inputPos;
        var resultGoing = lockLocalPos(goingPos.localPosition);
        // 분기점 계산
        if (unitM > 0)
        {
            resultGoing = unitPos(resultGoing);
        }

        // 범위값 체크
        if (rangeMax != Vector2.zero)
        {
            resultGoing = lockRangeLocal(resultGoing);
        }

        goingPos.localPosition = resultGoing;

        // When the result is the same cell as before, the agent's current path is kept instead of
        // being reset on every input.
        if (resultGoing == agoPos)
            return;

        navAgent.ResetPath();
        // The agent is sent to the target less navDis, so the box it carries arrives on goingPos.
        navAgent.SetDestination(goingPos.position - navDis);
    }


    public override void startPos(Vector3 startPos)
    {

        if (!isFirstSet)
        {
            isFirstSet = true;
            firstSetting();
        }

        // The move sound starts once per approach; correctionAll clears isSoundOn when it plays
        // the stop sound.
        if(!isSoundOn)
        {
            isSoundOn = true;
            if (soundMoveOn != null)
                soundMoveOn.action();
        }

        // Clearing isCorrection re-arms the settle step for the new target.
        isCorrection = false;
        moveGo(startPos);
    }

    public override void ingPos(Vector3 ingPos)
    {
        if (!isFirstSet)
        {
            isFirstSet = true;
            firstSetting();
        }

        if (!isSoundOn)
        {
            isSoundOn = true;
            if (soundMoveOn != null)
                soundMoveOn.action();
        }

        isCorrection = false;
        moveGo(ingPos);
    }

    /// <summary>
    /// Releasing the pointer does not release the box; only action() or a matching trap does.
    /// </summary>
    public override void endPos(Vector3 endPos)
    {
    }

    public void trapCatchAction(GameOverType tag, Transform dirForceTran = null)
    {
        if (trapTypeAction.ContainsKey(tag))
        {
            // An engaged box is released first, so the player and input are reset before the
            // trap's action runs.
            if (isFirstSet)
                action();

            trapTypeAction[tag].action();
        }
    }
}

/// <summary>
/// Same drag flow, but lockPos holds the fixed axes at the world position read in Awake, goingPos
/// has no parent, and the agent is sent to the snapped target point itself.
/// </summary>
public class ActionInputMoveBox_Backup : ActionEvent, TrapCatch
{
    [SerializeField]
    [Tooltip("이동하는 방향 (X,Y,Z)")]
    XYZ moveAxis;
    [SerializeField]
    Transform boxTran;
    [SerializeField]
    float unitM;
    [SerializeField]
    NavAgent navAgent;

    [SerializeField]
    TraptypeActionDictionary trapTypeAction = new TraptypeActionDictionary();

    [HeaderAttribute("Debug")]
    [SerializeField]
    bool isFirstSet;
    [SerializeField]
    Vector3 lockPosWorld;
    [SerializeField]
    Transform goingPos;
    [SerializeField]
    float disRange;
    [SerializeField]
    bool isEndInput;
    [SerializeField]
    float checkRange = 0.2f;
    [SerializeField]
    float endTime = 0.2f;

    Tweener boxTween;
    Tweener navTween;
    Vector3 navDis;
    PlayerCtrl playerCtrl;

    private void LateUpdate()
    {
        if (isFirstSet)
        {
            boxTran.position = lockPos(boxTran.position);
            if (navAgent != null)
            {
                navAgent.nextPosReset(lockPos(navAgent._transform.position));
            }

            disRange = Vector3.Distance(boxTran.position, goingPos.position);
            // After arrival LateUpdate stops correcting, and the next startPos or ingPos grabs
            // again through firstSetting.
            if (disRange < checkRange)
            {
                isFirstSet = false; // 도착했을때 끝낸다.

                boxTween = boxTran.DOMove(goingPos.position, endTime);
                navTween = navAgent.DOMove(goingPos.position - navDis, endTime);
            }
        }
    }

    private void Awake()
    {
        if (boxTran == null)
        {
            boxTran = GetComponent<Transform>();
        }
        lockPosWorld = boxTran.position;
        goingPos = new GameObject().GetComponent<Transform>();
        goingPos.gameObject.AddComponent<TestGizmo>().color = Color.blue;
    }

    /// <summary>
    /// Does nothing here, so the box stays parented to the agent after a drag.
    /// </summary>
    public override void action()
    {
    }

    void firstSetting()
    {
        // 잠금을 할때 navAgent를 초기값으로 불러와서 초기화 한다.
        if (navAgent == null)
        {
            if (playerCtrl == null || playerCtrl.transform != GameManager.instens.getPlayerTran())
            {
                playerCtrl = GameManager.instens.getPlayerTran().GetComponent<PlayerCtrl>();
                playerCtrl.gripOn();
                navAgent = playerCtrl.GetComponent<NavAgent>();
            }
        }

        // 진행중이던 트윈이 있으면 잠시 멈춘다.
        if (boxTween != null)
        {
            boxTween.Pause();
        }

        if (navTween != null)
            navTween.Pause();

        if (boxTran.parent != navAgent._transform)
            boxTran.SetParent(navAgent._transform);

        // 캐릭터와 상자의 거리차이를 계산
        navDis = boxTran.position - navAgent._transform.position;
    }

    Vector3 lockPos(Vector3 inputPos)
    {
        if (!moveAxis.x)
        {
            inputPos.x = lockPosWorld.x;
        }
        if (!moveAxis.y)
        {
            inputPos.y = lockPosWorld.y;
        }
        if (!moveAxis.z)
        {
            inputPos.z = lockPosWorld.z;
        }

        return inputPos;
    }

    Vector3 unitPos(Vector3 inputPos)
    {
        if (moveAxis.x)
        {
            inputPos.x = inputPos.x.roundingOff(unitM);
        }
        if (moveAxis.y)
        {
            inputPos.y = inputPos.y.roundingOff(unitM);
        }
        if (moveAxis.z)
        {
            inputPos.z = inputPos.z.roundingOff(unitM);
        }

        return inputPos;
    }

    /// <summary>
    /// No range clamp or unchanged-cell check applies here; every input sends the destination
    /// again.
    /// </summary>
    void moveGo(Vector3 inputPos)
    {
        var lockPos = this.lockPos(inputPos);
        // 분기점 계산
        if (unitM > 0)
        {
            lockPos = unitPos(lockPos);
        }

        goingPos.position = lockPos;

        navAgent.SetDestination(lockPos);
    }


    public override void startPos(Vector3 startPos)
    {
        if (!isFirstSet)
        {
            isFirstSet = true;
            firstSetting();
        }

        moveGo(startPos);
    }

    public override void ingPos(Vector3 ingPos)
    {
        if (!isFirstSet)
        {
            isFirstSet = true;
            firstSetting();
        }

        moveGo(ingPos);
    }

    public override void endPos(Vector3 endPos)
    {

    }

    public void trapCatchAction(GameOverType tag, Transform dirForceTran = null)
    {
        if (trapTypeAction.ContainsKey(tag))
        {
            trapTypeAction[tag].action();
        }
    }
}

/// <summary>
/// Adds an isPlayer mode in which the player's transform is parented to playerPivot and moved to it
/// each frame instead of being corrected through the NavAgent.
/// </summary>
public class ActionInputMoveBox_Backup2 : ActionEvent, TrapCatch
{
    [SerializeField]
    [Tooltip("이동하는 방향 (X,Y,Z)")]
    XYZ moveAxis;
    [SerializeField]
    Transform boxTran;
    [SerializeField]
    float unitM;
    [SerializeField]
    NavAgent navAgent;

    [SerializeField]
    TraptypeActionDictionary trapTypeAction = new TraptypeActionDictionary();

    [HeaderAttribute("Debug")]
    [SerializeField]
    bool isFirstSet;
    [SerializeField]
    Vector3 lockPosWorld;
    [SerializeField]
    Transform goingPos;
    [SerializeField]
    float disRange;
    [SerializeField]
    bool isEndInput;
    [SerializeField]
    float checkRange = 0.2f;
    [SerializeField]
    float endTime = 0.2f;

    Tweener boxTween;
    Tweener navTween;
    Vector3 navDis;
    PlayerCtrl playerCtrl;

    [SerializeField]
    bool isPlayer;
    [SerializeField]
    Transform playerPivot;

    private void LateUpdate()
    {
        if (isFirstSet)
        {
            boxTran.position = lockPos(boxTran.position);
            if (isPlayer)
            {
                // In isPlayer mode the player is pinned to playerPivot every frame and the
                // NavAgent correction is skipped.
                playerCtrl.transform.position = playerPivot.position;
            }
            else if (navAgent != null)
            {
                navAgent.nextPosReset(lockPos(navAgent._transform.position));
            }

            disRange = Vector3.Distance(boxTran.position, goingPos.position);
            if (disRange < checkRange)
            {
                isFirstSet = false; // 도착했을때 끝낸다.

                boxTween = boxTran.DOMove(goingPos.position, endTime);
                if (isPlayer)
                {
                    // In isPlayer mode the player's transform is tweened directly instead of the
                    // agent.
                    navTween = playerCtrl.transform.DOMove(goingPos.position - navDis, endTime);
                }
                else
                {
                    navTween = navAgent.DOMove(goingPos.position - navDis, endTime);
                }

            }
        }
    }

    private void Awake()
    {
        if (boxTran == null)
        {
            boxTran = GetComponent<Transform>();
        }
        lockPosWorld = boxTran.position;
        goingPos = new GameObject().GetComponent<Transform>();
        goingPos.gameObject.AddComponent<TestGizmo>().color = Color.blue;
    }

    public override void action()
    {
    }

    /// <summary>
    /// Without an assigned agent it grabs the player's NavAgent and parents the box to it;
    /// otherwise, in isPlayer mode, it hands the assigned agent to the player through
    /// changeNavAgent and parents the player to playerPivot. navDis is recomputed only on a fresh
    /// lookup.
    /// </summary>
    void firstSetting()
    {
        // 잠금을 할때 navAgent를 초기값으로 불러와서 초기화 한다.
        if (navAgent == null && (playerCtrl == null || playerCtrl.transform != GameManager.instens.getPlayerTran()))
        {
            playerCtrl = GameManager.instens.getPlayerTran().GetComponent<PlayerCtrl>();
            playerCtrl.gripOn();
            navAgent = playerCtrl.GetComponent<NavAgent>();
            if (boxTran.parent != navAgent._transform)
                boxTran.SetParent(navAgent._transform);

            // 캐릭터와 상자의 거리차이를 계산
            navDis = boxTran.position - navAgent._transform.position;
        }
        else if (isPlayer)
        {
            if (playerCtrl == null || playerCtrl.transform != GameManager.instens.getPlayerTran())
            {
                playerCtrl = GameManager.instens.getPlayerTran().GetComponent<PlayerCtrl>();
                playerCtrl.gripOn();
                playerCtrl.changeNavAgent(navAgent);
                playerCtrl.transform.SetParent(playerPivot);

                // 캐릭터와 상자의 거리차이를 계산
                navDis = boxTran.position - playerCtrl.transform.position;
            }
        }

        // 진행중이던 트윈이 있으면 잠시 멈춘다.
        if (boxTween != null)
        {
            boxTween.Pause();
        }

        if (navTween != null)
            navTween.Pause();
    }

    Vector3 lockPos(Vector3 inputPos)
    {
        if (!moveAxis.x)
        {
            inputPos.x = lockPosWorld.x;
        }
        if (!moveAxis.y)
        {
            inputPos.y = lockPosWorld.y;
        }
        if (!moveAxis.z)
        {
            inputPos.z = lockPosWorld.z;
        }

        return inputPos;
    }

    Vector3 unitPos(Vector3 inputPos)
    {
        if (moveAxis.x)
        {
            inputPos.x = inputPos.x.roundingOff(unitM);
        }
        if (moveAxis.y)
        {
            inputPos.y = inputPos.y.roundingOff(unitM);
        }
        if (moveAxis.z)
        {
            inputPos.z = inputPos.z.roundingOff(unitM);
        }

        return inputPos;
    }

    void moveGo(Vector3 inputPos)
    {
        var lockPos = this.lockPos(inputPos);
        // 분기점 계산
        if (unitM > 0)
        {
            lockPos = unitPos(lockPos);
        }

        goingPos.position = lockPos;

        navAgent.SetDestination(lockPos);
    }


    public override void startPos(Vector3 startPos)
    {
        if (!isFirstSet)
        {
            isFirstSet = true;
            firstSetting();
        }

        moveGo(startPos);
    }

    public override void ingPos(Vector3 ingPos)
    {
        if (!isFirstSet)
        {
            isFirstSet = true;
            firstSetting();
        }

        moveGo(ingPos);
    }

    public override void endPos(Vector3 endPos)
    {

    }

    public void trapCatchAction(GameOverType tag, Transform dirForceTran = null)
    {
        if (trapTypeAction.ContainsKey(tag))
        {
            trapTypeAction[tag].action();
        }
    }
}
