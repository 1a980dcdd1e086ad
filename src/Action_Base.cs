/*
 * Logs debugText with a prefix, then continues the action chain.
 */
using UnityEngine;

[AddComponentMenu("ActionSolid/ActionDebug")]
public class Action_Base : ActionEvent
{
    public string debugText;

    public override void action()
    {
        Debug.Log("액션 발동 : " + debugText);
        base.action();
    }
}
