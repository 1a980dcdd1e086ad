using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The game's shared helpers: a cached frame wait, sign and range checks, grid snapping, turning
/// toward a target, component copies, the first-run language and debug gizmos.
/// </summary>
public static class solidTooth
{
    public static readonly WaitForEndOfFrame WaitFrame = new WaitForEndOfFrame();

    public static float absFloat(this float value)
    {
        return Mathf.Abs(value);
    }

    /// <summary>
    /// -1, 0 or 1 by the sign of value.
    /// </summary>
    public static int directionFloat(this float value)
    {
        return value > 0 ? 1 : value < 0 ? -1 : 0;
    }

    /// <summary>
    /// When rangeMin is above 0 it acts as the upper bound, with range the lower; e.g. UP with
    /// range 3 and rangeMin 10 passes for 5.
    /// </summary>
    public static bool checkRange(CheckType checkType, float value, float range, float rangeMin)
    {
        switch (checkType)
        {
            case CheckType.UP:
                return rangeMin > 0 ? (rangeMin > value && value > range) : value > range;
            case CheckType.DOWN:
                return rangeMin > 0 ? (rangeMin < value && value < range) : value < range;
            case CheckType.EQUAL:
                return rangeMin > 0 ? (rangeMin == value) : value == range;
            case CheckType.UP_AND_EQUAL:
                return rangeMin > 0 ? (rangeMin >= value && value >= range) : value >= range;
            case CheckType.DOWN_AND_EQUAL:
                return rangeMin > 0 ? (rangeMin <= value && value <= range) : value <= range;
            default:
                return false;
        }
    }

    /// <summary>
    /// Snaps value to the nearest multiple of unit; unit 2 turns 4.8 into 4 and 5.2 into 6.
    /// </summary>
    public static float roundingOff(this float value, float unit)
    {
        return Mathf.Round(value / unit) * unit;
    }

    /// <summary>
    /// value held inside min..max.
    /// </summary>
    public static float checkRange(this float value, float min, float max)
    {
        return Mathf.Clamp(value, min, max);
    }

    /// <summary>
    /// An angle in degrees brought into -180..180; 270 gives -90.
    /// </summary>
    public static float Angle180(this float angle)
    {
        return Mathf.DeltaAngle(0, angle);
    }

    public static float MinMaxRange(float min, float max, float value)
    {
        return Mathf.Clamp(value, min, max);
    }

    public static int RandomIndex(int length)
    {
        return Random.Range(0, length);
    }

    /// <summary>
    /// Adds a T to destination with the public fields of original, so each object gets its own.
    /// </summary>
    public static T CopyComponent<T>(T original, GameObject destination) where T : Component
    {
        T copy = destination.AddComponent<T>();
        foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (field.DeclaringType.IsSubclassOf(typeof(MonoBehaviour)))
            {
                field.SetValue(copy, field.GetValue(original));
            }
        }
        return copy;
    }

    /// <summary>
    /// Appends the T components of every descendant of root, in hierarchy order, root excluded.
    /// </summary>
    public static void getChildsComponent<T>(Transform root, List<T> list)
    {
        for (int i = 0; i < root.childCount; i++)
        {
            Transform child = root.GetChild(i);
            list.AddRange(child.GetComponents<T>());
            getChildsComponent(child, list);
        }
    }

    /// <summary>
    /// Faces self toward target at once, turning about the vertical axis only.
    /// </summary>
    public static void lookAtTarget(Transform self, Transform target)
    {
        Vector3 point = target.position;
        point.y = self.position.y;
        self.LookAt(point);
    }

    public static bool rotateTargetRotate(Transform target, Transform self, float speed)
    {
        return rotateTargetRotate(target.position, self, speed);
    }

    /// <summary>
    /// Turns self about the vertical axis toward target by speed degrees a second for this frame;
    /// true while it does not face the target yet.
    /// </summary>
    public static bool rotateTargetRotate(Vector3 target, Transform self, float speed)
    {
        Vector3 dir = target - self.position;
        dir.y = 0;
        Quaternion look = Quaternion.LookRotation(dir);
        self.rotation = Quaternion.RotateTowards(self.rotation, look, speed * Time.deltaTime);
        return Quaternion.Angle(self.rotation, look) > 0.1f;
    }

    /// <summary>
    /// Stores the game language that matches the device language; English when none does.
    /// </summary>
    public static void ToCountryCodeSetLanguage(SystemLanguage systemLanguage)
    {
        Language language;
        switch (systemLanguage)
        {
            case SystemLanguage.Korean:
                language = Language.KOR;
                break;
            case SystemLanguage.Chinese:
            case SystemLanguage.ChineseSimplified:
                language = Language.CHI_1;
                break;
            case SystemLanguage.ChineseTraditional:
                language = Language.CHI_2;
                break;
            case SystemLanguage.Japanese:
                language = Language.JPN;
                break;
            default:
                language = Language.ENG;
                break;
        }
        UISceneManager.instens.GameDataManager().changeLanguage(language);
    }

    public static TestGizmo setGizmo(Transform target)
    {
        return target.gameObject.AddComponent<TestGizmo>();
    }

    public static TestGizmo newGizmo()
    {
        return setGizmo(new GameObject().transform);
    }

    /// <summary>
    /// Sets the layer of target, and with changeChild of all its descendants too.
    /// </summary>
    public static void SetLayer(this GameObject target, int layer, bool changeChild)
    {
        target.layer = layer;
        if (changeChild)
        {
            foreach (Transform child in target.transform)
            {
                child.gameObject.SetLayer(layer, true);
            }
        }
    }
}
