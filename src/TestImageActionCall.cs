using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Fades a set of images in or out over a set time, runs the matching action once a fade ends, and
/// toggles the fade on click.
/// </summary>
public class TestImageActionCall : MonoBehaviour
{
    [SerializeField] List<Image> image = new List<Image>(); //페이드 이미지
    /// <summary>
    /// Holds each image's original color so a fade-in can restore its alpha; the fade reads it by
    /// key, so an image missing from it fails there.
    /// </summary>
    [SerializeField] Dictionary<Image, Color> rem_ImageList = new Dictionary<Image, Color>(); //페이드 이미지 기억용
    [SerializeField] bool isFadingLock; //페이드 진행중 입력차단옵션
    [SerializeField] bool isAuto; //자동여부
    [Header("Debug")]
    [SerializeField] bool inputLock; //내부입력 차단
    [SerializeField] bool isFadeON; //페이드가 켜져있음
    [SerializeField, Tooltip("x : FadeInTiem\ny : FadeOutTime")] Vector2 fadeTime = new Vector2(1, 1); //페이드 시간 , x : fadein , y : fadeout

    public ActionEvent fadeInAction; //페이드인 이후 호출되는 액션
    public ActionEvent fadeOutAction; //페이드아웃 이후 호출되는 액션
    public ActionEvent onClickAction; //클릭했을때 호출되는 액션

    private void Awake()
    {
        // With no images assigned, the Image on this same object is the one faded.
        if (image.Count == 0)
        {
            image.Add(GetComponent<Image>());
        }
        for (int a = 0; a < image.Count; a++)
        {
            if (!rem_ImageList.ContainsKey(image[a]))
                rem_ImageList.Add(image[a], image[a].color);
        }
    }

    public void OnEnable()
    {
        if (isAuto)
        {
            for (int a = 0; a < image.Count; a++)
            {
                // The color is recorded only once, so a later enable after a fade-out
                // keeps the original alpha instead of the zero left behind.
                if (!rem_ImageList.ContainsKey(image[a]))
                    rem_ImageList.Add(image[a], image[a].color);
                image[a].color = new Color(image[a].color.r, image[a].color.g, image[a].color.b, 0);

            };
            fadeIn();
        }
    }

    /// <summary>
    /// 페이드인 처리
    /// </summary>
    public void fadeIn()
    {
        // Blocks onClick until the fade coroutine clears the lock at its end.
        if (isFadingLock)
        {
            //페이드 중 입력 차단 옵션 처리
            inputLock = true;
        }
        StartCoroutine(fade(true, fadeTime.x));
    }

    /// <summary>
    /// 페이드 아웃 처리
    /// </summary>
    public void fadeOut()
    {
        if (isFadingLock)
        {
            //페이드 중 입력 차단 옵션 처리
            inputLock = true;
        }
        StartCoroutine(fade(false, fadeTime.y));
    }

    /// <summary>
    /// 클릭적용시
    /// </summary>
    public void onClick()
    {
        // Clicks are ignored while a locked fade runs; the click action is skipped as well.
        if (inputLock) return;
        if (isFadeON)
        {
            fadeOut();
        }
        else
        {
            fadeIn();
        }
        if (onClickAction != null)
        {
            onClickAction.action();
        }
    }

    /// <summary>
    /// Lerps every image from its current color to the target alpha: the remembered alpha on
    /// fade-in, zero on fade-out.
    /// </summary>
    IEnumerator fade(bool fadeIn, float delayTime)
    {
        float timeStemp = 0;

        Dictionary<Image, Color> changeColor = new Dictionary<Image, Color>();
        Dictionary<Image, Color> rememberColor = new Dictionary<Image, Color>();
        for (int a = 0; a < image.Count; a++)
        {
            rememberColor.Add(image[a], new Color(image[a].color.r, image[a].color.g, image[a].color.b, image[a].color.a));
            // Fade-in looks up the remembered color, which is filled in Awake and OnEnable.
            changeColor.Add(image[a], new Color(image[a].color.r, image[a].color.g, image[a].color.b, fadeIn ? rem_ImageList[image[a]].a : 0));
        }
        var wait = new WaitForEndOfFrame();

        while (timeStemp < 1)
        {
            // Progress runs from 0 to 1 over delayTime seconds; with fadeTime 2 at 50 fps it takes
            // 100 frames.
            timeStemp += Time.deltaTime / delayTime;
            for (int a = 0; a < image.Count; a++)
            {
                image[a].color = Vector4.Lerp(rememberColor[image[a]], changeColor[image[a]], timeStemp);
            }
            yield return wait;
        }

        // The final colors are set exactly, since the last lerp step can pass 1 or stop short of
        // it.
        for (int a = 0; a < image.Count; a++)
        {
            image[a].color = changeColor[image[a]];
        }
        rememberColor.Clear();
        changeColor.Clear();

        ActionEvent callAction = fadeIn ? fadeInAction : fadeOutAction;

        // The state changes before the action runs, so the action already sees the new fade state.
        isFadeON = fadeIn;
       
        if (callAction != null)
        {
            callAction.action();
        }
        if (isFadingLock)
        {
            inputLock = false;
        }
        // In auto mode a finished fade-out hides the images' objects.
        if (!fadeIn && isAuto)
        {
            for (int a = 0; a < image.Count; a++)
            {
                image[a].gameObject.SetActive(false);
            }
        }
    }

}
