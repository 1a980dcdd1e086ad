// Stand-in for DOTween (DG.Tweening): the value kinds a tween can carry (float, Vector3, Color, Quaternion).
using System;
using UnityEngine;

namespace DG.Tweening
{
    internal sealed class FloatTweener : Tweener
    {
        readonly float start;
        readonly float end;
        readonly Action<float> setter;

        public FloatTweener(float start, float end, Action<float> setter)
        {
            this.start = start;
            this.end = end;
            this.setter = setter;
        }

        internal override void Apply(float f)
        {
            setter(start + (end - start) * f);
        }
    }

    internal sealed class Vector3Tweener : Tweener
    {
        readonly Vector3 start;
        Vector3 end;
        readonly Action<Vector3> setter;
        readonly Func<Vector3, Vector3, Vector3> endFromRequested;

        /// <param name="endFromRequested">Turns a requested end value into the one to reach (start, requested): used by rotations to take the shortest way.</param>
        public Vector3Tweener(Vector3 start, Vector3 end, Action<Vector3> setter, Func<Vector3, Vector3, Vector3> endFromRequested = null)
        {
            this.start = start;
            this.setter = setter;
            this.endFromRequested = endFromRequested;
            SetEndValue(end);
        }

        internal override bool SetEndValue(Vector3 requested)
        {
            end = endFromRequested == null ? requested : endFromRequested(start, requested);
            return true;
        }

        internal override void Apply(float f)
        {
            setter(new Vector3(
                start.x + (end.x - start.x) * f,
                start.y + (end.y - start.y) * f,
                start.z + (end.z - start.z) * f));
        }
    }

    internal sealed class ColorTweener : Tweener
    {
        readonly Color start;
        readonly Color end;
        readonly Action<Color> setter;

        public ColorTweener(Color start, Color end, Action<Color> setter)
        {
            this.start = start;
            this.end = end;
            this.setter = setter;
        }

        internal override void Apply(float f)
        {
            setter(new Color(
                start.r + (end.r - start.r) * f,
                start.g + (end.g - start.g) * f,
                start.b + (end.b - start.b) * f,
                start.a + (end.a - start.a) * f));
        }
    }

    internal sealed class QuaternionTweener : Tweener
    {
        readonly Quaternion start;
        Quaternion end;
        readonly Action<Quaternion> setter;
        readonly Func<Vector3, Quaternion> endFromPoint;

        /// <param name="endFromPoint">For a look-at tween: the rotation that faces a given point (used by ChangeEndValue).</param>
        public QuaternionTweener(Quaternion start, Quaternion end, Action<Quaternion> setter, Func<Vector3, Quaternion> endFromPoint = null)
        {
            this.start = start;
            this.end = end;
            this.setter = setter;
            this.endFromPoint = endFromPoint;
        }

        internal override bool SetEndValue(Vector3 point)
        {
            if (endFromPoint == null)
            {
                return false;
            }
            end = endFromPoint(point);
            return true;
        }

        internal override void Apply(float f)
        {
            setter(SlerpUnclamped(start, end, f));
        }

        static Quaternion SlerpUnclamped(Quaternion a, Quaternion b, float t)
        {
            double dot = (double)a.x * b.x + (double)a.y * b.y + (double)a.z * b.z + (double)a.w * b.w;
            double bx = b.x, by = b.y, bz = b.z, bw = b.w;
            if (dot < 0)
            {
                dot = -dot;
                bx = -bx; by = -by; bz = -bz; bw = -bw;
            }
            double wa, wb;
            if (dot > 0.9995)
            {
                wa = 1 - t;
                wb = t;
            }
            else
            {
                double theta = Math.Acos(Math.Min(1.0, dot));
                double sin = Math.Sin(theta);
                wa = Math.Sin((1 - t) * theta) / sin;
                wb = Math.Sin(t * theta) / sin;
            }
            double x = wa * a.x + wb * bx;
            double y = wa * a.y + wb * by;
            double z = wa * a.z + wb * bz;
            double w = wa * a.w + wb * bw;
            double len = Math.Sqrt(x * x + y * y + z * z + w * w);
            if (len < 1e-9)
            {
                return b;
            }
            return new Quaternion((float)(x / len), (float)(y / len), (float)(z / len), (float)(w / len));
        }
    }
}
