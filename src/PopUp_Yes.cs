/*
 * Runs the GameStart_Button click-up handling, then writes a debug log message.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PopUp_Yes : GameStart_Button
{
    public override void ButtonClickUp()
    {
        base.ButtonClickUp();
        Debug.Log("예를 눌렀습니다.");
    }

}
