using UnityEngine;
using UnityEngine.UI;

public class GameStartUI_Message : MonoBehaviour
{

    public int MessageNumber;            // 출력할 메세지의 종류 중에서 골라줄 수 있는 번호

    public Text MessageText;            //출력할 텍스트 3가지 중 하나 설정
    public TextLocalizing messageText;

    GameStartUI StartMessage { get { return UISceneManager.DataGameStartUI; } }

    void Start()
    {
        TextLoading();
    }


    void OnEnable()
    {
        TextLoading();
    }

    /// <summary>
    /// MessageNumber selects an entry of the GameStartUI table and must be a valid index.
    /// </summary>
    void TextLoading()
    {
        messageText.setText(StartMessage.dataArray[MessageNumber]);
    }
}
