/*
 * Shows four localized labels for a reset confirmation panel and closes the panel through
 * MainMenuSetting on confirm or cancel; confirm only logs before closing.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResetSet : MonoBehaviour
{
    public GameObject MainMenuSetting;
    public TextLocalizing[] ui_Text;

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
        ui_Text[0].setText(_InGameUI.dataArray[9]);
        ui_Text[1].setText(_InGameUI.dataArray[4]);
        ui_Text[2].setText(_InGameUI.dataArray[5]);
        ui_Text[3].setText(_InGameUI.dataArray[15]);
    }
    public void ConfirmReset()
    {

        Debug.Log("게임 리셋!");


        // SendMessage calls CloseSelf on MainMenuSetting's components with this panel's object;
        // MainMaster implements CloseSelf by deactivating the object it is given.
        MainMenuSetting.SendMessage("CloseSelf", gameObject);


    }

    public void CancelReset()
    {

        MainMenuSetting.SendMessage("CloseSelf", gameObject);

    }

}
