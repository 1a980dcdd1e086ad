/*
 * Drives the in-game hint button. UISceneManager reports a hint number through setTipNum, which
 * looks it up in the Tip table and marks it pending in nextMessage; pressing the button commits it
 * to MessageNumber, shows its localized content and resets the hint timer. While
 * UISceneManager.instens.HintTime is non-null the label shows that countdown, and once it is null
 * a pending hint unblocks the button.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Hint_Confirm : GameStart_Button,I_Init
{
    [SerializeField]
    private TextLocalizing hintTitle;
    [SerializeField]
    private TextLocalizing hintContent;
    [SerializeField]
    private TextLocalizing btnText;
    [SerializeField]
    private Font countFont;
    [SerializeField]
    private int countFontSize;
    /// <summary>
    /// Label mode for btnTextSetText: 0 shows the countdown, 1 InGameUI row 41, 2 InGameUI row 46.
    /// </summary>
    private int hintBtnTextType = 0;
    private int rememberTextType = 0;
    [SerializeField]
    private int MessageNumber = -1;
    [SerializeField]
    private int nextMessage = -1;
    /// <summary>
    /// Tip row index of the committed hint; it stays -1 until hintChange finds a match, and
    /// localizing does nothing while it is negative.
    /// </summary>
    private int indexNum = -1;

    [SerializeField]
    private InGameUI _InGameUI { get { return UISceneManager.DataInGameUI; } }
    [SerializeField]
    private Tip _Tip { get { return UISceneManager.DataTip; } }

    public void setButtonText()
    {
        if (UISceneManager.instens.HintTime != null)
        {
            btnText.setText(UISceneManager.instens.HintTime, countFont, countFontSize);
        }
        else
        {
            // A pending hint differs from the shown one, so the button is unblocked with the idle
            // sprite and black text.
            if (nextMessage != MessageNumber)
            {
                hintBtnTextType = 1;
                this.isBlock = false;
                btnText.Text.color = Color.black;
                thisImage.sprite = ButtonImage[0];
            }
            btnTextSetText();
        }
    }
    private void btnTextSetText()
    {

        // Skips the label update when the requested mode equals rememberTextType.
        if (rememberTextType == hintBtnTextType)
        {
            return;
        }

        switch (hintBtnTextType)
        {
            case 0:
                Debug.Log("보험용입니다");
                btnText.setText(UISceneManager.instens.HintTime, countFont, countFontSize); break;
            case 1:
                btnText.setText(_InGameUI.dataArray[41]); break;
            case 2:
                btnText.setText(_InGameUI.dataArray[46]); break;
        }
    }

    
    public void init()
    {
        base.init();
        // Registers this button with UISceneManager, which later calls setTipNum on it.
        UISceneManager.instens.setHitnManager(this);
    }

    /// <summary>
    /// Returns the matching row's Nexttimer, or -1 when the number is a repeat or has no row.
    /// Example: with MessageNumber 3, callNum 2 is rejected; callNum 5 with a row whose
    /// Dialoguenumber is 5 sets nextMessage to 5 and returns that row's timer.
    /// </summary>
    public float setTipNum(int callNum)
    {

        // Numbers at or below the one already shown count as repeats, except 0 and negatives,
        // which go on to the table search.
        if (MessageNumber >= callNum && callNum > 0)
        {
            hintBtnTextType = 2;
            Debug.Log("동일한 힌트를 넣어달라고 요청이 왔습니다" + callNum);
            return -1f;
        }

        for (int i = 0; i < _Tip.dataArray.Length; i++)
        {
            if (_Tip.dataArray[i].Dialoguenumber == callNum)
            {
                nextMessage = callNum;
                if (UISceneManager.instens.HintTime == null)
                {
                    hintBtnTextType = 1;
                }
                setButtonText();
                return _Tip.dataArray[i].Nexttimer;
            }

        }

        Debug.Log("해당되는 힌트가 없어요" + callNum);
        return -1f;
    }
    void OnEnable()
    {
        StartCoroutine(onEnable());
    }

    IEnumerator onEnable()
    {


        // Waits for the end of the enabling frame before refreshing the label.
        yield return new WaitForEndOfFrame();
        setButtonText();

    }

    private void localizing()
    {
        if (indexNum < 0 || _Tip.dataArray.Length < indexNum)
        {
            return;
        }
        hintContent.setText(_Tip.dataArray[indexNum]); ;
    }

    public bool isNumChange
    {
        get { return MessageNumber == nextMessage; }
    }
    /// <summary>
    /// The base handling runs before the isBlock check, so it happens even on a blocked button.
    /// </summary>
    public override void ButtonClickUp()
    {
        base.ButtonClickUp();
        if (isBlock)
        {
            return;
        }

        UISceneManager.instens.btnSoundCall();
        hintChange();

    }

    public void hintChange()
    {
        // Blocks the button and shows ButtonImage[1] until setButtonText sees a new pending hint.
        this.isBlock = true;
        thisImage.sprite = ButtonImage[1];
        MessageNumber = nextMessage;
        for (int i = 0; i < _Tip.dataArray.Length; i++)
        {
            if (_Tip.dataArray[i].Dialoguenumber == MessageNumber)
            {
                indexNum = i;
                break;
            }

        }
        btnText.Text.color = Color.white;
        localizing();
        hintBtnTextType = 2;
        // Restarts the manager's hint timer, whose HintTime then drives the countdown label again.
        UISceneManager.instens.resetHintTime();
    }
}
