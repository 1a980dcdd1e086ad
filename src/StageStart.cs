/*
 * On each enable, makes SetImage's Image fully opaque and waits WaitTime seconds. It then lowers
 * the alpha by FadeTime / FadeFrame, waiting the same length between steps, until the alpha drops
 * below zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StageStart : MonoBehaviour {

    public GameObject SetImage;

    //화면에 반짝이는 글씨를 출력하기 전 시간
    public float WaitTime = 1f;
    //화면에 반짝이는 글씨를 출력되는 시간
    public float FadeTime = 1f;
    //화면에 반짝이는 글씨가 그려지는 간격
    public float FadeFrame = 100f;

    void OnEnable()
    {
        SetImage.GetComponent<Image>().color = new Color(SetImage.GetComponent<Image>().color.r, SetImage.GetComponent<Image>().color.g, SetImage.GetComponent<Image>().color.b, 1f); //배경 이미지가 나타남
        StartCoroutine("FadeOut");
    }


    IEnumerator FadeOut()
    {
        // Alpha is set to 1 again inside the coroutine, so the fade always starts from opaque.
        SetImage.GetComponent<Image>().color = new Color(SetImage.GetComponent<Image>().color.r, SetImage.GetComponent<Image>().color.g, SetImage.GetComponent<Image>().color.b, 1f); //배경 이미지가 나타남

        yield return new WaitForSeconds(WaitTime);

        while (SetImage.GetComponent<Image>().color.a >= 0.0f)
        {

            // With the defaults 1 and 100, alpha falls 0.01 every 0.01 s over about 100 steps. The
            // fade takes at least one second, and longer when frames take more than 0.01 s.
            SetImage.GetComponent<Image>().color = new Color(SetImage.GetComponent<Image>().color.r, SetImage.GetComponent<Image>().color.g, SetImage.GetComponent<Image>().color.b, SetImage.GetComponent<Image>().color.a - FadeTime / FadeFrame);
            yield return new WaitForSeconds(FadeTime / FadeFrame);
        }
    }
}
