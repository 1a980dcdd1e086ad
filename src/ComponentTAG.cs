using UnityEngine;

/// <summary>
/// A tag to send to the ResetActionTAG beside component.
/// </summary>
[System.Serializable]
public class ComponentTAG
{
    public Component component;
    public string tag;
}
