/*
 * Continues the action chain only in Play mode; outside it, the action only logs a message.
 */
using UnityEngine;

public class ActionCheckPlaying : ActionEvent
{
    public override void action()
    {
        if (Application.isPlaying)
        {
            base.action();
        }
        else
        {
            Debug.Log("게임이 실행중이지 않습니다");
        }
    }
}
