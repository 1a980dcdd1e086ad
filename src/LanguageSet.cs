/*
 * Lets the player preview a language and then confirm or cancel it. Start reads the saved language
 * into both language fields and looks up its button, falling back to English. SetLanguage applies
 * a choice at once through the game data manager. ConfirmLanguage commits it and asks the main
 * menu object to reload its text, while CancelLanguage restores the previously confirmed language.
 */
using UnityEngine;
using UnityEngine.UI;

public class LanguageSet : MonoBehaviour {

    public GameObject MainMenuController;
    public GameObject MainMenuSetting;

    public TextLocalizing[] ui_Text;

    public GameObject CurrentButton;
    public GameObject ConfirmButton;

    public InGameUI _InGameUI { get { return UISceneManager.DataInGameUI; } }

    /// <summary>
    /// BeforeLanguage is the last confirmed language; AfterLanguage is the one currently previewed.
    /// </summary>
    private Language BeforeLanguage;
    private Language AfterLanguage;

    [SerializeField, Space(20)]
    LanguageGameObjectDictionary languageObjs = new LanguageGameObjectDictionary();



    void Start()
    {
        BeforeLanguage = UISceneManager.instens.GameDataManager().LanguageCode;
        AfterLanguage = BeforeLanguage;
        
        // A saved language without a button in languageObjs falls back to the English button.
        if(languageObjs.ContainsKey(BeforeLanguage))
        {
            CurrentButton = languageObjs[BeforeLanguage];
            ConfirmButton = languageObjs[BeforeLanguage];
        }
        else
        {
            CurrentButton = languageObjs[Language.ENG];
            ConfirmButton = languageObjs[Language.ENG];
        }





        TextLoading();
    }

    void OnEnable()
    {
        TextLoading();
    }

    void TextLoading()
    {
        ui_Text[0].setText(_InGameUI.dataArray[8]);
        ui_Text[1].setText(_InGameUI.dataArray[4]);
        ui_Text[2].setText(_InGameUI.dataArray[5]);
    }


    public void SetLanguage(Language LanguageNumber)
    {
        AfterLanguage = LanguageNumber;

        // Every button except the chosen one is told to release, so only the chosen button stays
        // pressed.
        foreach(Language LC in languageObjs.Keys)
        {
            if(LanguageNumber != LC)
            {
                languageObjs[LC].GetComponent<Language_Button>().BeforeButtonUp();
            }
        }


        // The choice is applied immediately so this panel's own labels reload in the new language
        // before it is confirmed.
        UISceneManager.instens.GameDataManager().changeLanguage(AfterLanguage);
        TextLoading();
    }

    //확인을 누를 경우 선택한 언어로 확정
    public void ConfirmLanguage()
    {
        ConfirmButton = CurrentButton;
        BeforeLanguage = AfterLanguage;
        // SendMessage calls a TextLoading method on the components of that object, refreshing the
        // menu text in the confirmed language.
        MainMenuController.SendMessage("TextLoading");
    }

    //취소를 누를 경우 이전 상태로 스프라이트 교체
    public void CancelLanguage()
    {
        CurrentButton.SendMessage("BeforeButtonUp");
        ConfirmButton.SendMessage("CancelImage");
        AfterLanguage = BeforeLanguage;
        // Restoring the saved language undoes the preview that SetLanguage applied.
        UISceneManager.instens.GameDataManager().changeLanguage(BeforeLanguage);
    }
}
