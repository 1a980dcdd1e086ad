using UnityEngine;

/// <summary>
/// A target switched between changeLayer and agoLayer, with an action for each switch.
/// </summary>
[System.Serializable]
public class LayerChanger
{
    public GameObject target;
    public int agoLayer;
    public int changeLayer;
    public bool isChangeEnable;
    public bool isChangeMany;
    public ActionEvent changeAction;
    public bool isResetEnable;
    public bool isResetMany;
    public ActionEvent resetAction;
}
