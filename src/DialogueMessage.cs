/*
 * Shows a dialogue sequence one table row at a time and fades the message and speaker-name text
 * out and back in between rows. setDialogueNum sets the starting dialogue number, the
 * speaker-to-object map and the bezel callbacks, and TextNumbering turns that number into an array
 * index. TextLoading writes the current row and points the follow camera at its speaker. nextText
 * fades the text in and then pauses game time; any key fades it out, resumes time, advances the
 * index and loads the next row, until an end row calls EndOfMessage. isFade and isInputBlock are
 * shared by Update and both coroutines so that fades never overlap.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DialogueMessage : MonoBehaviour, I_Init
{
    public GameObject NextButton, InGameCanvas;
    public TextLocalizing messageText;
    public int MessageNumber = 0;
    /// <summary>
    /// MessageNumber is a Dialoguenumber key in the table, while _Number is the array index of the
    /// row being shown.
    /// </summary>
    int _Number = 0;

    /// <summary>
    /// isFade is true while a fade coroutine runs. isInputBlock keeps Update from starting fadeOut:
    /// the end of fadeOut sets it, and only a completed fadeIn clears it.
    /// </summary>
    public bool isFade, isInputBlock;
    [SerializeField]
    TextLocalizing nameText;

    public Font[] _Font;
    [SerializeField]
    BezelMove bezelMove;

    public float FadeTime = 1;
    float callTime = 0;
    /// <summary>
    /// stemp is the current fade progress, from 0 (hidden) to 1 (shown), and nextText also reports
    /// it in its log.
    /// </summary>
    float stemp = 0;

    [SerializeField]
    CharacterKindObjectDictionary speakerList = new CharacterKindObjectDictionary();

    public InGameDialogue _Dialogue { get => UISceneManager.DataInGameDialogue; }
    public void init()
    {
        UISceneManager.instens.setDialogueMessage(this);
        bezelMove = GetComponent<BezelMove>();
    }

    /// <summary>
    /// Callbacks are added with +=, and this class never removes them, so handlers from earlier
    /// calls stay attached to bezelMove.
    /// </summary>
    public void setDialogueNum(ScriptData scriptData)
    {
        this.MessageNumber = scriptData.callNum;
        this.NextButton.SetActive(false);
        this.speakerList = scriptData.charList;

        if (scriptData.callBackStart != null)
        {
            bezelMove.startAction += scriptData.callBackStart.action;
        }

        if (scriptData.callBackEnd != null)
        {
            bezelMove.endAction += scriptData.callBackEnd.action;
        }
        callTime = 0;
    }

    void Update()
    {
        if (Input.anyKeyDown && !isFade && !isInputBlock)
        {
            isFade = true;
            StartCoroutine(fadeOut());
        }
        // Scaled deltaTime is used here, so callTime stops growing while fadeIn has set timeScale
        // to 0.
        callTime += Time.deltaTime;
    }

    void TextFadeIn()
    {
        NextButton.SetActive(true);
        TextLoading();
    }

    public void TextNumbering()
    {
        // Linear search for the first row whose Dialoguenumber matches. If no row matches, _Number
        // keeps its previous value.
        for (int i = 0; i < _Dialogue.dataArray.Length; i++)
        {
            if (_Dialogue.dataArray[i].Dialoguenumber == MessageNumber)
            {
                _Number = i;
                break;
            }
        }
    }

    characterKind speakerEnum(string speaker)
    {
        switch (speaker)
        {
            case "Aiden":
                return characterKind.Aiden;
            case "Crow":
                return characterKind.Crow;
            case "Mom":
                return characterKind.Mom;
            case "Dad":
                return characterKind.Dad;
            case "Grm":
                return characterKind.Grm;
            case "Cam1":
                return characterKind.Cam1;
            case "Cam2":
                return characterKind.Cam2;
            case "Cam3":
                return characterKind.Cam3;
            case "Cam4":
                return characterKind.Cam4;
            default:
                // Any Speaker value not listed here maps to None.
                return characterKind.None;
        }
    }

    public void TextLoading()
    {
        // A row whose Kor text is the literal "Null", or the table's end, marks the end of the sequence.
        if (_Number >= _Dialogue.dataArray.Length || _Dialogue.dataArray[_Number].Kor == "Null")
        {
            EndOfMessage();
            return;
        }

        messageText.setText(_Dialogue.dataArray[_Number]);
        nameText.setTextDialogueName(_Dialogue.dataArray[_Number]);

        // The camera switches only when a FollowCam exists and the speaker has an entry in
        // speakerList. Otherwise it keeps its current target.
        if (FollowCam.instens != null && speakerList.ContainsKey(speakerEnum(_Dialogue.dataArray[_Number].Speaker)))
        {
            FollowCam.instens.setFollower(speakerList[speakerEnum(_Dialogue.dataArray[_Number].Speaker)]);
        }
    }

    void EndOfMessage()
    {
        _Number = MessageNumber;
        NextButton.SetActive(false);
        // MoveOut is called on this object's BezelMove component, fetched again rather than read
        // from the cached field.
        gameObject.GetComponent<BezelMove>().MoveOut();
    }

    public void nextText()
    {
        // A call made while a fade is running is only logged with the elapsed time, the direction
        // and the progress left. It is not queued.
        if (isFade)
            Debug.LogErrorFormat("페이드 시간 {0} : 상태 {1} : 남은것 : {2}", callTime, isInputBlock ? "In" : "Out", isInputBlock ? 1 - stemp : stemp);
        else
            StartCoroutine(fadeIn());
    }

    IEnumerator fadeIn()
    {
        isFade = true;
        isInputBlock = true;
        WaitForEndOfFrame wait = new WaitForEndOfFrame();
        stemp = 0;
        //초기화
        while (stemp <= 1)
        {
            // Unscaled time keeps the fade moving even while timeScale is 0. With FadeTime 1 at 60
            // fps, stemp rises about 0.0167 per frame, taking roughly 60 frames.
            stemp += Time.unscaledDeltaTime / FadeTime;
            messageText.color = new Color(messageText.color.r, messageText.color.g, messageText.color.b, stemp);
            nameText.Text.color = new Color(nameText.Text.color.r, nameText.Text.color.g, nameText.Text.color.b, stemp);
            yield return wait;
        }

        // The loop exits with stemp just above 1, so the alpha is set to exactly 1 here.
        messageText.color = new Color(messageText.color.r, messageText.color.g, messageText.color.b, 1);
        nameText.Text.color = new Color(nameText.Text.color.r, nameText.Text.color.g, nameText.Text.color.b, 1);
        // Game time stays frozen while the full message is on screen, until fadeOut sets it back
        // to 1.
        Time.timeScale = 0;
        isFade = false;
        isInputBlock = false;
    }


    IEnumerator fadeOut()
    {
        Time.timeScale = 1;
        WaitForEndOfFrame wait = new WaitForEndOfFrame();

        // The fade starts from the message's current alpha, which is normally 1 after fadeIn.
        stemp = messageText.color.a;
        while (stemp >= 0)
        {
            stemp -= Time.unscaledDeltaTime / FadeTime;
            messageText.color = new Color(messageText.color.r, messageText.color.g, messageText.color.b, stemp);
            nameText.Text.color = new Color(nameText.Text.color.r, nameText.Text.color.g, nameText.Text.color.b, stemp);
            yield return wait;
        }
        messageText.color = new Color(messageText.color.r, messageText.color.g, messageText.color.b, 0);
        nameText.Text.color = new Color(nameText.Text.color.r, nameText.Text.color.g, nameText.Text.color.b, 0);
        _Number++;
        // Input stays blocked until the next fadeIn finishes. TextFadeIn loads the next row while
        // both texts are still at alpha 0.
        isInputBlock = true;
        isFade = false;
        TextFadeIn();
    }
}
