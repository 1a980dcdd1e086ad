/*
 * Fades a set of UI images and texts in when enabled. Once that fade finishes, the next key or
 * click fades them out and tells the GameStartController on GameStart to open the page after
 * CurrentPage. Both coroutines share the isFade flag, which keeps Update from starting a fade-out
 * while either fade is running. Alpha changes by FadeTime / FadeFrame per step, with a wait of the
 * same length between steps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameStart_Fade : MonoBehaviour {

    public GameObject GameStart;

    public Image[] FadeImage;
    public Text[] FadeText;

    public float FadeTime = 1;               //투명도가 변경되는 속도
    /// <summary>
    /// FadeTime / FadeFrame is both the alpha step and the wait between steps; with the defaults 1
    /// and 100, each step adds 0.01 alpha every 0.01 s, so a full fade takes about 100 steps.
    /// </summary>
    public float FadeFrame = 100f;            //투명도가 변경되는 빈틈

    public int CurrentPage;                   //현재 페이지

    /// <summary>
    /// True while either fade coroutine runs; Update only reacts to input while it is false.
    /// </summary>
    bool isFade = false;                      //페이드 사용 여부

    private void OnEnable()
    {
        StartCoroutine("UIFadeIn");
    }
	
    void Update() // Update is called once per frame
    {
        if((isFade == false) && Input.anyKeyDown)
        {
            StartCoroutine("UIFadeOut");
        }
    }

    IEnumerator UIFadeIn()
    {
        isFade = true;

        // With no images, nothing fades, because the text loop sits inside this check too.
        if (FadeImage.Length != 0)
        {
            // Only FadeImage[0] decides when to stop, and the loop continues while alpha is at
            // most 1, so it ends on the step where that alpha first exceeds 1.
            while (FadeImage[0].color.a <= 1f)
            {
                for (int i = 0; i < FadeImage.Length; i++)
                {
                    FadeImage[i].color = new Color(FadeImage[i].color.r, FadeImage[i].color.g, FadeImage[i].color.b, FadeImage[i].color.a + FadeTime / FadeFrame);
                }

                if (FadeText.Length != 0)
                {
                    for (int j = 0; j < FadeText.Length; j++)
                    {
                        FadeText[j].color = new Color(FadeText[j].color.r, FadeText[j].color.g, FadeText[j].color.b, FadeText[j].color.a + FadeTime / FadeFrame);
                    }
                }

                yield return new WaitForSeconds(FadeTime / FadeFrame);
            }
        }

        isFade = false;

    }

    IEnumerator UIFadeOut()
    {
        isFade = true;

        if(FadeImage.Length != 0)
        {
            // Mirrors the fade-in: it stops on the step where FadeImage[0]'s alpha first drops
            // below 0.
            while (FadeImage[0].color.a >= 0f)
            {
                for (int i = 0; i < FadeImage.Length; i++)
                {
                    FadeImage[i].color = new Color(FadeImage[i].color.r, FadeImage[i].color.g, FadeImage[i].color.b, FadeImage[i].color.a - FadeTime / FadeFrame);
                }

                if(FadeText.Length != 0)
                {
                    for (int j = 0; j < FadeText.Length; j++)
                    {
                        FadeText[j].color = new Color(FadeText[j].color.r, FadeText[j].color.g, FadeText[j].color.b, FadeText[j].color.a - FadeTime / FadeFrame);
                    }
                }

                yield return new WaitForSeconds(FadeTime / FadeFrame);
            }
        }

        // This runs even when FadeImage is empty, so a key press then advances the page at once.
        GameStart.GetComponent<GameStartController>().OpenPage(CurrentPage + 1);
        isFade = false;
    }
}
