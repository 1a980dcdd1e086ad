/*
 * Controls the in-game pause popup and the hint button beside it. OnEnable returns every panel to
 * its default visibility and loads localized labels from the InGameUI table. pauseOnClick then
 * opens the pause menu and stops game time through GameManager, and the app losing focus or being
 * suspended goes down the same path. init registers this menu with UISceneManager.
 */
using System.Security.Policy;
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.Timeline;
using UnityEngine.UI;

public class PauseMenu : MonoBehaviour, I_Init
{
    public TextLocalizing PauseText;
    public TextLocalizing RestartText;
    public TextLocalizing MainMenuText;
    public TextLocalizing ShaerText;
    //팝업
    public GameObject pauseButton;
    public GameObject pauseMenu;
    public GameObject cancleButton;
    public GameObject resetButton;
    public GameObject mainMenuButton;
    public GameObject restartPopup;
    public GameObject mainMenuPopup;

    public GameObject hintBtn;
    public GameObject hintMenu;
    public GameObject screenShotMenu;

    public Font[] _Font;

    private bool isPaused = false;

    public InGameUI _InGameUI
    {
        get
        {
            return UISceneManager.DataInGameUI;
        }
    }

    private void OnEnable()
    {
        pauseButton.SetActive(true);
        pauseMenu.SetActive(false);
        cancleButton.SetActive(false);
        resetButton.SetActive(true);
        mainMenuButton.SetActive(true);
        restartPopup.SetActive(false);
        mainMenuPopup.SetActive(false);
        hintBtn.SetActive(true);
        hintMenu.SetActive(false);
        screenShotMenu.SetActive(false);
        PauseText.setText(UISceneManager.DataInGameUI.dataArray[1]);
        RestartText.setText(UISceneManager.DataInGameUI.dataArray[2]);
        MainMenuText.setText(UISceneManager.DataInGameUI.dataArray[3]);
        ShaerText.setText(UISceneManager.DataInGameUI.dataArray[88]);
    }

    /// <summary>
    /// Shows or hides the button by switching its Image and Button components while leaving the
    /// GameObject active, unlike the SetActive calls used elsewhere here.
    /// </summary>
    public void hintBtnOn()
    {
        hintBtn.GetComponent<Image>().enabled = true;
        hintBtn.GetComponent<Button>().enabled = true;
    }

    public void hintBtnOff()
    {
        hintBtn.GetComponent<Image>().enabled = false;
        hintBtn.GetComponent<Button>().enabled = false;
    }

    public void inGameTimeStop()
    {
        // When GameManager.instens is absent, the time and pause calls are skipped.
        if (GameManager.instens != null)
        {
            GameManager.instens.stopTime();
            GameManager.instens.pauseOn();
        }
    }

    public void inGameTimeStart()
    {
        if (GameManager.instens != null)
        {
            GameManager.instens.startTime();
            GameManager.instens.pauseOff();
        }
    }

    public void init()
    {
        UISceneManager.instens.setIngameMenuManager(this);
    }

    public void pauseOnClick()
    {
        // Does nothing while the hint, pause or screenshot menu is open, which also keeps a focus
        // loss during an open pause menu from running the pause steps again.
        if (hintMenu.activeInHierarchy || pauseMenu.activeInHierarchy || screenShotMenu.activeInHierarchy)
            return;
        else
        {
            pauseButton.SetActive(false);
            pauseMenu.SetActive(true);
            cancleButton.SetActive(true);
            inGameTimeStop();
            hintBtn.SetActive(false);

            UISceneManager.instens.btnSoundCall();
        }
    }

    private void OnApplicationFocus(bool hasFocus)
    {
        // Losing focus counts as a pause; regaining focus calls nothing.
        isPaused = !hasFocus;
        if (isPaused)
        {
            pauseOnClick();
        }
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        isPaused = pauseStatus;
        if (isPaused)
        {
            pauseOnClick();
        }
    }
}
