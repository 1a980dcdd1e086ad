/*
 * Lets a rider cut a stack of blocks in stages. When the box is triggered while mounted, a
 * coroutine turns the rider in place toward this object, then tells a scorpion rider to cut and
 * sets isCutOn; on foot, lookAtMe is used instead. While isCutOn holds, each new NPC entering the
 * trigger knocks loose the next rigidbody of cutRigids, and the last one disables the collider and
 * fires the story action. tuch aims ik_Pivot and then either starts the AI mover or returns a
 * position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Rewired;

public class EventObjectCut : EventObject , ScorpionGimmick , RiderModel
{
    [SerializeField]
    RideParent rideCtrl;
    [SerializeField]
    [Tooltip("컷 블럭 단\n위에서 부터 순서대로 넣어야함")]
    Rigidbody[] cutRigids;
    /// <summary>
    /// Index of the next block to release; it only grows, by one for each distinct NPC collider.
    /// </summary>
    int cutRigidCount;

    [SerializeField]
    [Tooltip("컷팅을 시작합시다")]
    bool isCutOn;

    [SerializeField]
    bool isSynkY;

    [SerializeField]
    ActionAIMoving aiMover;

    /// <summary>
    /// Colliders that have already released a block, so an NPC that stays or re-enters counts only
    /// once.
    /// </summary>
    List<Collider> useColl = new List<Collider>();

    private void Awake()
    {
        base.Awake();
        // base.Awake runs first, before trigger is read. An AI mover added here targets the
        // trigger's transform.
        if(!aiMover)
        {
            aiMover = this.gameObject.AddComponent<ActionAIMoving>();
            aiMover.setTarget(trigger.transform, true, isSynkY);
            aiMover.setEventGimmick(this);
        }
    }

    protected override void eventTriggerAction()
    {
        if (isCutOn)
        {
            Debug.Log("이미 잘린것");
            return;
        }
        // States that are not listed start nothing.
        switch (MovePoint.instens.getPointState())
        {
            case PointState.Player:
            case PointState.MoveGimmick:
            case PointState.ButtonGimmick:
            case PointState.RotateGimmick:
            case PointState.ItemGimmick:
                StartCoroutine(lookAtMe(playerCtrl.transform));
                break;
            case PointState.Ride:
                if (!rideCtrl)
                {
                    rideCtrl = MovePoint.instens.getPlayer().GetComponent<RideParent>();
                }
                StartCoroutine(lookatMeRider(rideCtrl.transform));
                break;
        }
    }

    public void setRiderPlayer(PlayerCtrl playerCtrl)
    {
        this.playerCtrl = playerCtrl;
    }

    IEnumerator lookatMeRider(Transform rideTran)
    {
        MovePoint.instens.inputLockOn();
        MovePoint.instens.followObjStop(false);

        RideParent rider = rideCtrl;


        Vector3 dic = this.transform.position - rideTran.position;
        float angleStemp = 0;
        float forward = 0;
        float angle = 0;

        // The sign of the world-space angle picks a branch, and both branches run the same loop.
        // An exact zero skips turning altogether.
        float maxAngle = Mathf.Atan2(dic.z, dic.x) * Mathf.Rad2Deg;


        //오른쪽 회전
        if (maxAngle > 0)
        {

            // forward starts at 0, so the loop runs at least once. It ends when the normalized
            // local z reaches 0.9, the cosine of about 25.8 degrees, so the rider stops roughly
            // facing this object.
            while (forward < 0.9f)
            {


                dic = rideTran.InverseTransformPoint(this.transform.position);
                dic = dic.normalized;
                forward = dic.z;
                // This is the signed yaw in radians from the rider's forward to this object,
                // scaled by 8 for rotationInPlace. For example, a target straight to the right
                // gives dic (1,0,0), angle 1.571 and an input of about 12.57.
                angle = Mathf.Atan2(dic.x, dic.z);
                angleStemp -= rider.rotationInPlace(angle * 8f, forward);
                yield return new WaitForEndOfFrame();
            }
        }
        //왼쪽회전

        else if (maxAngle < 0)
        {
            while (forward < 0.9f)
            { 
                dic = rideTran.InverseTransformPoint(this.transform.position);
                dic = dic.normalized;
                forward = dic.z;
                angle = Mathf.Atan2(dic.x, dic.z);
                angleStemp -= rider.rotationInPlace(angle * 8f, forward);
                yield return new WaitForEndOfFrame();
            }
        }
        //그 외에 뭔가 나온것(예외)
        else
        {
            Debug.Log("이것은 음수도 양수도 아니여! 0이지");
        }

        if(!lookMovePointLock)
        {
            MovePoint.instens.inputLockOff();
        }
        lookOnRider();
        //nextGimmickObj가 있다면
        if (nextGimmick != null)
        {
            nextGimmick.nextGimmickReady(this);
        }

        Debug.Log("바라보기 끝");
        // Set last, so cuts only start counting after the turn and the hand-off are done.
        isCutOn = true;
    }

    public override void resetGimmic()
    {
        throw new System.NotImplementedException();
    }

    public override void resetPlayerIK()
    {
        throw new System.NotImplementedException();
    }

    void lookOnRider()
    {

        RiderType riderType = rideCtrl.rideType;
        switch(riderType)
        {
            case RiderType.Scorpion:
                rideCtrl.cutting();
                Debug.Log("선인장을 잘라주세요");
                break;
        }

        storyManager.gimmickLookOn();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (useColl.IndexOf(other) == -1)
        {
            if(other.gameObject.tag == "NPC"&& isCutOn)
            {
                useColl.Add(other);
                Debug.Log("커트커트"+cutRigidCount);

                // Blocks are released from index 0 upward, the order the tooltip asks for. The
                // push of 1000 points along the direction from the NPC to the block.
                cutRigids[cutRigidCount].isKinematic = false;
                Vector3 sight = cutRigids[cutRigidCount].transform.position - other.transform.position;
                cutRigids[cutRigidCount].AddForce(sight.normalized * 1000);
                if (cutRigids[cutRigidCount].GetComponent<ActionWait>() != null)
                {
                    cutRigids[cutRigidCount].GetComponent<ActionWait>().action();
                }
                cutRigidCount++;
                //다썼으면
                if(cutRigidCount >= cutRigids.Length)
                {
                   
                    // With three blocks, the third distinct NPC ends the stage: isCutOn clears and
                    // the collider turns off, so no later entry reads past the end of the array.
                    isCutOn = false;
                    GetComponent<Collider>().enabled = false;
                    storyManager.gimmickAction();

                }
            }
        }
    }

    protected override void lookOnChild()
    {
        throw new System.NotImplementedException();
    }

    protected override void nextGimmickReadyChild(EventObject eventObject)
    {
        throw new System.NotImplementedException();
    }

    protected override bool endGimmickActionChild()
    {
        throw new System.NotImplementedException();
    }

    protected override bool endGimmickActionChild(EventObject eventObject)
    {
        throw new System.NotImplementedException();
    }

    protected override void selectCancleChild()
    {
        throw new System.NotImplementedException();
    }

    public Vector3 tuch(Transform target)
    {
        rideCtrl = target.GetComponent<RideParent>();
        // Yaws the pivot along the direction from target to pivot. With the pivot at (0,0,5) and
        // the target at the origin, the angle is 0.
        if (ik_Pivot != null)
        {
            Vector3 dic = ik_Pivot.position - target.position;
            float angle = Mathf.Atan2(dic.x, dic.z) * Mathf.Rad2Deg;
            ik_Pivot.eulerAngles = new Vector3(0, angle, 0);
        }

        EventTrigger eventTrigger = GetComponentInChildren<EventTrigger>();
        if (eventTrigger == null)
        {
            return Vector3.zero;
        }

        // Vector3.zero is returned both when there is no EventTrigger child and when the AI mover
        // takes over; only the remaining case returns the trigger's position.
        if (aiMover != null)
        {
            aiMover.setMover(MovePoint.instens.getRide());
            aiMover.action();
            return Vector3.zero;
        }

        Transform point = eventTrigger.transform;


        //방어 
        if (point == null)
        {
            Debug.Log("안전 장치 여기 들어올수가 없음");
            point = transform.GetChild(0);
        }

        return point.position;
    }

}
