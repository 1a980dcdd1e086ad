using DG.Tweening;
using UnityEngine;

/// <summary>
/// A value blended from start to end over time seconds, shaped by changeCurve (0..1 on both axes,
/// linear when it has no keys) or by ease when useDOTween is set.
/// </summary>
[System.Serializable]
public class ChangerFloat
{
    public float start;
    public float end;
    public float time;
    public AnimationCurve changeCurve;
    public bool useDOTween;
    public Ease ease;
    public bool isMaxEndValue;

    /// <summary>
    /// The value t seconds into the blend. Past time the curve's last value holds; the linear
    /// blend keeps going unless isMaxEndValue is set.
    /// </summary>
    public float changeValue(float t)
    {
        float rate = time > 0 ? t / time : 1;
        if (isMaxEndValue)
        {
            rate = Mathf.Min(rate, 1);
        }
        if (useDOTween)
        {
            return DOVirtual.EasedValue(start, end, rate, ease);
        }
        if (changeCurve != null && changeCurve.length > 0)
        {
            rate = changeCurve.Evaluate(rate);
        }
        return Mathf.LerpUnclamped(start, end, rate);
    }

    /// <summary>
    /// changeValue reads start, end and time on every call, so there is nothing to rebuild here.
    /// </summary>
    public void reFirstSetting()
    {
    }
}
