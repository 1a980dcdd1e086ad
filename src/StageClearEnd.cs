/*
 * Shows an end-of-stage image on a key press: A picks BGImage[0] and S picks BGImage[1], and the
 * first Image in this object or its children gets that sprite at alpha 0 before fading in.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StageClearEnd : MonoBehaviour
{
    public Sprite[] BGImage;
    public float WaitTime = 1;
    public float FadeTime = 1;
    public float FadeFrame = 50f;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.A))
        {
            StageClear();
        }
        else if (Input.GetKeyDown(KeyCode.S))
        {
            GameOver();
        }
    }

    private void StageClear()
    {
        FadeStart(0);
    }

    private void GameOver()
    {
        FadeStart(1);
    }

    private void FadeStart(int _SetImageNumber)
    {
        this.GetComponentInChildren<Image>().sprite = BGImage[_SetImageNumber];
        // Keeps the image's RGB and only zeroes alpha, so the fade starts from invisible.
        this.GetComponentInChildren<Image>().color = new Color(this.GetComponentInChildren<Image>().color.r, this.GetComponentInChildren<Image>().color.g, this.GetComponentInChildren<Image>().color.b, 0);
        StartCoroutine("FadeIn");
    }

    private IEnumerator FadeIn()
    {
        yield return new WaitForSeconds(WaitTime);

        // After WaitTime, alpha rises by FadeTime/FadeFrame every 1/FadeFrame seconds until it
        // passes 1; with the defaults 1 and 50 that is 0.02 every 0.02 s, about 50 steps or one
        // second.
        while (this.GetComponentInChildren<Image>().color.a <= 1)
        {
            this.GetComponentInChildren<Image>().color = new Color(this.GetComponentInChildren<Image>().color.r, this.GetComponentInChildren<Image>().color.g, this.GetComponentInChildren<Image>().color.b, this.GetComponentInChildren<Image>().color.a + (FadeTime / FadeFrame));
            yield return new WaitForSeconds(1f / FadeFrame);
        }

    }
}
