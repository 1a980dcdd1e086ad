/*
 * Plays a gimmick reveal each time the object is enabled. It resets the scale to 100, applies
 * BGIAlpha to the background image, then spins and enlarges the object in 0.02-second steps. After
 * that it fades in GimmickText and keeps spinning more slowly until any key is pressed.
 * TurnOffGimmick then resets the scale and text and tells InGameUIController to hide the gimmick.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GetGimmick : MonoBehaviour
{
    public GameObject BackgroundImage, InGameCanvas;
    public Text GimmickText;
    public Font[] _Font;

    public float RotateSeconds = 0.5f;
    public float MultiplySize = 4f;
    public float RotateDecrease = 0.3f;
    [Range(0, 1)]
    public float BGIAlpha = 0.3f;
    public float FadeTime = 1f;
    public float FadeFrame = 50f;
    public int GimmickNumber = 1;

    Gimmick _Gimmick { get => UISceneManager.DataGimmick; }

    void OnEnable()
    {
        transform.localScale = new Vector3(100, 100, 100);
        BackgroundImage.GetComponent<Image>().color = new Color(BackgroundImage.GetComponent<Image>().color.r, BackgroundImage.GetComponent<Image>().color.g, BackgroundImage.GetComponent<Image>().color.b, BGIAlpha);
        StartCoroutine("ObjectSpeen");
    }

    void TextLoading(Text TargetText, int MessageNumber)
    {
        Debug.LogError("해당 스크립트 이제 안써요");
    }

    public void TurnOffGimmick()
    {
        transform.Rotate(0, 0, 0);
        transform.localScale = new Vector3(100, 100, 100);
        // The text alpha is set to 0 so the next reveal fades it in from fully transparent.
        GimmickText.color = new Color(GimmickText.color.r, GimmickText.color.g, GimmickText.color.b, 0);
        InGameCanvas.GetComponent<InGameUIController>().GimmickOff();
    }

    IEnumerator ObjectSpeen()
    {
        // With RotateSeconds 0.5 the bound is 25, so i runs from 1 to 24. That gives 24 steps of
        // 360/25 = 14.4 degrees, or 345.6 degrees in total. With MultiplySize 4, the scale grows
        // from 100 to 196.
        for (int i = 1; i < (RotateSeconds/ 0.02f); i++)
        {
            transform.Rotate(0, 360/ (RotateSeconds/0.02f), 0);
            transform.localScale = transform.localScale + new Vector3(MultiplySize, MultiplySize, MultiplySize);
            yield return new WaitForSeconds(0.02f);
        }
        StartCoroutine("_TextFadeIn", GimmickText);
        TextLoading(GimmickText, GimmickNumber);
        while (!Input.anyKeyDown)
        {
            // The idle spin is the step angle times RotateDecrease, for example 14.4 × 0.3 = 4.32
            // degrees per step. The key is checked once per step.
            transform.Rotate(0, (360 / (RotateSeconds / 0.02f)) * RotateDecrease, 0);
            yield return new WaitForSeconds(0.02f);
        }
        TurnOffGimmick();
    }

    IEnumerator _TextFadeIn(Text TargetText)
    {
        while (TargetText.color.a <= 1f)
        {
            // Each step adds FadeTime/FadeFrame to the alpha every 1/FadeFrame seconds. With the
            // defaults that is 0.02 every 0.02 s, so it passes 1 after about 50 steps.
            TargetText.color = new Color(TargetText.color.r, TargetText.color.g, TargetText.color.b, TargetText.color.a + (FadeTime / FadeFrame));
            yield return new WaitForSeconds(1f/FadeFrame);
        }
    }

    IEnumerator _FadeIn(Image TargetImage)
    {
        while (TargetImage.color.a <= 1f)
        {
            // This uses the same stepping as _TextFadeIn, applied to an Image.
            TargetImage.color = new Color(TargetImage.color.r, TargetImage.color.g, TargetImage.color.b, TargetImage.color.a + (FadeTime / FadeFrame));
            yield return new WaitForSeconds(1f / FadeFrame);
        }
    }
}
