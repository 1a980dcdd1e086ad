/*
 * Confirms the reset dialog by asking UISceneManager to reset play data.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Reset_Confirm : GameStart_Button {
    public override void ButtonClickUp()
    {
        base.ButtonClickUp();
        UISceneManager.instens.resetPlayData();
    }
}
