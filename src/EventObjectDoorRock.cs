/*
 * A zone that reports the player entering and leaving: entry stores the PlayerCtrl and calls
 * gimmickAction, and exit calls gimmickEnd. When an earlier gimmick hands off through
 * nextGimmickReadyChild, a door hides its mesh and makes its collider a trigger so it can be
 * passed. A non-door does the opposite, showing the mesh and making the collider solid.
 */
using UnityEngine;


public class EventObjectDoorRock : EventObject
{

    [SerializeField] bool isDoor;
    [SerializeField] DoorKind doorKind;

    private void OnTriggerEnter(Collider other)
    {
        // Only colliders tagged PLAYER count; other objects are ignored.
        if (other.tag == "PLAYER")
        {
            Debug.Log("플레이어가 들어옴");
            playerCtrl = other.GetComponent<PlayerCtrl>();
            storyManager.gimmickAction();
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "PLAYER")
        {
            Debug.Log("저놈! 나가버렸어!");
            storyManager.gimmickEnd();
        }
    }

    /// <summary>
    /// Needs a MeshRenderer and a MeshCollider on the same object.
    /// </summary>
    protected virtual void active()
    {
        GetComponent<MeshRenderer>().enabled = true;
        GetComponent<MeshCollider>().isTrigger = false;
        Debug.Log(" 매쉬 랜더러 활성화 > 콜라이더 트리거 OFF > 애니메이션 재생 ");
    }
    protected virtual void inactive()
    {
        GetComponent<MeshRenderer>().enabled = false;
        GetComponent<MeshCollider>().isTrigger = true;
        Debug.Log("애니메이션 재생> 매쉬 랜더러 비활성화 > 콜라이더 트리거 ON");
    }

    protected override void nextGimmickReadyChild(EventObject eventObject)
    {
        if(isDoor)
        {
            inactive();

        }
        else
        {
            active();
        }




    }

    /// <summary>
    /// The parameterless overload reports true, while the one taking an EventObject reports false.
    /// </summary>
    protected override bool endGimmickActionChild()
    {
        Debug.Log("이 기믹은 해당 구간을 사용하지 않습니다");
        return true;
    }

    protected override bool endGimmickActionChild(EventObject eventObject)
    {
        return false;
    }

    protected override void eventTriggerAction()
    {

    }

    public override void resetGimmic()
    {
    }

    public override void resetPlayerIK()
    {

    }
    void Start()
    {

    }


    // Update is called once per frame
    void Update()
    {

    }

    protected override void lookOnChild()
    {
        throw new System.NotImplementedException();
    }

    protected override void selectCancleChild()
    {
        throw new System.NotImplementedException();
    }
}
