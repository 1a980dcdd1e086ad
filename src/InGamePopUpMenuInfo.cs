/*
 * Fills a pop-up menu's main, confirm and cancel labels each time it is enabled, reading InGameUI
 * rows at the three inspector-set indexes.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class InGamePopUpMenuInfo : MonoBehaviour {

	public TextLocalizing mainText, confirmText, cancelText;

	public int MainTextNumber, ConfirmTextNumber, CancelTextNumber;

	public InGameUI _InGameUI { get { return UISceneManager.DataInGameUI; } }

    // Use this for initialization
    void OnEnable () {
        mainText.setText(_InGameUI.dataArray[MainTextNumber]);
        confirmText.setText(_InGameUI.dataArray[ConfirmTextNumber]);
        cancelText.setText(_InGameUI.dataArray[CancelTextNumber]);
	}
}
