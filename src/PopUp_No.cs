/*
 * Runs the GameStart_Button click-up handling, then writes a debug log message.
 */
using UnityEngine;

public class PopUp_No : GameStart_Button
{
    public override void ButtonClickUp()
    {
        base.ButtonClickUp();
        Debug.Log("아니요를 눌렀습니다.");
    }

}
