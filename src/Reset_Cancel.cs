/*
 * Cancels the reset dialog by closing its parent panel.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Reset_Cancel : GameStart_Button {
    public override void ButtonClickUp()
	{
		base.ButtonClickUp();
        _MainMenuSetting.CloseSelf(this.gameObject.transform.parent.gameObject);
    }
}
