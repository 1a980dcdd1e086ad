// Stand-in for DOTween (DG.Tweening): the Ease and RotateMode enums and the DOSetter delegate.
namespace DG.Tweening
{
    /// <summary>
    /// Easing curves. The order of the values is DOTween's own, because scenes store them as numbers.
    /// Unset means "the default ease" (OutQuad, DOTween's default).
    /// </summary>
    public enum Ease
    {
        Unset,
        Linear,
        InSine,
        OutSine,
        InOutSine,
        InQuad,
        OutQuad,
        InOutQuad,
        InCubic,
        OutCubic,
        InOutCubic,
        InQuart,
        OutQuart,
        InOutQuart,
        InQuint,
        OutQuint,
        InOutQuint,
        InExpo,
        OutExpo,
        InOutExpo,
        InCirc,
        OutCirc,
        InOutCirc,
        InElastic,
        OutElastic,
        InOutElastic,
        InBack,
        OutBack,
        InOutBack,
        InBounce,
        OutBounce,
        InOutBounce,
        Flash,
        InFlash,
        OutFlash,
        InOutFlash,
        INTERNAL_Zero,
        INTERNAL_Custom
    }

    /// <summary>How a rotation tween reaches its end angles. Fast takes the shortest way on each axis.</summary>
    public enum RotateMode
    {
        Fast
    }

    /// <summary>Receives each new value of a DOTween.To tween.</summary>
    public delegate void DOSetter<in T>(T pNewValue);
}
