/// <summary>
/// 액션 체인지 넘버 체크
/// </summary>

public class ActionChangeNumberCheck : ActionEvent
{
    [UnityEngine.SerializeField]
    ActionCheckNumber checker;

    /// <summary>
    /// 바꿀 체크번호 태그
    /// </summary>
    [UnityEngine.SerializeField]
    string numTag;

    /// <summary>
    /// 바꿀 번호
    /// </summary>
    [UnityEngine.SerializeField]
    int number;

    /// <summary>
    /// 변경 후 바로 액션 실행 여부
    /// </summary>
    [UnityEngine.SerializeField]
    bool isActionCall;

    public override void action()
    {
        // checker must be assigned or this throws. isActionCall is passed through to changeNum
        // unchanged.
        checker.changeNum(numTag, number, isActionCall);
        base.action();
    }
}
