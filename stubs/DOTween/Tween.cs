// Stand-in for DOTween (DG.Tweening): Tween and Tweener, the running tweens, and TweenExtensions, the calls on a tween handle.
using System;

namespace DG.Tweening
{
    /// <summary>
    /// A running tween. It starts playing when created, reads its start value at creation, advances
    /// by the engine's frame time (scaled, or unscaled after SetUpdate(true)) times its timeScale,
    /// writes the eased value each frame, and is done once its elapsed time reaches its duration.
    /// A tween tied to a target (a Transform, Image, Text or Camera) dies when that target is destroyed.
    /// </summary>
    public abstract class Tween
    {
        /// <summary>Speed of this tween: 1 is normal, 0.5 half speed.</summary>
        public float timeScale = 1f;

        internal float duration;
        internal float elapsed;
        internal Ease ease = EaseCurves.DefaultEase;
        internal bool isIndependentUpdate;
        internal bool playing = true;
        internal bool complete;
        internal bool killed;
        internal bool inRunner;

        internal UnityEngine.Object target;
        internal bool hasTarget;

        internal bool Running
        {
            get { return !killed && playing && !complete; }
        }

        internal bool TargetGone
        {
            get { return hasTarget && target == null; }
        }

        internal void Kill()
        {
            killed = true;
            playing = false;
        }

        /// <summary>Writes the value for elapsed fraction eased by the ease curve.</summary>
        internal abstract void Apply(float easedFraction);

        /// <summary>Writes the value at the current elapsed time; kills the tween if its target is gone.</summary>
        internal void ApplyElapsed()
        {
            if (TargetGone)
            {
                Kill();
                return;
            }
            float fraction = duration <= 0f ? 1f : elapsed / duration;
            try
            {
                Apply(EaseCurves.Evaluate(ease, fraction));
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogWarning("DOTween: a tween's target threw while updating; the tween is killed. " + e.Message);
                Kill();
            }
        }

        /// <summary>One frame of this tween.</summary>
        internal void Advance(float scaledDeltaTime, float unscaledDeltaTime)
        {
            if (!Running)
            {
                return;
            }
            float dt = (isIndependentUpdate ? unscaledDeltaTime : scaledDeltaTime) * timeScale;
            elapsed += dt;
            if (elapsed >= duration)
            {
                elapsed = duration;
                complete = true;
            }
            ApplyElapsed();
        }
    }

    /// <summary>A tween of one value; every DO* shortcut and DOTween.To return one.</summary>
    public abstract class Tweener : Tween
    {
        public Tweener SetEase(Ease ease)
        {
            this.ease = ease;
            return this;
        }

        /// <summary>With true the tween runs on unscaled time, so it plays while Time.timeScale is 0.</summary>
        public Tweener SetUpdate(bool isIndependentUpdate)
        {
            this.isIndependentUpdate = isIndependentUpdate;
            return this;
        }

        /// <summary>
        /// Gives the tween a new end value. The start value stays; the tween restarts from its beginning
        /// and keeps its play state. A tween whose value is not a Vector3 (or a look-at point) ignores it.
        /// </summary>
        public Tweener ChangeEndValue(UnityEngine.Vector3 newEndValue, bool snapStartValue = false)
        {
            if (killed)
            {
                return this;
            }
            if (!SetEndValue(newEndValue))
            {
                UnityEngine.Debug.LogWarning("DOTween: ChangeEndValue(Vector3) does not fit this tween's value type; ignored.");
                return this;
            }
            elapsed = 0f;
            complete = false;
            if (Running)
            {
                DOTweenFrameRunner.Add(this);
            }
            return this;
        }

        internal virtual bool SetEndValue(UnityEngine.Vector3 newEndValue)
        {
            return false;
        }

        internal Tweener Begin(float duration, UnityEngine.Object target)
        {
            this.duration = duration < 0f ? 0f : duration;
            this.target = target;
            hasTarget = !ReferenceEquals(target, null);
            DOTweenFrameRunner.Add(this);
            return this;
        }
    }

    /// <summary>
    /// The calls on a tween handle. As in DOTween they are extension methods, so they also take an empty
    /// (null) handle: then they log a warning, do nothing and return a neutral value (the null, false, 0).
    /// </summary>
    public static class TweenExtensions
    {
        /// <summary>Stops the tween where it is; Goto(..., true) plays it again.</summary>
        public static T Pause<T>(this T t) where T : Tween
        {
            if (!IsEmpty(t, "Pause"))
            {
                t.playing = false;
            }
            return t;
        }

        /// <summary>
        /// Sends the tween to the given time (seconds, clamped to 0..duration) and writes that value.
        /// Afterwards it plays if andPlay is true, otherwise it stays paused.
        /// </summary>
        public static void Goto(this Tween t, float to, bool andPlay = false)
        {
            if (IsEmpty(t, "Goto") || t.killed)
            {
                return;
            }
            if (to < 0f)
            {
                to = 0f;
            }
            t.elapsed = to >= t.duration ? t.duration : to;
            t.complete = t.elapsed >= t.duration;
            t.ApplyElapsed();
            if (t.killed)
            {
                return;
            }
            t.playing = andPlay;
            if (t.Running)
            {
                DOTweenFrameRunner.Add(t);
            }
        }

        /// <summary>True while the tween is running: not paused, not complete, not killed.</summary>
        public static bool IsPlaying(this Tween t)
        {
            if (IsEmpty(t, "IsPlaying"))
            {
                return false;
            }
            return t.Running;
        }

        public static float Duration(this Tween t, bool includeLoops = true)
        {
            if (IsEmpty(t, "Duration"))
            {
                return 0f;
            }
            return t.duration;
        }

        public static float ElapsedPercentage(this Tween t, bool includeLoops = true)
        {
            if (IsEmpty(t, "ElapsedPercentage"))
            {
                return 0f;
            }
            if (t.duration <= 0f)
            {
                return t.complete ? 1f : 0f;
            }
            return Math.Min(1f, t.elapsed / t.duration);
        }

        /// <summary>True, after a warning, when the handle is empty.</summary>
        static bool IsEmpty(Tween t, string call)
        {
            if (t != null)
            {
                return false;
            }
            UnityEngine.Debug.LogWarning("DOTween: " + call + " was called on an empty tween handle (null); nothing done.");
            return true;
        }
    }
}
