/*
 * Fills six localized labels from fixed indices of the shared in-game UI text table, once at Start
 * and again every time the object is re-enabled.
 */
using UnityEngine;

public class Createdby : MonoBehaviour
{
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
        // Label slots and table indices are matched only by position, so ui_Text needs at least
        // six entries and dataArray at least 27.
        ui_Text[0].setText( _InGameUI.dataArray[22]);
        ui_Text[1].setText(_InGameUI.dataArray[10]);
        ui_Text[2].setText(_InGameUI.dataArray[24]);
        ui_Text[3].setText(_InGameUI.dataArray[23]);
        ui_Text[4].setText(_InGameUI.dataArray[25]);
        ui_Text[5].setText(_InGameUI.dataArray[26]);
    }

}
