/*
 * Confirms the exit dialog by quitting the application after the base click handling.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Exit_Confirm : GameStart_Button {

    public override void ButtonClickUp()
	{
		base.ButtonClickUp();
        Application.Quit();

    }
}
