using System.Collections;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Tween settings (delayTime is the duration) and the handle of the tween started with them.
/// </summary>
[System.Serializable]
public class DoTweenSet
{
    public bool isUse;
    public float delayTime;
    public Ease ease;
    public float startValue;
    public float endValue;
    public Tweener tweener;

    /// <summary>
    /// Started as a coroutine with the tween; drops the handle once delayTime has passed.
    /// </summary>
    public IEnumerator tweenerEnd()
    {
        yield return new WaitForSeconds(delayTime);
        tweener = null;
    }

    public void tweenStop()
    {
        tweener.Pause();
        tweener = null;
    }

    public Tweener DOMove(Transform target, Vector3 endPos, float duration, Ease ease)
    {
        return target.DOMove(endPos, duration).SetEase(ease);
    }
}
