/*
 * Fades a UI Image's alpha to fadeValue over fadeTime with DOTween, turning the image on first if
 * it is inactive, and runs the chained actions either at once or after the fade time.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("ActionSolid/ActionFadeImage")]
public class ActionFadeImage : ActionEvent
{
    [SerializeField, Range(0f, 1f), Tooltip("페이트값")]
    float fadeValue;

    [SerializeField, Tooltip("다음 Action 대기시간")]
    float fadeTime;

    [SerializeField]
    Image fadeImage;

    [SerializeField]
    bool isColorChange;

    [SerializeField]
    Color changeColor;

    [SerializeField]
    bool isNotWaitAction;

    public override void action()
    {
        if (!fadeImage.gameObject.active)
        {
            fadeImage.gameObject.SetActive(true);
        }
        if (!isColorChange)
        {
            // Without a custom color the image's current color is kept and only its alpha changes;
            // this overwrites changeColor on each run.
            changeColor = fadeImage.color;
        }
        changeColor.a = fadeValue;
        fadeImage.DOColor(changeColor, fadeTime);
        if (isNotWaitAction)
        {
            base.action();
        }
        else
        {
            // Invoke finds nextActionCall by its name string, so renaming that method stops the
            // delayed chain.
            Invoke("nextActionCall", fadeTime);
        }
    }

    private void nextActionCall()
    {
        base.action();
    }
}
