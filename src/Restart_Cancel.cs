/*
 * Closes the restart pop-up through InGameUIController after playing the button sound.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Restart_Cancel : GameStart_Button
{
    public GameObject _InGameUIController;

    public override void ButtonClickUp()
    {
        base.ButtonClickUp();
        UISceneManager.instens.btnSoundCall();
        _InGameUIController.GetComponent<InGameUIController>().RestartOff();
    }
}
