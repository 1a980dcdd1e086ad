/*
 * A carriable item. Triggering picks a hold offset from upType when upPos is unset, locks input
 * and starts lookAtMe. lookOnChild then parents the item to the player and tweens it to that
 * offset, and a coroutine later unlocks input. resetGimmic puts the item down in front of the
 * player, throwItem launches it with a temporary Rigidbody, and itemAction hands it to a ThrowItem
 * target such as an altar, which reports back through onGimmick. The A and B joystick handlers
 * route button presses by the current JoyState.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Rewired;
using UnityEngine.AI;
using DG.Tweening;

public class EventObjectItem : EventObject , GetIsCheck
{
    /// <summary>
    /// The local position under the player, captured only on the first pick-up, while it is still
    /// zero and dropping is allowed.
    /// </summary>
    protected Vector3 rememberPos;


    [SerializeField] protected bool isThrow;
    Tweener tweener;
    Rigidbody rigid;
    /// <summary>
    /// True from a throw until its Rigidbody is removed; meanwhile it blocks a second throw and a
    /// put-down.
    /// </summary>
    bool throwing;
    /// <summary>
    /// Set once an altar accepts the item. After that, triggering only resets the player and
    /// put-down is refused.
    /// </summary>
    [SerializeField]
    bool isGimmick;
    [SerializeField]
    bool dontDown;


    [SerializeField] UP_PosType upType;
    [SerializeField] Vector3 upPos;
    [SerializeField] Vector3 upRotate;

    [SerializeField]string itemTag ="NULL";

    public string getTag()
    {
        return itemTag;
    }



    public bool getIsCheck()
    {
        return dontDown;
    }

    public void downOn()
    {
        dontDown = false;
    }

    public void downOff()
    {
        dontDown = true;
    }



    protected override void eventTriggerAction()
    {
        // A default is chosen only while upPos is zero, so a non-zero inspector value is kept.
        if (upPos == Vector3.zero)
        {
            upPos = upPosChoice();
        }

        if (isGimmick)
        {
            MovePoint.instens.resetPlayer(-1);
            return;
        }



        MovePoint.instens.inputLockOn();
        MovePoint.instens.setJoyState(JoyState.Item);
        StartCoroutine(lookAtMe(playerCtrl.transform));
    }

    /// <summary>
    /// These offsets are local to the player, because lookOnChild parents the item to the player
    /// before DOLocalMove. The none kind throws.
    /// </summary>
    Vector3 upPosChoice()
    {
        switch (upType)
        {

            case UP_PosType.none:
                Debug.Log("들기 설정이 안잡혀있습니다.");
                throw new System.NotImplementedException();

            case UP_PosType.OneHand:
                Debug.Log("한손 들기는 미구현입니다");
                return new Vector3(-0.2f, 1f, 0.2f);

            case UP_PosType.CrossHand:
                return new Vector3(0, 1f, 0.2f);

            case UP_PosType.TwoHand:
                return new Vector3(0, 0.7f, 0.5f);
        }
        return Vector3.zero;
    }


    public override void resetGimmic()
    {
        // Put-down is refused during a throw, when dropping is locked, once the item is on an
        // altar, or when the item is not parented to the player.
        if (throwing || dontDown || isGimmick)
        {
            return;
        }

        if (playerCtrl.transform != transform.parent)
        {
            Debug.Log("기믹 부모 플레이어 아님 예외 발생 || 기믹이 제단에 사용되고 넘어올수 있음");
            return;
        }

        MovePoint.instens.inputLockOn();
        MovePoint.instens.followObjStop(true);

        // The target is 0.5 up and 1 ahead in the player's facing. A player at the origin facing
        // +z gives (0,0.5,1).
        tweener = transform.DOMove(playerCtrl.transform.position + playerCtrl.transform.TransformDirection(new Vector3(0, 0.5f, 1)), 2f).SetEase(Ease.OutCubic);
        StartCoroutine(resetGimmickParent(tweener.timeScale));
        // Runs right away, while the put-down tween is still going.
        storyManager.gimmickEnd();
    }

    IEnumerator resetGimmickParent(float sec)
    {
        yield return new WaitForSeconds(sec);
        tweener.Pause();
        // Unparenting waits for a physics step after the pause.
        yield return new WaitForFixedUpdate();
        if (GetComponentInChildren<NavMeshObstacle>())
        {
            GetComponentInChildren<NavMeshObstacle>().enabled = true;
        }
        transform.SetParent(null);

        MovePoint.instens.inputLockOff();
        MovePoint.instens.resetPlayer(false, false, 0f, true);
    }

    public override void resetPlayerIK()
    {

    }

    protected override void lookOnChild()
    {
        // The obstacle stays off while the item is carried; the put-down and throw paths turn it
        // back on.
        if (GetComponentInChildren<NavMeshObstacle>() != null)
        {
            GetComponentInChildren<NavMeshObstacle>().enabled = false;
        }

        switch (upType)
        {
            case UP_PosType.OneHand:
                Debug.Log("한손잡기는 사용중이 아닙니다.");
                throw new System.NotImplementedException("한손잡기는 사용중이 아닙니다.");

            case UP_PosType.TwoHand:
                transform.SetParent(playerCtrl.GetComponent<Transform>());
                if (!dontDown && rememberPos == Vector3.zero)
                {
                    rememberPos = transform.localPosition;
                }
                tweener = transform.DOLocalMove(upPos, 2f).SetEase(Ease.OutCubic);
                break;

            case UP_PosType.CrossHand:
                transform.SetParent(playerCtrl.GetComponent<Transform>());
                if (!dontDown && rememberPos == Vector3.zero)
                {
                    rememberPos = transform.localPosition;
                }
                tweener = transform.DOLocalMove(upPos, 2f).SetEase(Ease.OutCubic);
                transform.DOLocalRotateQuaternion(Quaternion.Euler(upRotate), 2f).SetEase(Ease.OutCubic);
                break;

        }

        StartCoroutine(moveRockOffAndTweenerStop(tweener.timeScale));
    }

    IEnumerator moveRockOffAndTweenerStop(float sec)
    {
        yield return new WaitForSeconds(sec);
        tweener.Pause();
        yield return new WaitForFixedUpdate();
        MovePoint.instens.inputLockOff();




        MovePoint.instens.joyMoveLockOff();
    }

    protected override void nextGimmickReadyChild(EventObject eventObject)
    {
    }

    protected override bool endGimmickActionChild()
    {
        throw new System.NotImplementedException();
    }

    protected override bool endGimmickActionChild(EventObject eventObject)
    {
        throw new System.NotImplementedException();
    }
    public void itemAction(ThrowItem target)
    {
        if (target == null)
        {
            Debug.Log("아이템 사용할수가 없어");
            return;
        }
        MovePoint.instens.followObjStop(true);
        // nextGimmick must be set before throwing runs, because onGimmick later accepts only the
        // altar that equals it.
        nextGimmick = target.getEventObject();
        target.throwing(this);
    }

    public void throwItem(ThrowItem target)
    {
        if (throwing||!isThrow)
        {
            return;
        }
        throwing = true;
        // Invoke by name cannot reach resetPlayer, whose only forms take parameters.
        StartCoroutine(resetPlayerDelay(0.2f));
        transform.SetParent(null);
        // The Rigidbody exists only during a throw. It gets an upward push of 70 now, then in
        // rigidRemove a push of 150 along the player's forward plus up after 0.07 s, and it is
        // removed 2 s later.
        rigid = gameObject.AddComponent<Rigidbody>();
        rigid.AddForce(Vector3.up * 70);
        rigid.drag = 1;

        StartCoroutine(rigidRemove());
    }

    IEnumerator resetPlayerDelay(float sec)
    {
        yield return new WaitForSeconds(sec);
        MovePoint.instens.resetPlayer();
    }

    IEnumerator rigidRemove()
    {

        yield return new WaitForSeconds(0.07f);
        rigid.AddForce((playerCtrl.transform.forward + Vector3.up )*150);
        yield return new WaitForSeconds(2f);
        Destroy(rigid);
        throwing = false;
        if (GetComponentInChildren<NavMeshObstacle>() != null)
        {
            GetComponentInChildren<NavMeshObstacle>().enabled = true;
        }
        // The story end fires only after the Rigidbody is gone and the obstacle is back on.
        storyManager.gimmickEnd();
    }



    public void onGimmick(EventObjectGimmick eventObjectGimmick)
    {
        // Only the altar recorded by itemAction is accepted; any other caller just logs.
        if (eventObjectGimmick == nextGimmick)
        {
            Debug.Log("기믹 제단사용");
            isGimmick = true;
            storyManager.gimmickAction();
        }
        else
        {
            Debug.Log("*******************너가 여기서 왜나와?************************");
        }

    }

    protected override void selectCancleChild()
    {
        throw new System.NotImplementedException();
    }

    public override JoyState inputJoyBtnA(JoyState nowJoyState)
    {
        Debug.Log("이건 아이템템템플러! 압도덕인 힘으로!");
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
                MovePoint.instens.outLineActionCall();
                break;
        }
        // The state is returned unchanged; MoveBox and RotateBox presses do nothing here.
        return nowJoyState;
    }

    public override JoyState inputJoyBtnB(JoyState nowJoyState)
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
                // In a holding state, B locks joystick movement and re-checks the joystick state
                // against the player's transform.
                MovePoint.instens.joyMoveLockOn();
                MovePoint.instens.joyCheckState(GameManager.instens.getPlayerTran());
                break;
        }
        return nowJoyState;
    }
}
