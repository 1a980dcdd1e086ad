/*
 * Pulses ButtonImage by fading its alpha up and back down in one coroutine. The coroutine starts
 * on enable with alpha reset to zero. blinkStart and blinkStop set a shared flag that the
 * coroutine reads every frame, so the button idles until blinkStart is called.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class BlinkButton : MonoBehaviour {

    public Image ButtonImage;
    public float FadeTime = 0.7f;
    bool fadeStop = true;

    void OnEnable()
    {
        Blink();
    }

    void Blink()
    {
        ButtonImage.color = new Color(ButtonImage.color.r, ButtonImage.color.g, ButtonImage.color.b, 0);
        StartCoroutine("_BlinkButton");
    }

    public void blinkStop()
    {
        fadeStop = true;
    }

    public void blinkStart()
    {
        fadeStop = false;
    }

    IEnumerator _BlinkButton()
    {
        WaitForEndOfFrame wait = new WaitForEndOfFrame();

        while(true)
        {
            
            if(fadeStop == true)
            yield return wait;
            
            // With FadeTime 0.7, each fade takes about 0.7 seconds of scaled time. blinkStop ends
            // a fade-in early, but the fade-out below still runs until alpha drops below zero.
            while (ButtonImage.color.a <= 1.0f && fadeStop == false)
            {
                ButtonImage.color = new Color(ButtonImage.color.r, ButtonImage.color.g, ButtonImage.color.b, ButtonImage.color.a + Time.deltaTime / FadeTime);
                yield return wait;
            }

            while (ButtonImage.color.a >= 0f)
            {
                ButtonImage.color = new Color(ButtonImage.color.r, ButtonImage.color.g, ButtonImage.color.b, ButtonImage.color.a - Time.deltaTime / FadeTime);
                yield return wait;
            }
        }
    }
}
