/*
 * Counts entries, firing enterAction when the count goes from 0 to 1 and exitAction when it
 * returns to 0.
 */
using UnityEngine;

[AddComponentMenu("ActionSolid/Check/ActionCheckCount")]
public class ActionCheckCount : ActionEvent
{
    [SerializeField]
    ActionEvent enterAction;

    [SerializeField]
    ActionEvent exitAction;

    [SerializeField]
    int inCount;

    public override void action()
    {
        plusCount();
    }

    public void plusCount()
    {
        // Only the first entry fires enterAction; later entries only raise the count and continue
        // the chain.
        if(inCount == 0)
            enterAction.action();
        inCount++;
        base.action();
        
    }

    public void minusCount()
    {
        inCount--;
        if (inCount == 0)
            exitAction.action();
        else if (inCount < 0)
        {
            Debug.Log("0보다 작으면 안됩니다");
            inCount = 0;
        }
    }
}
