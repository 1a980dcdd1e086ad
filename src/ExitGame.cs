/*
 * Shows three localized labels from the shared in-game UI text table whenever the panel starts or
 * is re-enabled, and offers a public handler that asks the application to quit.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExitGame : MonoBehaviour
{
    public TextLocalizing[] ui_text;

    public InGameUI _InGameUI { get { return UISceneManager.DataInGameUI; } }

    void Start()
    {
        TextLoading();
    }

    void OnEnable()
    {
        TextLoading();
    }

    void TextLoading()
    {
        ui_text[0].setText(_InGameUI.dataArray[19]);
        ui_text[1].setText(_InGameUI.dataArray[4]);
        ui_text[2].setText(_InGameUI.dataArray[5]);
    }

    public void QuitGame()
    {
        Debug.Log("게임종료");
        // Application.Quit is ignored in the Unity editor, so only a built player actually closes.
        Application.Quit();
    }
}
