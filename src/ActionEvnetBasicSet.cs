/*
 * Serializable inspector record pairing an ActionEvent with a description and three flags; it
 * holds data only.
 */
using UnityEngine;

[System.Serializable]
public class ActionEvnetBasicSet
{
    [TextArea(0, 3), Tooltip("설명")]
    public string CONTENT;
    [Tooltip("실행될 액션")]
    public ActionEvent actionEvent;
    public bool isEnable;
    public bool isMany;
    public bool isOption;
}
