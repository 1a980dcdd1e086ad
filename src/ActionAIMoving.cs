/*
 * Moves a navigation agent toward a target transform when the action fires, then either continues
 * the action chain at once or waits for the agent to arrive. action() first fills a missing target
 * from GameManager and a missing mover from MovePoint. It then sends the move in one of three
 * ways, depending on which components the mover carries. With arrival checking on, a coroutine
 * measures the distance every frame and calls the base action only once it drops below checkRange.
 * checkStop, actionStop and reset end that wait by clearing isChecking, and setTarget,
 * targetChange, setMover and playerChange swap the target or mover before the next call.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("ActionSolid/ActionAIMoving")]
public class ActionAIMoving : ActionEvent
{
    [SerializeField, Tooltip("이동 목적지")]
    private Transform targetPoint = null;
    [SerializeField, Tooltip("이동 대상")]
    private NavAgent mover = null;
    private Transform moverTran = null;
    [SerializeField, Tooltip("타겟에 도착 확인이 필요한경우 체크")]
    private bool arriveCheck = false;
    [SerializeField]
    private bool isSynkY;
    [SerializeField]
    private bool isDontMoveChecker;
    [SerializeField]
    private bool isSetTarget;
    /// <summary>
    /// With isSynkY on, the check ignores height, so this range is a horizontal distance.
    /// </summary>
    [SerializeField, Tooltip("도착체크시 거리 정확도\ndefualt 0.35")]
    private float checkRange = 0.35f;
    [SerializeField]
    private bool isChecking;
    [SerializeField]
    private EventObject eventObj;
    private Coroutine coroutine;


    public void setEventGimmick(EventObject eventObj)
    {
        this.eventObj = eventObj;
    }

    public override void action()
    {
        // Stops the arrival loop of a previous call, so repeated calls never run two checkers
        // against the same fields.
        if (coroutine != null)
        {
            StopCoroutine(coroutine);
            coroutine = null;
        }

        // A null target falls back to the player transform, and this assignment stays in place for
        // every later call.
        if (targetPoint == null)
        {
            targetPoint = GameManager.instens.getPlayerTran();   
        }
        
        // The player's NavAgent becomes the mover only while MovePoint reports the Ride state;
        // otherwise mover stays null and the call only logs a message.
        if (mover == null && MovePoint.instens.getPointState() == PointState.Ride)
        {
            mover = MovePoint.instens.getPlayer().GetComponent<NavAgent>();
        }

        if (mover)
        {
            if (isSetTarget && mover.GetComponent<ITargetChanger>() != null)
            {
                mover.GetComponent<ITargetChanger>().setTargetTran(targetPoint);
            }

            // The component checks run in order: RideParent first, then I_PlayableSet, then a
            // plain NavAgent destination. A mover carrying both of the first two takes the ride
            // route.
            if (mover.GetComponent<RideParent>() != null)
            {
                //라이드에 타고 있는 상태
                Debug.Log("라이드형 이동");

                mover.GetComponent<RideParent>().SetDestination(targetPoint.position);

            }
            else if(mover.GetComponent<I_PlayableSet>() != null)
            {
                // This route passes the target transform itself to MovePoint, not a copied
                // position.
                MovePoint.instens.setMovingPointEnforcement(targetPoint);
            }
            else
            {
                Debug.Log("강제형 이동");
                mover.SetDestination(targetPoint.position);
            }

            // Without arriveCheck the chain continues in the same frame, while the agent is still
            // on its way.
            if (arriveCheck)
            {
                if (!isDontMoveChecker)
                {
                    // When MovePoint invokes moveCheck, checkStop clears isChecking, so the loop
                    // ends and the base action is never reached on this path.
                    MovePoint.instens.moveCheck += checkStop;
                }

                isChecking = true;
                // The handle is kept so the next action() can stop this loop.
                coroutine = StartCoroutine(arriveChecker());
            }
            else
            {
                base.action();
            }
        }
        else
        {
            Debug.Log("이동체가 없어 저리가");
        }
    }



    public void setTarget(Transform changeTran, bool arrive, bool isSynkY = true)
    {
        targetPoint = changeTran;
        arriveCheck = arrive;
        this.isSynkY = isSynkY;

    }
    public void setArrive(bool check)
    {
        arriveCheck = check;
    }
    public bool isCheckArrive()
    {
        // True only while an arrival loop is running and arrival checking is still enabled.
        return isChecking && arriveCheck;
    }
    public override void targetChange(Transform target)
    {
        targetPoint = target;
    }
    public void setMover(RideParent ride)
    {
        NavAgent agent = ride.GetComponent<NavAgent>();
        if (agent)
        {
            mover = agent;
        }
        else
        {
            Debug.Log("전달해주신 타겟은 NavAgent가 없습니다" + ride.name);
        }
    }

    public override void playerChange(Transform target)
    {
        NavAgent agent = target.GetComponent<NavAgent>();
        if (agent)
        {
            mover = agent;
        }
        else
        {
            Debug.Log("전달해주신 타겟은 NavAgent가 없습니다" + target.name);
        }
    }

    /// <summary>
    /// The target position is captured once when the loop starts, so later movement of the target
    /// transform is ignored. Example with isSynkY: target (5,0,5) and mover at (5,2,5.2) gives a
    /// distance of 0.2, which is under 0.35, so the mover has arrived. Without isSynkY the distance
    /// is about 2.01 and the loop keeps waiting.
    /// </summary>
    IEnumerator arriveChecker()
    {
        WaitForEndOfFrame wait = new WaitForEndOfFrame();
        Vector3 targetTranVector = targetPoint.position;

        while (isChecking)
        {
            if (isSynkY)
            {
                targetTranVector.y = mover.transform.position.y;
            }

            float dis = solidTooth.absFloat(Vector3.Distance(targetTranVector, mover.transform.position));

            // On arrival the flag is cleared first, then the chain continues, then the optional
            // event object is switched on.
            if (dis < checkRange)
            {
                isChecking = false;
                base.action();
                if(eventObj != null)
                {
                    eventObj.eventTriggerSettingON();
                }
                break;
            }

            yield return wait;
        }
    }

    public void checkStop()
    {
        // With isDontMoveChecker set, this returns before clearing isChecking. That is why
        // actionStop clears the flag itself before calling here.
        if (isDontMoveChecker)
        {
            return;
        }

        // Removing a handler that was never added leaves the delegate unchanged, so calling this
        // twice is harmless.
        MovePoint.instens.moveCheck -= checkStop;
        isChecking = false;
    }

    public override void actionStop()
    {
        isChecking = false;
        checkStop();
    }

    /// <summary>
    /// The flag is cleared but checkStop is not called, so a moveCheck subscription stays in place.
    /// </summary>
    public override void reset()
    {
        isChecking = false;
        base.reset();
    }
}
