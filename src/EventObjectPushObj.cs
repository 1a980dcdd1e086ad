using UnityEngine;

/// <summary>
/// A gimmick whose interaction only turns it to face the player. Every other step is empty and
/// returns false.
/// </summary>
public class EventObjectPushObj : EventObject {
    protected override void eventTriggerAction()
    {
        // lookAtMe then leads on to lookOnChild, which does nothing here.
        StartCoroutine(lookAtMe(playerCtrl.transform));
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

    protected override void selectCancleChild()
    {
    }
}
