/*
 * Sends the player to targetTran through the MovePoint singleton, using either the normal or the
 * enforced move. When arriveCheck is set, a coroutine polls the distance each physics step and
 * holds back the next action until the player is within checkRange. On arrival it stops following,
 * can snap the player exactly onto the target, can unlock input and can trigger eventObj.
 * checkStop is subscribed to MovePoint.moveCheck for as long as the check or the speed reduction
 * is active. It cancels the coroutine, and it is the only place that removes the subscription and
 * the reduction when the coroutine is stopped early.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;


[AddComponentMenu("ActionSolid/ActionMoving")]
public class ActionMoving : ActionEvent
{
    [SerializeField]
    public GameObjectParent outlineParent;

    [SerializeField]
    [Tooltip("이동 목적지")]
    Transform targetTran;

    [SerializeField]
    [Tooltip("타겟에 도착 확인이 필요한경우 체크")]
    bool arriveCheck;

    [SerializeField]
    [Tooltip("이동을 강제해야할 경우")]
    bool isEnforcemen;

    [SerializeField]
    [Tooltip("이동하는 동안 입력 잠금\n반드시 이동체크와 같이 사용할것")]
    private bool isMovingStartLockOn;

    [SerializeField]
    [Tooltip("이동하는 동안 입력 잠금\n반드시 이동체크와 같이 사용할것")]
    private bool isMovingEndLockOff;

    [SerializeField]
    [Tooltip("도착체크시 거리 정확도\ndefualt 0.35")]
    private float checkRange = 0.35f;

    [SerializeField]
    [Tooltip("높이 동기화")]
    private bool syncY;

    [SerializeField]
    private bool isNotPosSet;

    [SerializeField]
    [Tooltip("이동중 속도 조절\n스피드 감소를 위해 이동위치 도착체크를 꼭 해야함")]
    SpeedReduction speedDelay;

    Coroutine coroutine;

    /// <summary>
    /// True while arriveChing is polling; clearing it ends the loop at its next pass, and the loop
    /// then runs its cleanup.
    /// </summary>
    bool isChecking;

    Transform playerTran;

    [SerializeField]
    EventObject eventObj;

    public override void action()
    {
        


        // A second call during a running check first cancels it through checkStop, so two polling
        // coroutines never run at once.
        if (isChecking)
        {
            Debug.Log("이미 실행중");
            checkStop();
        }

        if (isMovingStartLockOn)
        {
            MovePoint.instens.inputLockOn();
        }

        if (!isEnforcemen)
        {
            MovePoint.instens.setMovingPoint(targetTran);
        }
        else
        {
            MovePoint.instens.setMovingPointEnforcement(targetTran);
        }

        // The player is cached and refreshed whenever MovePoint reports a different one, so a
        // player swap between calls is followed.
        if (playerTran == null || playerTran != MovePoint.instens.getPlayer())
        {
            playerTran = MovePoint.instens.getPlayer();
            Debug.Log("플레이어 네임" + playerTran.name);
        }


        // With a speed reduction but no arriveCheck, no coroutine starts, so this handler and the
        // reduction are removed only if checkStop itself is invoked.
        if ((speedDelay != null && speedDelay.reductionSpeed != 0) || arriveCheck)
            MovePoint.instens.moveCheck += new MovePoint.moveChecking(checkStop);

        if (speedDelay != null && speedDelay.reductionSpeed != 0)
            playerTran.GetComponent<PlayerCtrl>().reductionSpeedAdd(speedDelay);

        // With arriveCheck the chain waits for reachAfter on arrival; without it the next action
        // runs immediately.
        if (arriveCheck)
        {
            if (outlineParent != null && outlineParent.outLineRenderer != null && outlineParent.outLineRenderer.Length > 0)
            {
                MovePoint.instens.setOutLine(outlineParent.outLineRenderer);
            }

            Debug.Log("추격을 시작해볼까");
            isChecking = true;
            coroutine = StartCoroutine(arriveChing());
        }
        else
        {
            Debug.Log("추격 안할꺼얌");
            base.action();
        }

    }
    IEnumerator arriveChing()
    {

        while (isChecking)
        {
            Vector3 targetPos = targetTran.position;
            // syncY copies the player's height into the target so only horizontal distance counts,
            // e.g. target (0,5,0) and player (0,0,0.2) give 0.2, which is under 0.35.
            if (syncY)
                targetPos.y = playerTran.position.y;


            float dis = solidTooth.absFloat(Vector3.Distance(targetPos, playerTran.position));
            if (dis < checkRange)
            {
                MovePoint.instens.followObjStop(false);
                // Stop following, then give the stop 0.05 s to settle before snapping.
                yield return new WaitForSeconds(0.05f); //멈출때 시간차 기다리기

                if (!isNotPosSet)
                {
                    // Snap: a 0.02 s tween starts toward the target at the player's height, then
                    // after 0.05 s it is paused and the position is set directly, so the end point
                    // is exact whatever the tween reached.
                    Vector3 rePos = targetTran.position;
                    rePos.y = playerTran.position.y;

                    var t=playerTran.DOMove(rePos, 0.02f).SetEase(Ease.Linear);
                    // The earlier lock state is remembered so this block releases only a lock it
                    // added itself.
                    bool isMoveLock = MovePoint.instens.getMoveLockCheck();
                    MovePoint.instens.inputLockOn();
                    yield return new WaitForSeconds(0.05f);
                    t.Pause();
                    

                    playerTran.position = rePos;

                    if (!isMoveLock)
                        MovePoint.instens.inputLockOff();

                }

                if (isMovingEndLockOff)
                    MovePoint.instens.inputLockOff();

                if (eventObj != null)
                eventObj.eventTriggerSettingON();

                reachAfter();
                break;
            }



            yield return new WaitForFixedUpdate();
        }

        // Reached after the break or after isChecking is cleared. Removing a new delegate instance
        // works because C# delegates compare by target and method.
        isChecking = false;
        MovePoint.instens.moveCheck -= new MovePoint.moveChecking(checkStop);//도착 체크시 에이전트정지 콜백 삭제
        if (playerTran)
            if (playerTran.GetComponent<PlayerCtrl>() != null)
                playerTran.GetComponent<PlayerCtrl>().reductionSpeedRemove(speedDelay);
    }

    /// <summary>
    /// Clearing the flag lets a running poll exit on its next pass and run its own cleanup.
    /// </summary>
    public override void reset()
    {
        isChecking = false;

        base.reset();
    }

    /// <summary>
    /// StopCoroutine skips the coroutine's cleanup, so the unsubscribe and the reduction removal
    /// are done here instead, the latter only when reductionSpeed is positive.
    /// </summary>
    public void checkStop()
    {
        MovePoint.instens.moveCheck -= new MovePoint.moveChecking(checkStop);//도착 체크 정지
        isChecking = false;


        if (coroutine != null)
            StopCoroutine(coroutine);

        if (speedDelay != null && speedDelay.reductionSpeed > 0)
            playerTran.GetComponent<PlayerCtrl>().reductionSpeedRemove(speedDelay);
    }

    /// <summary>
    /// Keeps the current enforcement mode and speed reduction.
    /// </summary>
    public void setTarget(Transform changeTran, bool arrive)
    {
        setTarget(changeTran, arrive, isEnforcemen, speedDelay);
    }

    public void setTarget(Transform changeTran, bool arrive, bool isEnforcemen,SpeedReduction speeder = null)
    {
        targetTran = changeTran;
        arriveCheck = arrive;
        this.isEnforcemen = isEnforcemen;

        // A null speeder leaves the existing speedDelay in place.
        if (speeder != null)
            speedDelay = speeder;

    }

    public void setEventGimmick(EventObject eventObj)
    {
        this.eventObj = eventObj;
    }


    void reachAfter()//도착 후에 실행
    {
        base.action();
    }
}
