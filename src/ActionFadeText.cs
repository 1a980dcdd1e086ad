/*
 * Tweens a UI Text's alpha to endValue over delayTime with DOTween and runs the chained actions at
 * once, without waiting for the fade.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

[AddComponentMenu("ActionSolid/ActionFadeText")]
public class ActionFadeText : ActionEvent {

    [SerializeField]
    Text fadeText;

    [SerializeField, Range(0f, 1f)]
    float endValue;

    [SerializeField]
    float delayTime;
    
    public override void action () {
        fadeText.DOFade(endValue, delayTime);
        base.action();
    }
}
