/*
 * Drives the settings menu. It fills its labels from the in-game UI text table and keeps the music
 * and effect toggle sprites in step with the saved mute flags. It shows either the login or the
 * logout UI depending on the platform's authentication state. init subscribes loginCheck to the
 * login callback and sets the toggle sprites; TextLoading, run on Start and on every enable, ends
 * by calling loginCheck. The other public methods are button handlers that pass requests to
 * UISceneManager, the platform manager or the sound mute manager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MainMenuController : MonoBehaviour, I_Init
{
    /// <summary>
    /// In the BGM and SFX pairs, index 0 is the unmuted sprite and index 1 the muted one.
    /// </summary>
    public Sprite[] BGM;
    public Sprite[] SFX;
    public Sprite[] Language;
    public Sprite[] GameReset;
    public Sprite[] Credits;
    public Sprite[] Contact;
    public GameObject[] UI_Buttons;

    public InGameUI _InGameUI { get { return UISceneManager.DataInGameUI; } }
    public TextLocalizing[] ui_Text;

    public TextLocalizing login;
    public TextLocalizing trylogin;


    /// <summary>
    /// Mirror the saved mute flags, where true means muted.
    /// </summary>
    bool isBGM;
    bool isSFX;

    public GameObject loginUI;
    public GameObject logoutUI;

    [SerializeField]
    FModSoundMute uiSoundMuteManager;


    // Use this for initialization
    void Start()
    {
        TextLoading();
    }

    public void init()
    {
        // Later login results reported through loginCallBack rerun loginCheck to refresh the login
        // and logout UI.
        UISceneManager.instens.loginCallBack += loginCheck;

        isBGM = UISceneManager.instens.GameDataManager().IsMusicMute;

        if(isBGM)
        {
            UI_Buttons[0].GetComponent<Image>().sprite = BGM[1];
        }
        else
        {
            UI_Buttons[0].GetComponent<Image>().sprite = BGM[0];
        }

        isSFX = UISceneManager.instens.GameDataManager().IsEffectMute;

        if (isSFX)
        {
            UI_Buttons[1].GetComponent<Image>().sprite = SFX[1];
        }
        else
        {
            UI_Buttons[1].GetComponent<Image>().sprite = SFX[0];
        }


    }

    void OnEnable()
    {
        TextLoading();
    }

    void TextLoading()
    {
        // Slots and table indices match only by position; slot 5 reads index 42.
        ui_Text[0].setText(_InGameUI.dataArray[6]);
        ui_Text[1].setText(_InGameUI.dataArray[7]);
        ui_Text[2].setText(_InGameUI.dataArray[8]);
        ui_Text[3].setText(_InGameUI.dataArray[9]);
        ui_Text[4].setText(_InGameUI.dataArray[10]);
        ui_Text[5].setText(_InGameUI.dataArray[42]);
        ui_Text[6].setText(_InGameUI.dataArray[12]);
        ui_Text[7].setText(_InGameUI.dataArray[13]);
        ui_Text[8].setText(_InGameUI.dataArray[14]);

        trylogin.setText(_InGameUI.dataArray[28]);
        login.setText(_InGameUI.dataArray[27]);



        // loginCheck also resets the toggle sprites, so each text reload brings the whole menu up
        // to date.
        loginCheck();

    }

    public void loginCheck()
    {

        // If the saved login flag is set but the platform is not authenticated, a login retry is
        // requested before the UI is chosen.
        if(ES2.Load<bool>("saveData?tag=login"))
        {
            if(!UISceneManager.platformManager.IsAuthenticated())
            {
                UISceneManager.instens.loginRecall();
            }
        }

        // The UI follows the authentication state at this moment; loginCallBack and focus changes
        // call loginCheck again to refresh it.
        if (UISceneManager.platformManager.IsAuthenticated())
        {

            loginUI.SetActive(false);
            logoutUI.SetActive(true);
        }
        else
        {
            loginUI.SetActive(true);
            logoutUI.SetActive(false);
        }



        // The flags are re-read from saved data, so the sprites match values that were changed
        // elsewhere.
        isBGM = UISceneManager.instens.GameDataManager().IsMusicMute;

        if (isBGM)
        {
            UI_Buttons[0].GetComponent<Image>().sprite = BGM[1];
        }
        else
        {
            UI_Buttons[0].GetComponent<Image>().sprite = BGM[0];
        }

        isSFX = UISceneManager.instens.GameDataManager().IsEffectMute;

        if (isSFX)
        {
            UI_Buttons[1].GetComponent<Image>().sprite = SFX[1];
        }
        else
        {
            UI_Buttons[1].GetComponent<Image>().sprite = SFX[0];
        }
    }



    public void BGM_Control()
    {
        // The negated value is saved first, then the local flag, the mute manager and the sprite
        // follow. For example, with isBGM false, setMusic(true) is saved, music is muted and
        // BGM[1] is shown.
        UISceneManager.instens.GameDataManager().setMusic(!isBGM);
        


        if (isBGM == true)
        {
            isBGM = false;
            uiSoundMuteManager.BGMMuteOff();
            UI_Buttons[0].GetComponent<Image>().sprite = BGM[0];
        }
        else if (isBGM == false)
        {
            isBGM = true;
            uiSoundMuteManager.BGMMuteOn();
            UI_Buttons[0].GetComponent<Image>().sprite = BGM[1];
        }

        UISceneManager.instens.btnSoundCall();
    }

    public void SFX_Control()
    {
        // Same sequence as BGM_Control, applied to the effect mute flag and SFX sprites.
        UISceneManager.instens.GameDataManager().setEffect(!isSFX);

        if (isSFX == true)
        {
            isSFX = false;
            uiSoundMuteManager.EffectMuteOff();
            UI_Buttons[1].GetComponent<Image>().sprite = SFX[0];
        }
        else if (isSFX == false)
        {
            isSFX = true;
            uiSoundMuteManager.EffectMuteOn();
            UI_Buttons[1].GetComponent<Image>().sprite = SFX[1];
        }

        UISceneManager.instens.btnSoundCall();
    }

    public void Language_Control()
    {

        Debug.Log("Language Setting");

    }

    public void GameReset_Control()
    {

        Debug.Log("Game Reset");

    }

    public void Credits_Control()
    {
        Debug.Log("Credits");

    }

    public void Contact_Control()
    {
        Debug.Log("Contact");

        Application.OpenURL("https://www.wellalio.com/");
    }
   
    public void colliction_Control()
    {
        // Opens the collection screen and then closes the main menu.
        UISceneManager.instens.onCollection();
        UISceneManager.instens.offMainMenu();
    }
    public void Achievment_Control()
    {
        UISceneManager.platformManager.ShowAchievementUI();
    }

    public void LogOut_Control()
    {
        UISceneManager.instens.SocialLogout();
    }
    public void Login_Control()
    {
        UISceneManager.instens.SocialLogin();
    }

    /// <summary>
    /// Runs both when the app gains focus and when it loses focus.
    /// </summary>
    void OnApplicationFocus(bool focus)
    {
        StartCoroutine(focusLoginCheck());
    }

    IEnumerator focusLoginCheck()
    {
        // The authentication check runs two frames after the focus change.
        yield return solidTooth.WaitFrame;
        yield return solidTooth.WaitFrame;

        // A lost authentication is reported through logoutCallBackFun before the login and logout
        // UI is refreshed.
        if (!UISceneManager.platformManager.IsAuthenticated())
        {
            UISceneManager.instens.logoutCallBackFun();
        }
        loginCheck();
    }

    
}
