/*
 * Slides a top and a bottom bezel from the positions they hold at init to the anchor origin when
 * the object is enabled, then starts the dialogue on the same object. MoveOut slides them back and
 * calls the scene manager's offDialogue. init must run before the object is enabled, because it
 * records both the out positions and the DialogueMessage that the coroutines use. The moves use
 * unscaled time, so they run while Time.timeScale is zero.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class BezelMove : MonoBehaviour, I_Init {

    /// <summary>
    /// Called at the end of MoveInBezel, after the dialogue calls. OnDisable resets it to a no-op,
    /// so a handler lasts for one showing only.
    /// </summary>
    public System.Action startAction = () => {};
    /// <summary>
    /// Called once the bezels are back out, before timeScale is restored and isFade is cleared.
    /// </summary>
    public System.Action endAction = () => { };

    /// <summary>
    /// 화면 이동 각 위치 변수 설정
    /// </summary>
    Vector3 topInPos;
    Vector3 botInPos;

    Vector3 botOutPos;
    Vector3 topOutPos;

    /// <summary>
    /// 이동속도를 변수화 함.
    /// </summary>
    public float FadeTime = 1.0f;

    /// <summary>
    /// 배너 연결
    /// </summary>
    public RectTransform BottomBezel;
    public RectTransform BottomAnchor;
    public RectTransform TopBezel;
    public RectTransform TopAnchor;
    public GameObject NextButton;

    public Text MessageText;

    DialogueMessage dialogueMessage;

    // Use this for initialization
    public void init () 
    {
        /// <summary>
        /// 배너 초기 위치 설정
        /// </summary>
        botInPos = new Vector3(0, 0, 0);
        topInPos = new Vector3(0, 0, 0);

        // Whatever positions the bezels have when init runs become their hidden positions.
        botOutPos = BottomBezel.anchoredPosition;
        topOutPos = TopBezel.anchoredPosition;
        dialogueMessage = GetComponent<DialogueMessage>();
    }

    void OnEnable()
    {
        MoveIn();
    }

    void OnDisable()
    {
        startAction = () => {};
        endAction = () => { };
    }

    void MoveIn()
    {
        StartCoroutine(MoveInBezel());
    }

    public void MoveOut()
    {
        StartCoroutine(MoveOutBezel());
    }

    IEnumerator MoveInBezel()
    {
        var wait = new WaitForEndOfFrame();

        float _time = 0;

        while(0 <= 1)
        {
            if (1 < _time)  break;
            /// <summary>
            ///진행시간
            /// </summary>
            _time += Time.unscaledDeltaTime / FadeTime;


            /// <summary>
            /// 배너 이동.
            /// </summary>
            BottomBezel.anchoredPosition = Vector3.Lerp(botOutPos, botInPos, _time);
            TopBezel.anchoredPosition = Vector3.Lerp(topOutPos, topInPos, _time);

            yield return wait;
        }

        BottomBezel.anchoredPosition = botInPos;
        TopBezel.anchoredPosition = topInPos;

        // The next button and the dialogue text set-up wait until the bezels are fully in.
        NextButton.SetActive(true);
        dialogueMessage.TextNumbering();
        dialogueMessage.TextLoading();
        dialogueMessage.nextText();
        
        if(startAction != null)
                startAction();
    }

    IEnumerator MoveOutBezel()
    {
        var wait = new WaitForEndOfFrame();

        float _time = 0;

        // isFade stays true for the whole slide and until endAction has run.
        dialogueMessage.isFade = true;

        while (0 >= -1)
        {
            if (1 < _time) break;
            /// <summary>
            /// 진행시간 증가.
            /// </summary>
            _time += Time.unscaledDeltaTime / FadeTime;

            /// <summary>
            /// 배너 밑으로 이동.
            /// </summary>
            BottomBezel.anchoredPosition = Vector3.Lerp(botInPos, botOutPos, _time);
            TopBezel.anchoredPosition = Vector3.Lerp(topInPos, topOutPos, _time);

            yield return wait;
        }

        BottomBezel.anchoredPosition = botOutPos;
        TopBezel.anchoredPosition = topOutPos;

        if ( endAction != null)	
            endAction();

		// Restores normal game speed after a move that ignored timeScale.
		Time.timeScale = 1.0f;

        dialogueMessage.isFade = false;
        UISceneManager.instens.offDialogue();
    }

    IEnumerator _FadeIn()
    {
        var wait = new WaitForEndOfFrame();

        // Raises the text alpha by unscaled time until it passes 1.
        while (MessageText.color.a <= 1.0f)
        {
            MessageText.color = new Color(MessageText.color.r, MessageText.color.g, MessageText.color.b, MessageText.color.a + Time.unscaledDeltaTime / FadeTime);
            yield return wait;
        }
        dialogueMessage.isFade = false;
    }
}
