/*
 * Gate that fires once per arming. While isDoor is true, a PLAYER-tagged collider leaving is
 * recorded, this collider is disabled, the gate is disarmed and the action runs. Start and
 * resetTrigger arm it from setDoorIs, and resetTrigger also re-enables the collider. Other
 * gimmicks read the recorded player by passing this transform to getPlayerTrans or getPlayerCtrl.
 */
using UnityEngine;

public class EventTriggerGate : EventTrigger, GetPlayerTran
{
    private GameObject player;
    [SerializeField]private bool setDoorIs;
    private bool isDoor;
    [SerializeField]private StageState stage;
    [SerializeField]
    private ActionEvent action;

    protected void OnTriggerStay(Collider other)
    {
    }
    protected void OnTriggerExit(Collider other)
    {
        if (isDoor && other.tag == "PLAYER")
        {
            player = other.gameObject;
            // Both branches disable the collider and disarm before running the action; only the
            // playerDragReset branch first checks that an action is assigned.
            switch (stage)
            {
                case StageState.playerDragReset:
                    Debug.Log("플레이어 애니메이션 재생");
                    GetComponent<Collider>().enabled = false;
                    isDoor = false;
                    if(action != null)
                        action.action();
                    break;
                default:
                    GetComponent<Collider>().enabled = false;
                    isDoor = false;
                    action.action();
                    break;
            }
        }
    }

    /// <summary>
    /// The player is recorded only in OnTriggerExit, so this and getPlayerTrans depend on an
    /// earlier armed exit.
    /// </summary>
    internal PlayerCtrl getPlayerCtrl(Transform tran)
    {
        if(tran == transform)
        {
            return player.GetComponent<PlayerCtrl>();
        }
        return null;
    }

    public override void resetTrigger()
    {
        isDoor = setDoorIs;
        GetComponent<Collider>().enabled = true;
    }

    private void playerDragReset()
    {
        player.GetComponent<Rigidbody>().drag = 0f;
    }

    public override void closeTrigger()
    {
        isDoor = false;
    }

    void Start()
    {
        isDoor = setDoorIs;
    }

    public Transform getPlayerTrans(Transform gimmick)
    {
        if (transform == gimmick)
        {
            return player.transform;
        }
        // A request from any other transform is logged and answered with null.
        Debug.Log("해당 이벤트 기믹에서 요청한것이 아님");
        return null;
    }
}
