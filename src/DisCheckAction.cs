using UnityEngine;

/// <summary>
/// Fires action when the measured value (a distance or an angle) passes
/// solidTooth.checkRange(checkType, value, range, rangeMin).
/// </summary>
[System.Serializable]
public class DisCheckAction
{
    public string Content;
    public string tag;
    public Transform target;
    public CheckType checkType;
    public float range;
    public float rangeMin;
    public float checkValue;
    public bool isEnable;
    public bool isMany;
    public bool isOnlyTarget;
    public ActionEvent action;
    public ActionEvent actionFalse;
}
