/*
 * Cycles the Image sprite on this object through LoadingImage. It advances one sprite each time
 * more than ImageRevolveTime seconds of unscaled time have passed, and stops when any key or mouse
 * button is pressed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 로딩 화면에서 제공되는 이미지를 변경해주는 컴포넌트
/// </summary>
public class LoadingControl : MonoBehaviour {

    public float ImageRevolveTime;
    public Sprite[] LoadingImage;

    public int currentImage  = 0;

    private void OnEnable()
    {
        StartCoroutine("ImageLoading");
    }

    IEnumerator ImageLoading()
    {
        var wait = new WaitForEndOfFrame() ;

        // Accumulates unscaled time, so the cycling continues while Time.timeScale is zero.
        float timeStemp = 0;


        while(!Input.anyKeyDown)
        {

            // The frame that switches the sprite does not add its own delta, so each interval runs
            // slightly longer than ImageRevolveTime.
            if (timeStemp > ImageRevolveTime)
            {
                timeStemp = 0;

                currentImage++;

                // Wraps back to the first sprite after the last one; for example, with 3 sprites
                // the index goes 1, 2, 0.
                if (currentImage >= LoadingImage.Length)
                {
                    currentImage = 0;
                }

                this.GetComponent<Image>().sprite = LoadingImage[currentImage];
            }
            else
            {
                timeStemp += Time.unscaledDeltaTime;
            }


            yield return wait;
        }
    }

    
}
