/*
 * Shows a run of narration lines over a panel faded by the InGame_Fade on the same object.
 * setMessageNumber picks the first row by Narrationnumber and chains optional fade callbacks; when
 * the panel fade-in ends, NarrationStart fades in that row's text, and each key press after the
 * text is fully visible fades it out and moves to the next row. The run ends when the index leaves
 * the Narration table or a row's Kor value equals nullString, which fades the panel out and hands
 * control to UISceneManager.offNarration. init must run before the object is enabled, since
 * OnEnable uses the cached InGame_Fade.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class NarrationMessage : MonoBehaviour,I_Init
{
    public BlinkButton NextButton;
    public GameObject InGameCanvas;
    private InGame_Fade inGame_Fade;

	public TextLocalizing messageText;
	public int MessageNumber;
    private int _Number;

	private const string nullString = "Null";

	public float FadeTime = 1f;

	/// <summary>
	/// Starts true so key presses are ignored until the first line has faded in; _FadeIn and
	/// _FadeOut toggle it.
	/// </summary>
	public bool isFade = true;

	public Narration _Narration { get { return UISceneManager.DataNarration; } }

    public void init() {


        UISceneManager.instens.setNarraction(this);



        this.inGame_Fade = this.GetComponent<InGame_Fade>();

    }

    void OnEnable()
	{

		// Handlers are added with +=; InGame_Fade clears them when disabled, so each enable
		// subscribes afresh.
		this.inGame_Fade.fadeInEnd += this.NarrationStart;
		this.inGame_Fade.fadeOutEnd += UISceneManager.instens.offNarration;
       
    }
    /// <summary>
    /// Each callback argument may be null; each non-null one has its action added to the matching
    /// fade event.
    /// </summary>
    public void setMessageNumber(int callNum, ActionEvent cbFadeInStart, ActionEvent cbFadeInEnd, ActionEvent cbFadeOutStart, ActionEvent cbFadeOutEnd)
    {
        MessageNumber = callNum;


        if (cbFadeInStart != null)
        {
            this.inGame_Fade.fadeInStart += cbFadeInStart.action;
        }
        if (cbFadeInEnd != null)
        {
            this.inGame_Fade.fadeInEnd += cbFadeInEnd.action;
        }
        if (cbFadeOutStart != null)
        {
            this.inGame_Fade.fadeOutStart += cbFadeOutStart.action;
        }
        if (cbFadeOutEnd != null)
        {
            this.inGame_Fade.fadeOutEnd += cbFadeOutEnd.action;
        }

    }

    void Update()
    {
        // _FadeOut sets isFade before its first yield, so further key presses during the fade are
        // ignored.
        if (Input.anyKeyDown && !isFade)
        {
            StartCoroutine("_FadeOut");
  
        }




    }


	public void NarrationStart()
	{
		isFade = true;
        TextNumbering();
		TextLoading();
	}

	void TextNumbering()
	{
		for(int i = 0; i < _Narration.dataArray.Length; i++ )
		{
			if(_Narration.dataArray[i].Narrationnumber == MessageNumber)
			{
				_Number = i;
				return;
			}
		}
		// -1 when no row matches, which makes TextLoading end the narration at once.
		_Number = -1;
    }
    void TextFadeIn()
    {
        TextLoading();
    }


    void TextLoading()
    {

        if (_Number < 0 || _Number >= _Narration.dataArray.Length)
        {
            EndOfMessage();
            return;
        }

        if (_Narration.dataArray[_Number].Kor == nullString)
        {
            EndOfMessage();
            return;
        }
        messageText.setText(_Narration.dataArray[_Number]);
        StartCoroutine(_FadeIn());
    }

    void EndOfMessage()
    {
        _Number = MessageNumber;
        NextButton.blinkStop();
        // Starts the panel fade-out, whose fadeOutEnd handler calls offNarration.
        this.inGame_Fade._FadeOut("Narration");

    }

    IEnumerator _FadeIn()
    {
        WaitForEndOfFrame wait = new WaitForEndOfFrame();
        isFade = true;
        // The loop ends once alpha passes 1; only then does the next button blink and input count.
        while (messageText.color.a <= 1f)
        {
            messageText.color = new Color(messageText.color.r, messageText.color.g, messageText.color.b, messageText.color.a + Time.deltaTime / FadeTime);
            yield return wait;
        }
        
        NextButton.blinkStart();
		isFade = false;
    }

    IEnumerator _FadeOut()
    {
        WaitForEndOfFrame wait = new WaitForEndOfFrame();
        NextButton.blinkStop();
        isFade = true;
        while (messageText.color.a >= 0f)
        {
            messageText.color = new Color(messageText.color.r, messageText.color.g, messageText.color.b, messageText.color.a - Time.deltaTime / FadeTime);
            yield return wait;
        }
        // Moves to the next row. When the index passes the array end, the narration ends.
        _Number++;
        TextFadeIn();

    }
}
