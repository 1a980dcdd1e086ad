/*
 * Cancels the language choice: plays the button sound, has LanguageSet revert, closes the parent
 * panel and shows menuCloseBtn again.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Language_Cancel : GameStart_Button {
    public LanguageSet _LanguageSet;
    public GameObject menuCloseBtn;


	public override void ButtonClickUp()
	{
		base.ButtonClickUp();
        UISceneManager.instens.btnSoundCall();
        this._LanguageSet.CancelLanguage();
        _MainMenuSetting.CloseSelf(this.gameObject.transform.parent.gameObject);
        menuCloseBtn.SetActive(true);
    }
}
