/*
 * Configures the InGame_Fade component on the same object by setting the overlay image colour,
 * target alpha and duration, and attaching callbacks to its four fade events. offFadeOut starts
 * the fade-out with a new duration. OnEnable relies on init having already assigned ingameFade.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeManager : MonoBehaviour, I_Init
{
    private InGame_Fade ingameFade;
    public Image image;

    public void init()
    {
        UISceneManager.instens.setFadeManager(this);
        ingameFade = GetComponent<InGame_Fade>();
    }

    void OnEnable()
    {
        // Each time the object is enabled, another subscription is added, so UISceneManager is
        // told when a fade-out ends.
        ingameFade.fadeOutEnd += UISceneManager.instens.offFade;
    }

    /// <summary>
    /// This overload unwraps each ActionEvent's action and skips nulls. Handlers build up across
    /// calls because they are added with +=.
    /// </summary>
    public void setFadeAction(Color color, float time, float alpha, ActionEvent fadeInStart, ActionEvent fadeInEnd, ActionEvent fadeOutStart, ActionEvent fadeOutEnd)
    {
        image.color = color;
        ingameFade.fadeAlpha = alpha;
        ingameFade.FadeTime = time;
        if (fadeInStart != null)
        {
            ingameFade.fadeInStart += fadeInStart.action;
        }
        if (fadeInEnd != null)
        {
            ingameFade.fadeInEnd += fadeInEnd.action;
        }
        if (fadeOutStart != null)
        {
            ingameFade.fadeOutStart += fadeOutStart.action;
        }
        if (fadeOutEnd != null)
        {
            ingameFade.fadeOutEnd += fadeOutEnd.action;
        }
    }

    /// <summary>
    /// Same as the overload above, but it takes plain delegates directly.
    /// </summary>
    public void setFadeAction(Color color, float time, float alpha, System.Action fadeInStart, System.Action fadeInEnd, System.Action fadeOutStart, System.Action fadeOutEnd)
    {
        image.color = color;
        ingameFade.fadeAlpha = alpha;
        ingameFade.FadeTime = time;
        if (fadeInStart != null)
            ingameFade.fadeInStart += fadeInStart;
        if (fadeInEnd != null)
            ingameFade.fadeInEnd += fadeInEnd;
        if (fadeOutStart != null)
            ingameFade.fadeOutStart += fadeOutStart;
        if (fadeOutEnd != null)
            ingameFade.fadeOutEnd += fadeOutEnd;
    }


    public void offFadeOut(float time)
    {
        ingameFade.FadeTime = time;
        // The object's name is passed through to _FadeOut.
        ingameFade._FadeOut(gameObject.name);
    }
}
