// Stand-in for DOTween (DG.Tweening): the DOTween entry point and the frame loop that advances tweens.
using System.Collections.Generic;

namespace DG.Tweening
{
    public static class DOTween
    {
        /// <summary>Tweens a value from startValue to endValue over duration seconds, handing each value to setter.</summary>
        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            FloatTweener t = new FloatTweener(startValue, endValue, x => setter(x));
            return t.Begin(duration, null);
        }
    }

    /// <summary>
    /// Advances every running tween once per engine frame (UnityEngine.Host.Tick) and forgets them all
    /// when the world is reset (UnityEngine.Host.Resetting). Subscribes once, in its static constructor,
    /// which runs when the first tween is created.
    /// </summary>
    internal static class DOTweenFrameRunner
    {
        static readonly List<Tween> running = new List<Tween>();

        static DOTweenFrameRunner()
        {
            UnityEngine.Host.Tick += OnTick;
            UnityEngine.Host.Resetting += OnResetting;
        }

        internal static void Add(Tween t)
        {
            if (!t.inRunner)
            {
                t.inRunner = true;
                running.Add(t);
            }
        }

        static void OnTick(float scaledDeltaTime, float unscaledDeltaTime)
        {
            if (running.Count == 0)
            {
                return;
            }
            // Tweens created by a setter during this loop start on the next frame.
            Tween[] now = running.ToArray();
            for (int i = 0; i < now.Length; i++)
            {
                now[i].Advance(scaledDeltaTime, unscaledDeltaTime);
            }
            running.RemoveAll(Drop);
        }

        static bool Drop(Tween t)
        {
            if (t.Running)
            {
                return false;
            }
            t.inRunner = false;
            return true;
        }

        static void OnResetting()
        {
            for (int i = 0; i < running.Count; i++)
            {
                running[i].Kill();
                running[i].inRunner = false;
            }
            running.Clear();
        }
    }
}
