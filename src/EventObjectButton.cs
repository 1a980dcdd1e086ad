/*
 * Pressure-button gimmick driven by trigger colliders, with buttonType choosing who can press it.
 * Pressing tweens the model from its remembered rest position by movePos. When that tween's
 * duration has passed, the player IK is reset and storyManager.gimmickAction fires. Releasing
 * tweens the model back without firing. In allDown mode, the distinct transforms inside are
 * tracked, so the button stays down until the last one leaves. The player-lock modes parent the
 * player to the model, so the player rides it.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class EventObjectButton : EventObject, TargetChanger, ScorpionGimmick, RiderModel
{
    /// <summary>
    /// Selects the branch taken in OnTriggerEnter, OnTriggerExit, eventTriggerAction and
    /// resetPlayerIK.
    /// </summary>
    [SerializeField]
    [Tooltip("버튼방식")]
    ButtonType buttonType;
    /// <summary>
    /// Offset added to the rest position, in world or local space depending on isLocal.
    /// </summary>
    [SerializeField]
    [Tooltip("이동할 거리")]
    Vector3 movePos;
    [SerializeField]
    [Tooltip("Local 좌표로 이동해야할 경우")]
    bool isLocal;
    /// <summary>
    /// Duration of both the press and release tweens. The press duration is also the wait before
    /// gimmickAction: 0.3 gives a fire 0.3 seconds after the press starts.
    /// </summary>
    [SerializeField]
    [Tooltip("이동까지 걸리는 시간")]
    float delayTime;
    [SerializeField]
    [Tooltip("이동방식")]
    Ease ease;
    /// <summary>
    /// In allDown mode this transform fires gimmickAction on both enter and exit; in targetOnly
    /// mode it switches the gimmick active on and off.
    /// </summary>
    [SerializeField]
    [Tooltip("특정 오브젝트가 들어오면 Action Call")]
    Transform target;
    [SerializeField]
    [Tooltip("버튼으로 사용할 모델")]
    Transform model;


    /// <summary>
    /// Passed to the AI mover's setTarget when tuch creates it.
    /// </summary>
    [SerializeField]
    bool isSynkY = true;

    [SerializeField]
    ActionAIMoving aiMover;


    /// <summary>
    /// Rest positions captured once in Awake; both tweens are computed from these, never from the
    /// model's current position.
    /// </summary>
    Vector3 rememberModelPos;
    Vector3 rememberModelLocalPos;


    /// <summary>
    /// The most recent tween. It is paused before a new one starts, so a press and a release never
    /// run at the same time.
    /// </summary>
    Tweener tweener;
    /// <summary>
    /// Distinct transforms inside the button in allDown mode; a repeat enter by the same transform
    /// is not added twice.
    /// </summary>
    List<Transform> targets = new List<Transform>();


    /// <summary>
    /// Mirror of targets.Count for the inspector. It is refreshed after every enter and exit, and
    /// stays 0 in modes that never fill targets.
    /// </summary>
    [SerializeField]
    [Tooltip("들어와있는 오브젝트의 갯수를 확인하기 위함")]
    int inCount;


    /// <summary>
    /// Local Y the player is forced to after being parented to the model in the lock modes.
    /// </summary>
    [SerializeField]
    [Tooltip("Only Player\n들어와있는 플레이어를 Y축으로 강제 고정을 위함")]
    float playerPosy;
    Vector3 playerPos;

    /// <summary>
    /// Hides the base Awake, so base.Awake is called explicitly to keep the mover setup. Rest
    /// positions are recorded only when a model is assigned.
    /// </summary>
    void Awake()
    {
        base.Awake();
        if (model != null)
        {
            rememberModelPos = model.position;
            rememberModelLocalPos = model.localPosition;
        }
    }

    /// <summary>
    /// Does nothing without a model. Duration(true) includes loops, so for a single-loop tween the
    /// delay equals delayTime.
    /// </summary>
    void buttonDown()
    {
        if (model == null)
        {
            return;
        }
        if (tweener != null)
        {
            tweener.Pause();
        }
        if (isLocal)
        {
            tweener = model.DOLocalMove(rememberModelLocalPos + movePos, delayTime).SetEase(ease);
        }
        else
        {
            tweener = model.DOMove(rememberModelPos + movePos, delayTime).SetEase(ease);
        }
        StartCoroutine(actionCallDelay(tweener.Duration(true)));

    }
    /// <summary>
    /// The player-lock release in resetPlayerIK runs before the story action, so the player is
    /// unparented first in playerLockOff mode.
    /// </summary>
    IEnumerator actionCallDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        resetPlayerIK();
        Debug.Log("하이 사스가 로그데스");
        storyManager.gimmickAction();

    }

    /// <summary>
    /// Returns the model to rest without firing any story action.
    /// </summary>
    void buttonUp()
    {
        if (model == null)
        {
            return;
        }
        if (tweener != null)
        {
            tweener.Pause();
        }
        if (isLocal)
        {
            tweener = model.DOLocalMove(rememberModelLocalPos, delayTime).SetEase(ease);
        }
        else
        {
            tweener = model.DOMove(rememberModelPos, delayTime).SetEase(ease);
        }
    }

    /// <summary>
    /// MovePoint-tagged colliders are ignored in every mode.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "MovePoint")
        {
            return;
        }

        switch (buttonType)
        {
            // Only the player counts, and only while the button is not already selected. The full
            // base setup runs here; eventTriggerAction does nothing for this mode, so the model is
            // not pressed on entry.
            case ButtonType.none:
                if (other.tag == "PLAYER")
                {
                    if (gimmickSelect)
                    {
                        return;
                    }
                    playerCtrl = other.GetComponent(typeof(PlayerCtrl)) as PlayerCtrl;
                    MovePoint.instens.followObjStop(true);
                    eventTriggerSettingON();
                    storyManager.gimmickActiveOn();
                }
                break;
            // Here the lock modes only mark the gimmick active. Parenting and pressing happen in
            // eventTriggerAction once eventTriggerSettingON runs.
            case ButtonType.playerLockOff:
            case ButtonType.playerLockOn:
                if (other.tag == "PLAYER")
                {
                    if (gimmickSelect)
                    {
                        return;
                    }
                    if (playerCtrl != null)
                    {
                    }
                    storyManager.gimmickActiveOn();
                }
                break;
            // Any collider counts. Pressing happens only when the list was empty before this
            // enter. For example, a box entering presses the button (0 to 1), and a player
            // entering afterwards only adds to the list (1 to 2).
            case ButtonType.allDown:
                if (other.tag == "PLAYER")
                {
                    playerCtrl = other.GetComponent(typeof(PlayerCtrl)) as PlayerCtrl;
                }
                if (target != null && target == other.transform)
                {
                    Debug.Log("특정 타겟이 들어왔어요 액션이벤트가 실행됩니다");
                    storyManager.gimmickAction();
                }

                if (targets.Count == 0)
                {
                    gimmickSelect = true;
                    buttonDown();
                    storyManager.gimmickActiveOn();
                }
                if (targets.IndexOf(other.transform) == -1)
                {
                    targets.Add(other.transform);
                }

                break;
            // Only the assigned target matters; the model is not moved.
            case ButtonType.targetOnly:
                if (target != null && target == other.transform)
                {
                    Debug.Log("특정 타겟이 들어왔어요 액션이벤트가 실행됩니다");
                    storyManager.gimmickActiveOn();
                }

                break;
        }
        inCount = targets.Count;
    }




    void OnTriggerExit(Collider other)
    {
        if (other.tag == "MovePoint")
        {
            return;
        }
        switch (buttonType)
        {
            // Releases and deactivates on player exit. gimmickEnd is sent only for single-use
            // buttons.
            case ButtonType.none:
                if (other.tag == "PLAYER")
                {
                    if (!manyUse)
                    {
                        storyManager.gimmickEnd();
                    }
                    buttonUp();
                    storyManager.gimmickActiveOff();
                    gimmickSelect = false;
                }
                break;
            // Clears selection and possibly ends the gimmick, but does not release the model.
            // playerLockOn has no exit case, so leaving changes nothing in that mode.
            case ButtonType.playerLockOff:
                if (other.tag == "PLAYER")
                {
                    if (!manyUse)
                    {
                        storyManager.gimmickEnd();
                    }
                    gimmickSelect = false;
                }
                break;
            // The button is released only when the last tracked transform leaves: 2 to 1 keeps it
            // down, 1 to 0 releases it. The target leaving fires gimmickAction again.
            case ButtonType.allDown:
                if (targets.IndexOf(other.transform) != -1)
                {
                    targets.Remove(other.transform);
                }
                if (target != null && target == other.transform)
                {
                    storyManager.gimmickAction();
                }

                if (targets.Count == 0)
                {
                    buttonUp();
                    storyManager.gimmickActiveOff();
                    gimmickSelect = false;
                }

                break;
            case ButtonType.targetOnly:
                if (target != null && target == other.transform)
                {
                    Debug.Log("특정 타겟이 나가요 액션이벤트가 실행됩니다");
                    storyManager.gimmickActiveOff();
                }

                break;
        }
        inCount = targets.Count;
    }




    #region Override Method
    /// <summary>
    /// In the lock modes, the player's position is converted into the model's local space and its Y
    /// replaced by playerPosy. For example, local (0.4, 1.2, -0.1) with playerPosy 0.5 becomes
    /// (0.4, 0.5, -0.1). Rotation and input are locked before reparenting. The press follows for
    /// allDown and the lock modes. targetNotCollider also marks the gimmick active, and none does
    /// nothing.
    /// </summary>
    protected override void eventTriggerAction()
    {
        Debug.Log("버튼 장치에서 여기 들어온다면 뭘까?");
        if (buttonType == ButtonType.playerLockOff || buttonType == ButtonType.playerLockOn)
        {
            MovePoint.instens.inputLockOn();
            playerPos = model.transform.InverseTransformPoint(playerCtrl.transform.position);
            playerPos.y = playerPosy;
            playerCtrl.rotationLockOn();
            playerCtrl.transform.SetParent(model.transform);
            StartCoroutine(playerRePos());
        }

        if (buttonType == ButtonType.allDown || buttonType == ButtonType.playerLockOff || buttonType == ButtonType.playerLockOn)
        {
            buttonDown();
        }

        if (buttonType == ButtonType.targetNotCollider)
        {
            storyManager.gimmickActiveOn();
            buttonDown();
        }
    }

    /// <summary>
    /// The stored local position is applied at the end of the frame, after the reparenting done in
    /// eventTriggerAction.
    /// </summary>
    IEnumerator playerRePos()
    {
        yield return new WaitForEndOfFrame();
        playerCtrl.transform.localPosition = playerPos;
    }


    public override void resetGimmic()
    {

    }

    /// <summary>
    /// Only playerLockOff unparents the player and unlocks rotation; playerLockOn leaves the player
    /// attached. playerCtrl must be set in that mode.
    /// </summary>
    public override void resetPlayerIK()
    {
        if (buttonType == ButtonType.playerLockOff)
        {
            playerCtrl.rotationLockOff();
            playerCtrl.transform.SetParent(null);
        }
    }

    protected override void lookOnChild()
    {
    }

    protected override void nextGimmickReadyChild(EventObject eventObject)
    {
    }



    /// <summary>
    /// Both overloads return false, so the base endGimmicAction never releases player locks for
    /// this button.
    /// </summary>
    protected override bool endGimmickActionChild()
    {
        return false;
    }

    protected override bool endGimmickActionChild(EventObject eventObject)
    {
        return false;
    }

    protected override void selectCancleChild()
    {
    }

    /// <summary>
    /// Replaces the controlled player with the PlayerCtrl found on the given transform.
    /// </summary>
    public void playerChange(Transform target)
    {
        playerCtrl = target.GetComponent(typeof(PlayerCtrl)) as PlayerCtrl;
    }

    /// <summary>
    /// Changes which transform the allDown and targetOnly branches react to.
    /// </summary>
    public void targetChange(Transform target)
    {
        this.target = target;
    }





    #endregion

    #region Custom Method
    /// <summary>
    /// Creates the AI mover lazily, aimed at trigger, which must be set by then. ik_Pivot's yaw
    /// points from the given target toward the pivot, the reverse of movePointClick. Without a
    /// child EventTrigger this returns zero. Otherwise the mover is non-null at this point, so it
    /// takes MovePoint's ride object, starts moving and returns zero.
    /// </summary>
    public Vector3 tuch(Transform target)
    {

        if (aiMover == null)
        {

            aiMover = gameObject.AddComponent<ActionAIMoving>();
            aiMover.setTarget(trigger.transform, true, isSynkY);
            aiMover.setEventGimmick(this);
        }
        if (ik_Pivot != null)
        {
            Vector3 direction = ik_Pivot.position - target.position;

            float angle = Mathf.Atan2(direction.x, direction.z) * Mathf.Rad2Deg;
            ik_Pivot.eulerAngles = new Vector3(0, angle, 0);
        }
        EventTrigger eventTrigger = this.GetComponentInChildren<EventTrigger>();
        if (eventTrigger == null)
        {
            return Vector3.zero;
        }
        if (aiMover != null)
        {
            aiMover.setMover(MovePoint.instens.getRide());
            aiMover.action();
            return Vector3.zero;
        }

        Transform tr = eventTrigger.transform;
        if (tr == null)
        {
            Debug.Log("안전 장치 여기 들어올수가 없음");
            tr = this.transform.GetChild(0);
        }

        return tr.position;
    }



    #endregion

    #region Rider Model
    /// <summary>
    /// Sets the player directly, with no tag check and no focus setup.
    /// </summary>
    public void setRiderPlayer(PlayerCtrl playerCtrl)
    {
        this.playerCtrl = playerCtrl;
    }
    #endregion
}
