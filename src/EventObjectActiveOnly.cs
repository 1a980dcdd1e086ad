/*
 * Gimmick that only uses the base select, move and story-manager flow; every subclass hook does
 * nothing.
 */
using UnityEngine;

public class EventObjectActiveOnly : EventObject
{
    #region Default Method

    #endregion
    #region Custom Method     //기믹 구현 메서드   
    protected override void eventTriggerAction()
    {
       
    }

    public override void resetGimmic()
    {
    }

    public override void resetPlayerIK()
    {
    }

    protected override void lookOnChild()
    {
    }

    protected override void nextGimmickReadyChild(EventObject eventObject)
    {
    }

    /// <summary>
    /// Both end overrides return false, so endGimmicAction never releases player locks for this
    /// gimmick but still calls gimmickEnd.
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
    #endregion

}
