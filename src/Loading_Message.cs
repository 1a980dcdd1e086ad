/*
 * Sets messageText from the InGameUI row at MessageNumber each time the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class Loading_Message : MonoBehaviour {

	public int MessageNumber;

    public TextLocalizing messageText;
    public Font[] _Font;
	public InGameUI LoadingMessage { get { return UISceneManager.DataInGameUI; } }

	// Use this for initialization
	void OnEnable () {
		TextLoading();
	}

	void TextLoading(){
		messageText.setText(LoadingMessage.dataArray[MessageNumber]);
	}
}
