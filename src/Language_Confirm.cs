/*
 * Confirms the language choice: plays the button sound, has LanguageSet apply it, closes the
 * parent panel and shows menuCloseBtn again.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Language_Confirm : GameStart_Button {
    public LanguageSet _LanguageSet;
    public GameObject menuCloseBtn;

    public override void ButtonClickUp()
	{
		base.ButtonClickUp();

        UISceneManager.instens.btnSoundCall();
         this._LanguageSet.GetComponent<LanguageSet>().ConfirmLanguage();
        _MainMenuSetting.CloseSelf(this.gameObject.transform.parent.gameObject);
        menuCloseBtn.SetActive(true);

    }
}
