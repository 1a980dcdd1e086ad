/*
 * Leaves stage selection by activating the MainMenu object after the base click handling.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class StageToMainMenuButton : GameStart_Button {
    public GameObject MainMenu;
    public GameObject login;

    public override void ButtonClickUp()
    {
        base.ButtonClickUp();
        MainMenu.SetActive(true);
    }
}
