/*
 * Fades a set of UI images and texts in when the component is enabled and out on request, firing
 * optional callbacks at the start and end of each fade. Images fade to fadeAlpha and texts to full
 * opacity; fade-out drives both to zero and then tells UISceneManager to turn the fade off. Other
 * components such as NarrationMessage chain handlers onto the four Action fields, and disabling
 * the component replaces them with empty actions, so handlers must be added again after each
 * enable.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

using System;



public class InGame_Fade : MonoBehaviour


{
    public GameObject InGameCanvas;
    public Image[] FadeImage;
    public Text[] FadeText;
    /// <summary>
    /// Fade length in seconds; zero or below makes the fade-in skip its animation and set the final
    /// alphas at once.
    /// </summary>
    public float FadeTime = 1f;
    /// <summary>
    /// Target image alpha for fade-in, from 0 to 1; texts always end at 1.
    /// </summary>
    public float fadeAlpha = 1f;
    public Action fadeInStart;
    public Action fadeInEnd;
    public Action fadeOutStart;
    public Action fadeOutEnd;


    protected void OnEnable()
    {
        StartCoroutine(UIFadeIn());
    }

    private void OnDisable()
    {
        // Empty delegates drop every chained handler while keeping the null checks below passing.
        this.fadeInStart = (() => { });
        this.fadeInEnd = (() => { });
        this.fadeOutStart = (() => { });
        this.fadeOutEnd = (() => { });
    }




    public void _FadeOut(string SceneName)
    {
        // Coroutines cannot start on an inactive behaviour, so an inactive fade only logs an
        // error.
        if (this.isActiveAndEnabled)
        {
            StartCoroutine(UIFadeOut());
            return;
        }
        Debug.LogError("페이드UI가 꺼져있는 문제가 있습니다");

    }

    IEnumerator UIFadeIn()
    {

        // Only images are reset to transparent here; texts start from their current alpha.
        for (int i = 0; i < this.FadeImage.Length; i++)
        {
            this.FadeImage[i].GetComponent<Image>().color = new Color(this.FadeImage[i].GetComponent<Image>().color.r, this.FadeImage[i].GetComponent<Image>().color.g, this.FadeImage[i].GetComponent<Image>().color.b, 0f); ;

        }

        WaitForEndOfFrame wait = new WaitForEndOfFrame();
        float stemp = 0f;
        float fadeTime = 0f;

        if (this.fadeInStart != null)
        {
            Debug.Log("페이든인 스타트 액션");
            this.fadeInStart();
        }

        if (this.FadeTime > 0f)
        {
            while (fadeTime < 1f)
            {
                // Per-frame progress; the loop ends when the sum reaches 1. Example: FadeTime 1
                // and fadeAlpha 0.5 at 60 fps gives steps of about 0.0167, so images gain about
                // 0.0083 a frame and reach 0.5 after about 60 frames while texts reach 1.
                stemp = Time.deltaTime / this.FadeTime;
                fadeTime += stemp;

                if (this.FadeImage.Length != 0)
                {
                    // The first image's alpha gates the whole image set, so all images should
                    // share one alpha.
                    if (this.FadeImage[0].GetComponent<Image>().color.a <= this.fadeAlpha)
                    {
                        for (int i = 0; i < this.FadeImage.Length; i++)
                        {
                            this.FadeImage[i].GetComponent<Image>().color = new Color(this.FadeImage[i].GetComponent<Image>().color.r, this.FadeImage[i].GetComponent<Image>().color.g, this.FadeImage[i].GetComponent<Image>().color.b, this.FadeImage[i].GetComponent<Image>().color.a + stemp * this.fadeAlpha); ;
                        }
                    }
                }
                if (this.FadeText.Length != 0)
                {
                    for (int i = 0; i < this.FadeText.Length; i++)
                    {
                        this.FadeText[i].GetComponent<Text>().color = new Color(this.FadeText[i].GetComponent<Text>().color.r, this.FadeText[i].GetComponent<Text>().color.g, this.FadeText[i].GetComponent<Text>().color.b, this.FadeText[i].GetComponent<Text>().color.a + stemp); ;
                    }
                }
                
                yield return wait;
            }
        }


        // Snaps to the exact targets, since the summed frame steps can overshoot or fall short.
        if (this.FadeImage.Length != 0)
        {

            if (this.FadeImage[0].GetComponent<Image>().color.a <= this.fadeAlpha)
            {
                for (int i = 0; i < this.FadeImage.Length; i++)
                {
                    this.FadeImage[i].GetComponent<Image>().color = new Color(this.FadeImage[i].GetComponent<Image>().color.r, this.FadeImage[i].GetComponent<Image>().color.g, this.FadeImage[i].GetComponent<Image>().color.b, this.fadeAlpha); ;
                }
            }
        }

        if (this.FadeText.Length != 0)
        {
            for (int i = 0; i < this.FadeText.Length; i++)
            {
                this.FadeText[i].GetComponent<Text>().color = new Color(this.FadeText[i].GetComponent<Text>().color.r, this.FadeText[i].GetComponent<Text>().color.g, this.FadeText[i].GetComponent<Text>().color.b, 1f); ;
            }
        }

        if (this.fadeInEnd != null)
        {
            Debug.Log("페이든인 엔드 액션");
            this.fadeInEnd();
        }

    }




    /// <summary>
    /// Fades images and texts to zero, fires the fade-out callbacks and then calls
    /// UISceneManager.instens.offFade.
    /// </summary>
    IEnumerator UIFadeOut()
    {
        WaitForEndOfFrame wait = new WaitForEndOfFrame();

        if (this.fadeOutStart != null)
        {
            Debug.Log("페이든아웃 스타트 액션");
            this.fadeOutStart();
        }

        // This check governs only the while loop; with no images the fade-out sets zero alphas at
        // once.
        if (this.FadeImage.Length != 0)

            while (this.FadeImage[0].GetComponent<Image>().color.a > 0f)
            {
                for (int i = 0; i < this.FadeImage.Length; i++)
                {
                    // Subtracts deltaTime / (FadeTime * fadeAlpha) per frame. Example: FadeTime 1
                    // and fadeAlpha 1 empty the images in about 1 s; with fadeAlpha 0.5 they lose
                    // 2 per second and empty in about 0.25 s.
                    this.FadeImage[i].GetComponent<Image>().color = new Color(this.FadeImage[i].GetComponent<Image>().color.r, this.FadeImage[i].GetComponent<Image>().color.g, this.FadeImage[i].GetComponent<Image>().color.b, this.FadeImage[i].GetComponent<Image>().color.a - Time.deltaTime / (FadeTime * fadeAlpha)); ;
                }

                if (this.FadeText.Length != 0)
                {
                    for (int i = 0; i < this.FadeText.Length; i++)
                    {
                        // Text alpha follows the image at the same index, minus deltaTime /
                        // FadeTime.
                        this.FadeText[i].GetComponent<Text>().color = new Color(this.FadeText[i].GetComponent<Text>().color.r, this.FadeText[i].GetComponent<Text>().color.g, this.FadeText[i].GetComponent<Text>().color.b, this.FadeImage[i].GetComponent<Image>().color.a - Time.deltaTime / FadeTime); ;
                    }
                }

                yield return wait;
            }

        for (int i = 0; i < this.FadeImage.Length; i++)
        {
            this.FadeImage[i].GetComponent<Image>().color = new Color(this.FadeImage[i].GetComponent<Image>().color.r, this.FadeImage[i].GetComponent<Image>().color.g, this.FadeImage[i].GetComponent<Image>().color.b, 0f); ;
        }

        if (this.FadeText.Length != 0)
        {
            for (int i = 0; i < this.FadeText.Length; i++)
            {
                this.FadeText[i].GetComponent<Text>().color = new Color(this.FadeText[i].GetComponent<Text>().color.r, this.FadeText[i].GetComponent<Text>().color.g, this.FadeText[i].GetComponent<Text>().color.b, 0f); ;
            }
        }

        if (this.fadeOutEnd != null)
        {
            Debug.Log("페이든아웃 엔드 액션");
            this.fadeOutEnd();
        }

        // Runs after fadeOutEnd, so chained handlers see the fade still on.
        UISceneManager.instens.offFade();

    }

}
