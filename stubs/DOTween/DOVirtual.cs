// Stand-in for DOTween (DG.Tweening): DOVirtual, the eased value between two numbers.
namespace DG.Tweening
{
    public static class DOVirtual
    {
        public static float EasedValue(float from, float to, float lifetimePercentage, Ease easeType)
        {
            return from + (to - from) * EaseCurves.Evaluate(easeType, lifetimePercentage);
        }
    }
}
