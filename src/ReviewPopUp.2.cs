/*
 * Fills three localized labels from InGameUI rows 16, 20 and 21, at Start and again on every
 * enable, so the text is refreshed each time the popup is shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReviewPopUp : MonoBehaviour
{
    public Text[] UI_Text;
    public TextLocalizing[] ui_Text;
    public InGameUI _InGameUI
    {
        get
        {
            return UISceneManager.DataInGameUI;
        }
    }

    void Start()
    {
        TextLoading();
    }

    private void OnEnable()
    {
        TextLoading();
    }

    private void TextLoading()
    {
        ui_Text[0].setText(_InGameUI.dataArray[16]);
        ui_Text[1].setText(_InGameUI.dataArray[20]);
        ui_Text[2].setText(_InGameUI.dataArray[21]);
    }

}
