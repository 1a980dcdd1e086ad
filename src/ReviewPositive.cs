/*
 * Fills three localized labels from InGameUI rows, the first chosen by TextNumber and the others
 * fixed at 20 and 21, on Start and on each enable; enabling it also hides the ReviewPopUp object.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReviewPositive : MonoBehaviour
{
    public Text[] UI_Text;
    public TextLocalizing[] ui_Text;
    public GameObject ReviewPopUp;
    public InGameUI _InGameUI
    {
        get
        {
            return UISceneManager.DataInGameUI;
        }
    }
    public int TextNumber;
    // Start is called before the first frame update
    void Start()
    {
        TextLoading();
    }

    private void OnEnable()
    {
        ReviewPopUp.SetActive(false);
        TextLoading();
    }

    private void TextLoading()
    {
        ui_Text[0].setText(_InGameUI.dataArray[TextNumber]);
        ui_Text[1].setText(_InGameUI.dataArray[20]);
        ui_Text[2].setText(_InGameUI.dataArray[21]);
    }
}
