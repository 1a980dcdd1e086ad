/*
 * Turns a player transform to face targetTran, either with a DOTween look-at or with a per-frame
 * rotation at rotateSpeed. The rotation can end early through checkStop or actionStop. The
 * coroutine always ends by setting a pure yaw toward the target, then releases the lock or the
 * moveCheck subscription it took. With nextActionWait it continues the chain afterward; without
 * it, the chain continues as soon as the rotation starts.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

[AddComponentMenu("ActionSolid/ActionPlayerLookAt")]
public class ActionPlayerLookAt : ActionEvent
{

    [SerializeField]
    [Tooltip("바라보는 방향")]
    Transform targetTran;

    [SerializeField]
    [Tooltip("회전하는 타겟")]
    Transform playerTran;

    [SerializeField]
    bool isPlayerHold;


    [SerializeField]
    private bool isMoveStop;

    [SerializeField]
    private bool isRotateMoveLockOn;

    [SerializeField]
    private bool isRotateMoveLockOff;


    [SerializeField]
    [Tooltip("이동을 강제해야할 경우")]
    bool isEnforcemen;

    [SerializeField]
    private bool onlyY = true;

    [SerializeField]
    private float rotateSpeed;

    [SerializeField]
    private bool isSpeedChanger;

    [SerializeField]
    private ChangerFloat rotateSpeedChanger;

    [SerializeField]
    private bool isTween;

    [SerializeField]
    [Tooltip("Tween옵션 이동하는 타겟에 맞춰 바라보기")]
    private bool isRealPos;

    [SerializeField]
    DoTweenSet tweenerSet;

    [SerializeField]
    bool nextActionWait =true;


    private Tweener tweener;
    /// <summary>
    /// Cleared by checkStop or actionStop to end the per-frame rotation loop early.
    /// </summary>
    bool isChecking = true;

    [SerializeField]
    private bool isDebug;

    void init()
    {
        // Unless isPlayerHold is set, an empty transform or one that has a PlayerCtrl is replaced
        // by the current player, so an assigned non-player object is kept.
        if (!isPlayerHold)
            if (playerTran == null || playerTran.GetComponent<PlayerCtrl>() != null)
                if (playerTran != GameManager.instens.getPlayerTran())
                    playerTran = GameManager.instens.getPlayerTran();

        if (targetTran == null)
            targetTran = GameManager.instens.getPlayerTran();


    }
    public override void action()
    {
        init();

        // Facing itself is refused, and the chain does not continue.
        if (playerTran == targetTran)
        {
            Debug.Log("타겟과 플레이어가 같음");
            return;
        }



        StartCoroutine(rotateStart());

        if (!nextActionWait)
            base.action();
    }

    IEnumerator rotateStart()
    {

        if (isRotateMoveLockOn)
            MovePoint.instens.inputLockOn();

        // Either following stops outright, or, unless enforced, a moveCheck raise ends the
        // rotation through checkStop.
        if (isMoveStop)
            MovePoint.instens.followObjStop(true);
        else if (!isEnforcemen)
            MovePoint.instens.moveCheck += new MovePoint.moveChecking(checkStop);

        if (isTween)
        {
            // The look point is flattened to the player's height so the turn is about the Y axis
            // only.
            Vector3 lookPos = targetTran.position;
            lookPos.y = playerTran.position.y;

            // When this call returns false, the tween is skipped and the player is turned directly
            // below.
            isChecking = solidTooth.rotateTargetRotate(lookPos, playerTran, 100);
            if (isChecking)
            {
                if (isRealPos)
                {
                    // The tween is paused and stepped by hand with Goto each frame, with its end
                    // value retargeted to the target's current position so the turn tracks a
                    // moving target. The loop ends after delayTime, or early when actionStop nulls
                    // the tweener.
                    tweener = playerTran.DOLookAt(lookPos, tweenerSet.delayTime).SetEase(tweenerSet.ease);
                    tweener.Pause();

                    WaitForEndOfFrame wait = new WaitForEndOfFrame();
                    float timer = 0;
                    while (timer < tweenerSet.delayTime)
                    {
                        tweener.Goto(timer);
                        yield return wait;
                        if (tweener == null)
                            break;
                        lookPos = targetTran.position;
                        lookPos.y = playerTran.position.y;
                        tweener.ChangeEndValue(lookPos).Pause();

                        timer += Time.deltaTime;
                    }

                }
                else
                {
                    playerTran.DOLookAt(lookPos, tweenerSet.delayTime).SetEase(tweenerSet.ease);
                    yield return new WaitForSeconds(tweenerSet.delayTime);
                }
            }
            // The final LookAt removes any leftover error from the tween or an early stop.
            tweener = null;
            playerTran.LookAt(lookPos);
        
        }
        else
        {

            // Loops until rotateTargetRotate returns false or a stop clears the flag; resetting
            // the flag here cancels any earlier clearing.
            isChecking = true;

            float time = 0;
            while (isChecking)
            {
                if (isSpeedChanger)
                {
                    // The speed is read from the changer as a function of the elapsed time.
                    rotateSpeed = rotateSpeedChanger.changeValue(time);
                    time += Time.deltaTime;

                    if (isDebug)
                        Debug.Log("시간 " + time + " 회전 속도" + rotateSpeed);
                }


                isChecking = solidTooth.rotateTargetRotate(targetTran, playerTran, rotateSpeed);

                if (isDebug)
                    Debug.Log("플레이어 바라보기 지속  " + isChecking);

                yield return new WaitForEndOfFrame();
            }


        }

        // The yaw comes from the horizontal direction, with pitch and roll zeroed, e.g. dir
        // (1,0,1) gives Atan2(1,1) = 45°.
        Vector3 dir = targetTran.position - playerTran.position;
        float angle = Mathf.Atan2(dir.x, dir.z) * Mathf.Rad2Deg;
        playerTran.eulerAngles = new Vector3(0, angle, 0);

        // The branches mirror the lock and subscribe choices made at the start, though on
        // different flags.
        if(isRotateMoveLockOff)
            MovePoint.instens.inputLockOff();
        else if (!isEnforcemen)
            MovePoint.instens.moveCheck -= new MovePoint.moveChecking(checkStop);


        if (isDebug)
            Debug.Log("전부 다 바라봤어요" + targetTran.name);
        //다음 액션 실행
        if (nextActionWait)
            reachAfter();
    }

    public void checkStop()
    {
        // Calls after the rotation has already ended are ignored.
        if (!isChecking)
            return;

        MovePoint.instens.moveCheck -= new MovePoint.moveChecking(checkStop);
        isChecking = false;
    }

    /// <summary>
    /// Ends the rotation early without unsubscribing; the coroutine still runs its final facing
    /// step and, with nextActionWait, continues the chain.
    /// </summary>
    public override void actionStop()
    {
        isChecking = false;

        if (tweener != null)
        {
            tweener.Pause();
            tweener = null;
        }
    }

    void reachAfter()//도착 후에 실행
    {
        base.action();
    }
}
