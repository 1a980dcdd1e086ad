// Stand-in for DOTween (DG.Tweening): the easing math behind the Ease values.
using System;

namespace DG.Tweening
{
    /// <summary>
    /// Maps elapsed fraction t (0..1) to an eased fraction. The common curve families are computed;
    /// the Flash family and INTERNAL_Custom fall back to linear.
    /// </summary>
    internal static class EaseCurves
    {
        public const Ease DefaultEase = Ease.OutQuad;

        /// <summary>
        /// Every Back curve below uses this fixed overshoot, which is DOTween's default; this stub
        /// gives no way to pass a different overshoot or amplitude.
        /// </summary>
        const float BackOvershoot = 1.70158f;

        public static float Evaluate(Ease ease, float t)
        {
            if (t <= 0f)
            {
                return ease == Ease.INTERNAL_Zero ? 1f : 0f;
            }
            if (t >= 1f)
            {
                return 1f;
            }
            switch (ease)
            {
                case Ease.Unset: return Evaluate(DefaultEase, t);
                case Ease.Linear: return t;

                case Ease.InSine: return 1f - (float)Math.Cos(t * Math.PI / 2.0);
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2.0);
                case Ease.InOutSine: return -((float)Math.Cos(Math.PI * t) - 1f) / 2f;

                case Ease.InQuad: return PowIn(t, 2);
                case Ease.OutQuad: return PowOut(t, 2);
                case Ease.InOutQuad: return PowInOut(t, 2);
                case Ease.InCubic: return PowIn(t, 3);
                case Ease.OutCubic: return PowOut(t, 3);
                case Ease.InOutCubic: return PowInOut(t, 3);
                case Ease.InQuart: return PowIn(t, 4);
                case Ease.OutQuart: return PowOut(t, 4);
                case Ease.InOutQuart: return PowInOut(t, 4);
                case Ease.InQuint: return PowIn(t, 5);
                case Ease.OutQuint: return PowOut(t, 5);
                case Ease.InOutQuint: return PowInOut(t, 5);

                case Ease.InExpo: return (float)Math.Pow(2, 10 * t - 10);
                case Ease.OutExpo: return 1f - (float)Math.Pow(2, -10 * t);
                case Ease.InOutExpo:
                    return t < 0.5f
                        ? (float)Math.Pow(2, 20 * t - 10) / 2f
                        : (2f - (float)Math.Pow(2, -20 * t + 10)) / 2f;

                case Ease.InCirc: return 1f - (float)Math.Sqrt(1 - t * t);
                case Ease.OutCirc: return (float)Math.Sqrt(1 - (t - 1) * (t - 1));
                case Ease.InOutCirc:
                    return t < 0.5f
                        ? (1f - (float)Math.Sqrt(1 - 4 * t * t)) / 2f
                        : ((float)Math.Sqrt(1 - (-2 * t + 2) * (-2 * t + 2)) + 1f) / 2f;

                case Ease.InElastic:
                    return -(float)(Math.Pow(2, 10 * t - 10) * Math.Sin((t * 10 - 10.75) * (2 * Math.PI / 3)));
                case Ease.OutElastic:
                    return (float)(Math.Pow(2, -10 * t) * Math.Sin((t * 10 - 0.75) * (2 * Math.PI / 3)) + 1);
                case Ease.InOutElastic:
                    {
                        double c = 2 * Math.PI / 4.5;
                        return t < 0.5f
                            ? (float)(-(Math.Pow(2, 20 * t - 10) * Math.Sin((20 * t - 11.125) * c)) / 2)
                            : (float)(Math.Pow(2, -20 * t + 10) * Math.Sin((20 * t - 11.125) * c) / 2 + 1);
                    }

                case Ease.InBack:
                    {
                        float c3 = BackOvershoot + 1f;
                        return c3 * t * t * t - BackOvershoot * t * t;
                    }
                case Ease.OutBack:
                    {
                        float c3 = BackOvershoot + 1f;
                        float u = t - 1f;
                        return 1f + c3 * u * u * u + BackOvershoot * u * u;
                    }
                case Ease.InOutBack:
                    {
                        float c2 = BackOvershoot * 1.525f;
                        return t < 0.5f
                            ? (2 * t) * (2 * t) * ((c2 + 1) * 2 * t - c2) / 2f
                            : ((2 * t - 2) * (2 * t - 2) * ((c2 + 1) * (t * 2 - 2) + c2) + 2) / 2f;
                    }

                case Ease.InBounce: return 1f - BounceOut(1f - t);
                case Ease.OutBounce: return BounceOut(t);
                case Ease.InOutBounce:
                    return t < 0.5f
                        ? (1f - BounceOut(1f - 2f * t)) / 2f
                        : (1f + BounceOut(2f * t - 1f)) / 2f;

                case Ease.INTERNAL_Zero: return 1f;
                default: return t;
            }
        }

        static float PowIn(float t, int power)
        {
            return (float)Math.Pow(t, power);
        }

        static float PowOut(float t, int power)
        {
            return 1f - (float)Math.Pow(1f - t, power);
        }

        static float PowInOut(float t, int power)
        {
            return t < 0.5f
                ? (float)(Math.Pow(2, power - 1) * Math.Pow(t, power))
                : 1f - (float)Math.Pow(-2f * t + 2f, power) / 2f;
        }

        static float BounceOut(float t)
        {
            const float n = 7.5625f;
            const float d = 2.75f;
            if (t < 1f / d)
            {
                return n * t * t;
            }
            if (t < 2f / d)
            {
                t -= 1.5f / d;
                return n * t * t + 0.75f;
            }
            if (t < 2.5f / d)
            {
                t -= 2.25f / d;
                return n * t * t + 0.9375f;
            }
            t -= 2.625f / d;
            return n * t * t + 0.984375f;
        }
    }
}
