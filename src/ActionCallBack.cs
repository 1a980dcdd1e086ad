using System;
using UnityEngine;

/* Action 35(+01)
 * 콜백을 호출함
 */

[AddComponentMenu("ActionSolid/Call/ActionCallBack")]
public class ActionCallBack : ActionEvent
{
    /// <summary>
    /// 콜백 담는곳
    /// </summary>
    [SerializeField]
    private Action callBack;
    /// <summary>
    /// 콜백 설정
    /// </summary>
    /// <param name="setAction">설정할 콜백함수</param>
    public void setCallBack(Action setAction)
    {
        // A new callback replaces the previous one, and passing null disables it.
        callBack = setAction;
    }
    /// <summary>
    /// 액션 때릴때 콜
    /// </summary>
    public override void action()
    {
        if(callBack != null)
        {
            callBack();
        }
        base.action();
    }
}
