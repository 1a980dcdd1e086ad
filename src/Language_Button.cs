/*
 * Language selection button: press, normal state and release all show the selected sprite with
 * black text, and release also applies its Language through LanguageSet and records itself as
 * LanguageSet.CurrentButton. BeforeButtonUp restores the idle look. Every handler does nothing
 * while isBlock is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class Language_Button : GameStart_Button,I_Init
    {
	[SerializeField]
	LanguageSet LanguageSet;
    public Language ButtonNumber;

	public void init(){
		base.init();
		// Caches this object's Image after base.init; every sprite change below uses it.
		thisImage = this.GetComponent<Image>();
	}

    public override void ButtonClickDown()
    {
        if (isBlock)
        {
            return;
        }
        thisImage.sprite = ButtonImage[1];
		ButtonText.color = Color.black;
        Debug.LogFormat("Down {0}",this.gameObject.name);
    }

    public override void ButtonClickNormal()
    {
        if (isBlock)
        {
            return;
        }

			thisImage.sprite = ButtonImage[1];
			ButtonText.color = Color.black;

          Debug.LogFormat("Normal {0}", this.gameObject.name);
    }



    public override void ButtonClickUp()
    {
        if (isBlock)
        {
            return;
        }
		LanguageSet.SetLanguage(ButtonNumber);
        LanguageSet.CurrentButton = this.gameObject;
        UISceneManager.instens.btnSoundCall();
			thisImage.sprite = ButtonImage[1];
			ButtonText.color = Color.black;
        Debug.LogFormat("Up {0}", this.gameObject.name);
    }
    public void BeforeButtonUp()
    {
        if (isBlock)
        {
            return;
        }
        
        Debug.Log("여기인가"+ this.gameObject.name);
        // Undoes the selected look with the idle sprite and white text.
        thisImage.sprite = ButtonImage[0];
        ButtonText.color = Color.white;
    }

    public void CancelImage(){
        if (isBlock)
        {
            return;
        }
			thisImage.sprite = ButtonImage[1];
			ButtonText.color = Color.black;
    }
}
