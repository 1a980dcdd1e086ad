using UnityEngine;
using UnityEngine.UI;

public class GameStart_Button : MonoBehaviour , I_Init
{

    public Sprite[] ButtonImage; // 버튼에서 나타나는 이미지
    public Text ButtonText;      // 버튼에서 나타나는 텍스트 출력 배열

    public MainMaster _MainMenuSetting;

    [Header("버튼 사용 막기")]
    public bool isBlock = false;

    [SerializeField]
    protected Image thisImage;

    /// <summary>
    /// thisImage falls back to this object's Image when it is not set in the inspector.
    /// </summary>
    public void init()
    {
        _MainMenuSetting = FindObjectOfType<MainMaster>();

        if(thisImage == null)
        {
            thisImage = GetComponent<Image>();
        }

    }

    /// <summary>
    /// ButtonImage index 1 is the pressed look and index 0 the normal look. isBlock makes every
    /// handler ignore input.
    /// </summary>
    public virtual void ButtonClickDown()
    {
        if(isBlock)
        {
            return;
        }

        thisImage.sprite = ButtonImage[1];  // 버튼이 눌러지는 이미지 출력
        ButtonText.color = Color.white;     // 이미지 안에 텍스트 출력
    }

    public virtual void ButtonClickNormal()  // 실수로 누르면 버튼 상태를 바꾸는 메소드
    {
        if (isBlock)
        {
            return;
        }

        thisImage.sprite = ButtonImage[0];   // 버튼이 통상적인 때의 이미지 출력
        ButtonText.color = Color.black;      
    }

    /// <summary>
    /// Does nothing here beyond the block check; it is virtual so a derived button can supply the
    /// click action.
    /// </summary>
    public virtual void ButtonClickUp()
    {
        if (isBlock)
        {
            return;
        }
    }


}
