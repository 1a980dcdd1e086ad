/*
 * Serializable inspector record that groups an ActionEvent with a tag string, a description, a
 * list of AniParameter values and several boolean flags; it holds data only.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ActionAniComponent
{
    [TextArea(0,5), Tooltip("설명")]
    public string CONTENTS;
    [Tooltip("반복 사용하는지 체크")]
    public bool isMany;
    [Tooltip("Action 종류")]
    public string tag;
    [Tooltip("Action 스크립트")]
    public ActionEvent action;
    [Tooltip("특정값을 체크해야 하는경우")]
    public bool check;
    [Tooltip("하나만 True면 되는경우 체크")]
    public bool isOr;
    [Tooltip("체크할 특정값 이름과 값")]
    public List<AniParameter> parameters;
    /// <summary>
    /// Defaults to true, so a newly added entry starts enabled.
    /// </summary>
    [Tooltip("사용가능한 상태 체크")]
    public bool isEnable = true;
}
