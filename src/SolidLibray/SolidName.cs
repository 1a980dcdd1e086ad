/*
 * Declares a property attribute holding a display name, an optional tooltip, an optional slider
 * range and a development flag, which the SolidNameOpen drawer reads to draw the field. Each
 * constructor sets only the fields it takes; the others keep null, false or zero.
 */
using UnityEngine;

namespace SolidLibray
{
    /// <summary>
    /// 이름 / 오브젝트 타입 쓰기
    /// </summary>
    [System.AttributeUsageAttribute(System.AttributeTargets.All, Inherited = true, AllowMultiple = false)]
    public class SolidName : PropertyAttribute
    {
        /// <summary>
        /// 보여줄 이름
        /// </summary>
        public readonly string name;
        /// <summary>
        /// Set to true only by the two constructors that take min and max, and it makes the drawer
        /// show a slider.
        /// </summary>
        public readonly bool range;
        public readonly float min;
        public readonly float max;
        public readonly bool isDevelop;
        public readonly string tooltip;

        /// <summary>
        /// Unlike the named forms, this one defaults isDevelop to true; its name stays null, so the
        /// drawer uses the field's own label.
        /// </summary>
        public SolidName(bool isDevelop = true)
        {
            this.isDevelop = isDevelop;
        }
        public SolidName(string name , bool isDevelop = false)
        {
            this.name = name;
            this.isDevelop = isDevelop;
        }
        public SolidName(string name , string tooltip, bool isDevelop = false)
        {
            this.name = name;
            this.isDevelop = isDevelop;
            this.tooltip = tooltip;
        }

        public SolidName(string name , float min , float max , bool isDevelop = false)
        {
            this.name = name;
            this.range = true;
            this.min = min;
            this.max = max;
            this.isDevelop = isDevelop;
        }
        public SolidName(string name, float min, float max, string tooltip, bool isDevelop = false)
        {
            this.name = name;
            this.range =true;
            this.min = min;
            this.max = max;
            this.isDevelop = isDevelop;
            this.tooltip = tooltip;
        }
    }
}
