/*
 * After the button sound, unloads the current scene through GameManager when an instance exists.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class MainMenuPop_Confirm : GameStart_Button
{
    public override void ButtonClickUp()
    {
        base.ButtonClickUp();
        UISceneManager.instens.btnSoundCall();

        if (GameManager.instens != null)
            GameManager.instens.unloadThisScene();


    }

}
