// Stand-in for DOTween (DG.Tweening): the DO* shortcuts on Transform, Camera, UI Image and UI Text.
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>
        /// DOTween's DOMove and DOLocalMove also take an optional snapping flag that rounds values
        /// to whole numbers; these stubs have no such argument.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return new Vector3Tweener(target.position, endValue, v => target.position = v).Begin(duration, target);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return new Vector3Tweener(target.localPosition, endValue, v => target.localPosition = v).Begin(duration, target);
        }

        /// <summary>Tweens only the world y; x and z stay whatever they are each frame.</summary>
        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            return new FloatTweener(target.position.y, endValue, y =>
            {
                Vector3 p = target.position;
                p.y = y;
                target.position = p;
            }).Begin(duration, target);
        }

        /// <summary>
        /// The mode argument is never read. RotateMode here holds only Fast, and each axis turns
        /// the shortest way through ShortestEuler, whereas DOTween also offers FastBeyond360,
        /// WorldAxisAdd and LocalAxisAdd.
        /// </summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return new Vector3Tweener(target.eulerAngles, endValue, v => target.eulerAngles = v, ShortestEuler).Begin(duration, target);
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return new Vector3Tweener(target.localEulerAngles, endValue, v => target.localEulerAngles = v, ShortestEuler).Begin(duration, target);
        }

        public static Tweener DORotateQuaternion(this Transform target, Quaternion endValue, float duration)
        {
            return new QuaternionTweener(target.rotation, endValue, q => target.rotation = q).Begin(duration, target);
        }

        public static Tweener DOLocalRotateQuaternion(this Transform target, Quaternion endValue, float duration)
        {
            return new QuaternionTweener(target.localRotation, endValue, q => target.localRotation = q).Begin(duration, target);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return new Vector3Tweener(target.localScale, endValue, v => target.localScale = v).Begin(duration, target);
        }

        /// <summary>Turns the transform to face the point (world up). ChangeEndValue takes a new point.</summary>
        public static Tweener DOLookAt(this Transform target, Vector3 towards, float duration)
        {
            Quaternion start = target.rotation;
            System.Func<Vector3, Quaternion> facing = point =>
            {
                Vector3 dir = point - target.position;
                return dir.sqrMagnitude < 1e-12f ? target.rotation : Quaternion.LookRotation(dir);
            };
            return new QuaternionTweener(start, facing(towards), q => target.rotation = q, facing).Begin(duration, target);
        }

        public static Tweener DOOrthoSize(this Camera target, float endValue, float duration)
        {
            return new FloatTweener(target.orthographicSize, endValue, s => target.orthographicSize = s).Begin(duration, target);
        }

        /// <summary>End angles moved by whole turns so each axis turns the shortest way from start.</summary>
        static Vector3 ShortestEuler(Vector3 start, Vector3 requested)
        {
            return new Vector3(
                start.x + WrapDelta(requested.x - start.x),
                start.y + WrapDelta(requested.y - start.y),
                start.z + WrapDelta(requested.z - start.z));
        }

        static float WrapDelta(float delta)
        {
            delta %= 360f;
            if (delta > 180f)
            {
                delta -= 360f;
            }
            else if (delta < -180f)
            {
                delta += 360f;
            }
            return delta;
        }
    }

    public static class DOTweenUIShortcuts
    {
        /// <summary>Tweens only the alpha; the colour's other channels stay whatever they are each frame.</summary>
        public static Tweener DOFade(this UnityEngine.UI.Image target, float endValue, float duration)
        {
            return new FloatTweener(target.color.a, endValue, a =>
            {
                Color c = target.color;
                c.a = a;
                target.color = c;
            }).Begin(duration, target);
        }

        public static Tweener DOColor(this UnityEngine.UI.Image target, Color endValue, float duration)
        {
            return new ColorTweener(target.color, endValue, c => target.color = c).Begin(duration, target);
        }

        public static Tweener DOFade(this UnityEngine.UI.Text target, float endValue, float duration)
        {
            return new FloatTweener(target.color.a, endValue, a =>
            {
                Color c = target.color;
                c.a = a;
                target.color = c;
            }).Begin(duration, target);
        }
    }
}
