using UnityEngine;

/// <summary>
/// This class is marked [System.Serializable], so Unity shows these fields in the inspector
/// when it is used as a field.
/// </summary>
[System.Serializable]
public class AIActionSet
{
    [Tooltip("대기")]
    public ActionEvent idle;
    [Tooltip("인식")]
    public ActionEvent look;
    [Tooltip("추격")]
    public ActionEvent chase;
    [Tooltip("공격")]
    public ActionEvent attack;
    [Tooltip("상호작용")]
    public ActionEvent etc;
    [Tooltip("게임오버")]
    public ActionEvent gameOver;
}
