/*
 * Cancel button of the exit dialog: closes the parent panel through _MainMenuSetting, then runs
 * the optional inspector-assigned ActionEvent.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Exit_Cancel : GameStart_Button {
    [SerializeField]
    private ActionEvent action;

    public override void ButtonClickUp()
	{
		base.ButtonClickUp();
        _MainMenuSetting.CloseSelf(this.gameObject.transform.parent.gameObject);

        if (action != null)
            action.action();

    }
}
