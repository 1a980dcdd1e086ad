using UnityEngine;

/// <summary>
/// The target of a thrown item. It either runs its ActionMoving first or turns straight to the
/// player.
/// </summary>
public class EventObjectNPC : EventObject, ThrowItem
{
    private EventObjectItem item;
    [SerializeField]
    private bool isMoving;
    [SerializeField]
    private ActionMoving moving;

    protected override void eventTriggerAction()
    {
        
    }

    /// <summary>
    /// 기믹 스스로 끝냈을 때 리셋함수, 레져트는 플레이어를 바꿨을 때 초기화 하고 싶을 때 사용
    /// </summary>
    public override void resetGimmic()
    {
    }
    /// <summary>
    /// 기믹 상호작용 종료 시 원래 상태로 복구시키는 함수
    /// </summary>
    public override void resetPlayerIK()
    {
    }

    protected override void lookOnChild()
    {
        // The item is set only by throwing, so the look-at must follow a throw.
        item.throwItem(this);
    }

    /// <summary>
    /// 다음 기믹이 확인되었을 때, 사전 작업
    /// </summary>
    /// <param name="eventObject"></param>
    protected override void nextGimmickReadyChild(EventObject eventObject)
    {
        
    }
    /// <summary>
    /// 다음 기믹으로 넘어가기 전 마감작업
    /// </summary>
    /// <returns></returns>
    protected override bool endGimmickActionChild()
    {
        return false;
    }
    /// <summary>
    /// 끝낸 기믹에서 연속성이 없는 다른 기믹으로 넘어가기 전 마감작업
    /// </summary>
    /// <param name="eventObject"></param>
    /// <returns></returns>
    protected override bool endGimmickActionChild(EventObject eventObject)
    {
        return false;
    }

    public void throwing(EventObjectItem gimmick)
    {
        // The player is taken from the thrown item, since an NPC may be reached without a direct
        // interaction.
        playerCtrl = gimmick.getPlayerCtrl(this);
        item = gimmick;
        // Stops MovePoint from following its object while the NPC handles the throw.
        MovePoint.instens.followObjStop(true);
        if (isMoving)
        {
            moving.action();
        }
        else
        {
            StartCoroutine(lookAtMe(playerCtrl.transform));
        }
    }

    /// <summary>
    /// Called once a moving reaction has finished, to run the look-at that throwing skipped.
    /// </summary>
    public void lookThrow()
    {
        StartCoroutine(lookAtMe(playerCtrl.transform));
    }

    public EventObject getEventObject()
    {
        return this;
    }

    protected override void selectCancleChild()
    {
    }
}
