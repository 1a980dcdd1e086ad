/*
 * Shows the stage title sprite chosen by StageNumber with a fade-in, then waits for input to fade
 * it out. init registers this component with UISceneManager and caches the background's
 * InGame_Fade and this object's Image. OnEnable hooks offStageStart to the fade-out end and starts
 * the fade-in. Once the title is fully shown, NextButton blinks and any held key starts the
 * fade-out, which stops the blink and starts the background fade-out. setStage picks the sprite
 * and adds optional callbacks to the background fade's events.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StageName : MonoBehaviour,  I_Init {

    public BlinkButton NextButton;
    public Sprite[] StageImage; //배열 속에 스프라이트가 들어 있음

    public int StageNumber; //배열의 스프라이트 번호

    //화면에 반짝이는 글씨를 출력하기 전 시간
    public float WaitTime = 1f;
    //화면에 반짝이는 글씨를 출력되는 시간
    public float FadeTime = 1;
    //화면에 반짝이는 글씨가 그려지는 간격
    public float FadeFrame = 100f;

    [SerializeField]
    InGame_Fade inGame_Fade;

    public GameObject StageStartBackgroundImage;

    private Image image;

    bool fadeON = false;

    /// <summary>
    /// inGame_Fade and image are set here and used in OnEnable, so init has to run before the
    /// object is first enabled.
    /// </summary>
    public void init()
    {
        UISceneManager.instens.setStageStart(this);
        inGame_Fade = StageStartBackgroundImage.GetComponent<InGame_Fade>();
        image = GetComponent<Image>();
    }

    void OnEnable()
    {
        // += runs on each enable, so every re-enable adds offStageStart to fadeOutEnd again.
        inGame_Fade.fadeOutEnd += UISceneManager.instens.offStageStart;
        image.sprite = StageImage[StageNumber];
        image.color = new Color(image.color.r, image.color.g, image.color.b, 0);  //만약 fade 효과를 주지 않으려면 이 줄과 coroutine을 없애주면 된다
        // The coroutine is started on inGame_Fade, so it belongs to that component: deactivating
        // this object does not stop it.
        inGame_Fade.StartCoroutine(FadeIn());
    }

    private void Update()
    {

        // Input.anyKey is true while any key or mouse button is held, so a press still held when
        // the fade-in ends starts the fade-out at once.
        if (fadeON == true  && Input.anyKey)
        {
            fadeON = false;
            StartCoroutine(FadeOut());
        }
    }

    IEnumerator FadeIn()
    {
        yield return new WaitForSeconds(WaitTime);

        var wait = new WaitForEndOfFrame();


        while (image.color.a <= 1.0f)
        {
            // Alpha rises by FadeTime per second of scaled time; with FadeTime 1, the fade-in
            // lasts about one second after the WaitTime delay. FadeFrame is not used here.
            image.color = new Color(image.color.r, image.color.g, image.color.b, image.color.a + FadeTime * Time.deltaTime);
            yield return wait;
        }
        // The loop exits with alpha above 1, so alpha is reset to exactly 1.
        image.color = new Color(image.color.r, image.color.g, image.color.b, 1f);
        NextButton.blinkStart();

        fadeON = true;
    }

    IEnumerator FadeOut()
    {
        NextButton.blinkStop();

        yield return new WaitForSeconds(WaitTime);

        var wait = new WaitForEndOfFrame();
        

        while (image.color.a >= 0.0f)
        {

            // Alpha falls at the same rate until it is below 0; Time.deltaTime means a timeScale
            // of zero halts the fade.
            image.color = new Color(image.color.r, image.color.g, image.color.b, image.color.a - FadeTime * Time.deltaTime);
            yield return wait;
        }

        // The background fade-out starts only after the title has fully faded.
        inGame_Fade._FadeOut("GameStart");
        fadeON = false;
    }

    public void setStage(StageNum callNum, ActionEvent cbFadeInStart ,ActionEvent cbFadeInEnd ,ActionEvent cbFadeOutStart ,ActionEvent cbFadeOutEnd )
    {
        // The StageNum value is used as an index into StageImage, so it must stay within that
        // array; the sprite is applied on the next OnEnable.
        StageNumber = (int)callNum;
        // Null callbacks are skipped; each non-null one is added to its InGame_Fade event, so
        // calling setStage again adds further handlers.
        if (cbFadeInStart != null) inGame_Fade.fadeInStart += cbFadeInStart.action;
        if (cbFadeInEnd != null) inGame_Fade.fadeInEnd += cbFadeInEnd.action;
        if (cbFadeOutStart != null) inGame_Fade.fadeOutStart += cbFadeOutStart.action;
        if (cbFadeOutEnd != null) inGame_Fade.fadeOutEnd += cbFadeOutEnd.action;

    }

}
