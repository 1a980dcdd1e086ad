using DG.Tweening;
using UnityEngine;


/// <summary>
/// 씬 이동 후 카메라 바라보기 묶음 시스템입니다.
/// 씬에 등록된 카메라 바라보기 묶음 오브젝트가 하나일때 씬 넘어간 후 
/// tag 비교해서 바라보기 묶음 액션을 실행 하는 함수 입니다.
/// </summary>
[System.Serializable]
public class LoadSceneAction
{
    [TextArea(0, 3)]
    public string CONTENT;
    /// <summary>
    /// Compared against an object tag after a scene load to pick which action to run.
    /// </summary>
    public string tag;
    public ActionEvent action;
}
