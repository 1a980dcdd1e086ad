/*
 * Plays one tutorial dialogue over the game. setTutorialNum picks the starting row of the Tutorial
 * table and queues caller callbacks, and enabling the object runs the sequence. The background
 * fades in to BGIAlpha, then each row's text and optional sprite fade in, and a click fades them
 * out and advances one row. The end of the sequence fades the background out, fires the callbacks
 * and hands control back to the in-game menu through UISceneManager.
 */
using DarkTonic.MasterAudio;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Playables;
using Rewired;

public class TutorialControl : InGame_Fade, I_Init
{
    public BlinkButton NextButton;
    public Image BackgroundImage;
    public TextLocalizing contentText;
    [SerializeField]
    private IntListSpriteDictionary spriteList = new IntListSpriteDictionary();
    public int ImageStartNumber;
    public int ImageEndNumber;
    public int MessageNumber;
    int _Number;
    int spriteNum = 0;
    bool isFade = true;
    [Range(0, 1)]
    public float BGIAlpha = 0.5f;

    public Tutorial _Tutorial
    {
        get
        {
            return UISceneManager.DataTutorial;
        }
    }

    /// <summary>
    /// Start as empty delegates, so they are invoked without null checks; setTutorialNum adds to
    /// them and OnDisable puts them back.
    /// </summary>
    private System.Action fadeInStart = () => { };
    private System.Action fadeInEnd = () => { };
    private System.Action fadeOutStart = () => { };
    private System.Action fadeOutEnd = () => { };

    public void init()
    {
        UISceneManager.instens.setTutorial(this);
    }


    private void Update()
    {
        // isFade starts true and is set again as soon as any fade begins, so a click counts only
        // after a text has fully faded in, and one press advances one row.
        if (!isFade)
            if (Input.GetMouseButtonDown(0))
            {
                StartCoroutine(UIFadeOut());
            }
    }

    /// <summary>
    /// Must run before the object is enabled, because OnEnable reads MessageNumber. It keeps the
    /// first row whose Dialoguenumber equals messageNum, and that row's index becomes _Number, the
    /// row shown first.
    /// </summary>
    public void setTutorialNum(int messageNum, System.Action inStart, System.Action inEnd, System.Action outStart, System.Action outEnd)
    {
        MessageNumber = -1;
        for (int i = 0; i < _Tutorial.dataArray.Length; i++)
        {
            if (_Tutorial.dataArray[i].Dialoguenumber == messageNum)
            {
                MessageNumber = messageNum;
                _Number = i;

                if (inStart != null)
                    this.fadeInStart += inStart;

                if (inEnd != null)
                    this.fadeInEnd += inEnd;

                if (outStart != null)
                    this.fadeOutStart += outStart;

                if (outEnd != null)
                    this.fadeOutEnd += outEnd;
                break;
            }
        }
        // With no matching row, MessageNumber stays -1 and only outEnd is kept, so OnEnable calls
        // it at once and closes the tutorial without showing anything.
        if (MessageNumber < 0 && outEnd != null)
            this.fadeOutEnd += outEnd;
    }

    private void OnEnable()
    {
        if(MessageNumber < 0)
        {
            if(fadeOutEnd != null)
                fadeOutEnd();
            UISceneManager.instens.offTutorial();
            return;
        }
        // Added after the caller's callbacks, so offTutorial runs after outEnd when the sequence
        // ends.
        fadeOutEnd += UISceneManager.instens.offTutorial;

        spriteNum = 0;

        
        if(spriteList.ContainsKey(MessageNumber))
            FadeImage[0].GetComponent<Image>().sprite = spriteList[MessageNumber].Count == 0 ? null : spriteList[MessageNumber][spriteNum].sprite;
        StartCoroutine(BGIFadeIn());
    }

    private void OnDisable()
    {
        // Clears every subscription, offTutorial included, so callbacks from one run do not fire
        // again in the next.
        fadeInStart = () => { };
        fadeInEnd = () => { };
        fadeOutStart = () => { };
        fadeOutEnd = () => { };
    }


    void TutorialMessage()
    {
        // The literal string "Null" in the Eng column, or the table's end, marks the end of a dialogue sequence.
        if (_Number >= _Tutorial.dataArray.Length || _Tutorial.dataArray[_Number].Eng == "Null")
        {
            StartCoroutine("BGIFadeOut");
            return;
        }
        contentText.setText(_Tutorial.dataArray[_Number]);
        if (spriteList.ContainsKey(MessageNumber))
        {
            FadeImage[0].color = Color.white;
            // spriteNum goes up once per step; a row past the end of the sprite list shows no
            // sprite, as an empty list does in OnEnable.
            FadeImage[0].sprite = spriteNum < spriteList[MessageNumber].Count ? spriteList[MessageNumber][spriteNum].sprite : null;
        }
        else
        {
            // Without sprites the image is made fully transparent, and the fades leave it
            // untouched.
            FadeImage[0].color = new Color(0, 0, 0, 0);
        }
        StartCoroutine(UIFadeIn());
    }

    IEnumerator UIFadeIn()
    {
        isFade = true;
        var wait = new WaitForEndOfFrame();
        bool isImage = spriteList.ContainsKey(MessageNumber);
        // Each frame adds deltaTime/FadeTime to alpha until the first text passes 1. At a FadeTime
        // of 0.5 and 60 frames per second, that is about 0.033 per frame, some 30 frames.
        if (FadeImage.Length != 0)
            while (FadeText[0].color.a <= 1f)
            {
                if (isImage)
                    for (int i = 0; i < FadeImage.Length; i++)
                    {
                        FadeImage[i].color = new Color(FadeImage[i].color.r, FadeImage[i].color.g, FadeImage[i].color.b, FadeImage[i].color.a + Time.deltaTime / FadeTime);
                    }

                for (int i = 0; i < FadeText.Length; i++)
                {
                    FadeText[i].color = new Color(FadeText[i].color.r, FadeText[i].color.g, FadeText[i].color.b, FadeText[i].color.a + Time.deltaTime / FadeTime);
                }

                yield return wait;
            }
        NextButton.blinkStart();
        isFade = false;
    }

    IEnumerator UIFadeOut()
    {
        isFade = true;
        NextButton.blinkStop();
        var wait = new WaitForEndOfFrame();
        bool isImage = spriteList.ContainsKey(MessageNumber);
        if (FadeImage.Length != 0)
        {
            // Mirrors UIFadeIn, lowering alpha until the first text drops below 0. It then moves
            // to the next row and sprite and calls TutorialMessage, which either shows that row or
            // ends the sequence.
            while (FadeText[0].color.a >= 0f)
            {
                if (isImage)
                    for (int i = 0; i < FadeImage.Length; i++)
                    {
                        FadeImage[i].color = new Color(FadeImage[i].color.r, FadeImage[i].color.g, FadeImage[i].color.b, FadeImage[i].color.a - Time.deltaTime / FadeTime);
                    }

                for (int i = 0; i < FadeText.Length; i++)
                {
                    FadeText[i].color = new Color(FadeText[i].color.r, FadeText[i].color.g, FadeText[i].color.b, FadeText[i].color.a - Time.deltaTime / FadeTime);
                }

                yield return wait;
            }

            isFade = true;
            _Number++;
            spriteNum++;
            TutorialMessage();
        }
    }

    IEnumerator BGIFadeIn()
    {
        fadeInStart();
        isFade = true;
        var wait = new WaitForEndOfFrame();

        // Raises the background alpha at the same deltaTime/FadeTime rate until it passes
        // BGIAlpha, and only then shows the first row.
        while (BackgroundImage.color.a <= BGIAlpha)
        {
            for (int i = 0; i < FadeImage.Length; i++)
            {
                BackgroundImage.color = new Color(BackgroundImage.color.r, BackgroundImage.color.g, BackgroundImage.color.b, BackgroundImage.color.a + Time.deltaTime / FadeTime);
            }
            yield return wait;
        }

        TutorialMessage();
        fadeInEnd();
    }

    IEnumerator BGIFadeOut()
    {
        isFade = true;
        fadeOutStart();
        NextButton.blinkStop();
        var wait = new WaitForEndOfFrame();
        while (BackgroundImage.color.a >= 0f)
        {
            for (int i = 0; i < FadeImage.Length; i++)
            {
                BackgroundImage.color = new Color(BackgroundImage.color.r, BackgroundImage.color.g, BackgroundImage.color.b, BackgroundImage.color.a - Time.deltaTime / FadeTime);
            }
            yield return wait;
        }
        // Runs the caller's end callback and then offTutorial before the in-game menu is turned
        // back on.
        fadeOutEnd();
        UISceneManager.instens.onInGameMenu();
        isFade = false;
    }
}
