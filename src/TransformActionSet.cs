using UnityEngine;

/// <summary>
/// A patrol point and the next actions handed to the mover when it is reached.
/// </summary>
[System.Serializable]
public class TransformActionSet
{
    public Transform target;
    public ActionEvent[] actionEvent;
    public bool enable;
    public bool isMany;
}
