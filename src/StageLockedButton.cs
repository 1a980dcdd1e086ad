/*
 * On each enable, sets the localized label to the StageSelect table row chosen by MessageNumber,
 * read through UISceneManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageLockedButton : MonoBehaviour
{
    public TextLocalizing lockedButton;
    public StageSelect _StageSelect
    {
        get
        {
            return UISceneManager.DataStageSelect;
        }
    }
    public int MessageNumber;

    private void OnEnable()
    {
        TextLoading();
    }

    private void TextLoading()
    {
        lockedButton.setText(_StageSelect.dataArray[MessageNumber]);
    }
}
