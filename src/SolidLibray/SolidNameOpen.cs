using System;
using UnityEngine;
using SolidLibray;

#if UNITY_EDITOR
using UnityEditor;

namespace SolidLibray
{
    [CustomPropertyDrawer(typeof(SolidName))]
    public class SolidNameOpen : PropertyDrawer
    {
        public override void OnGUI(Rect position, SerializedProperty property, GUIContent label)
        {
            SolidName name = attribute as SolidName;

            string changeString = name.name != null ? name.name : label.text;
            changeString = changeString.Length > 1 ? changeString.Substring(0, 1).ToUpper() + changeString.Substring(1, changeString.Length - 1) : changeString;
            label.text = name.isDevelop ? "(개발용)" + changeString  : changeString;
            if (name.tooltip != null && name.tooltip.Length > 1) label.tooltip = name.tooltip;
            if (name.range)
            {
                EditorGUI.Slider(position, property, name.min, name.max, label);
            }
            else
            {
                EditorGUI.PropertyField(position, property, label, true);
            }
        }
    }
}
#endif
