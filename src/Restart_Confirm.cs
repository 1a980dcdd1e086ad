/*
 * Reloads the current stage, UISceneManager.instens.ThisStage, through GameManager after the
 * button sound; without a GameManager instance nothing loads.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Restart_Confirm : GameStart_Button
{
    public GameObject _InGameUIController;

    public override void ButtonClickUp()
    {
        base.ButtonClickUp();
        UISceneManager.instens.btnSoundCall();
        if (GameManager.instens != null)
            GameManager.instens.loding_Scene(UISceneManager.instens.ThisStage);
    }
}
