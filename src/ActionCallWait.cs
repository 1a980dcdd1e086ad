/*
 * Counts calls and runs the next actions only on the call whose count equals waitCallCount. Other
 * calls may trigger falseAction, depending on waitType. With callCountRESET set, the counter
 * returns to zero once it reaches waitMaxCallCount, so the pattern can repeat.
 */
using UnityEngine;

[AddComponentMenu("ActionSolid/Call/ActionCallWait")]
public class ActionCallWait : ActionEvent
{
    [SerializeField] private int   waitCallCount;
    [SerializeField] private int   waitMaxCallCount;
    [SerializeField] private WaitType    waitType;
    [SerializeField] private bool  callCountRESET = false;
    
    [SerializeField] private ActionEvent falseAction;

    [Header("ReadOnly")]
    [SerializeField] private int         callCount;

    private void Awake()
    {
        // A max of 0 means no separate max: it takes waitCallCount, so a reset happens on the
        // triggering call itself.
        if (waitMaxCallCount == 0)
        {
            waitMaxCallCount = waitCallCount;
        }
    }

    public override void action()
    {
        callCount++;

        if (callCount == waitCallCount)
        {
            base.action();
            // With FalseAndAction, the matching call runs falseAction as well, after the next
            // actions.
            if (waitType == WaitType.FalseAndAction)
            {
                falseAction.action();
            }
        }
        else
        {
            switch (waitType)
            {
                case WaitType.False:
                    if (falseAction != null)
                    {
                        falseAction.action();
                    }
                    break;
                case WaitType.CallBlock:
                    if (falseAction != null)
                    {
                        // CallBlock fires falseAction only outside the window from waitCallCount
                        // to waitMaxCallCount. For example, with 3 and 5, calls 1, 2 and any call
                        // past 5 fire it, while calls 4 and 5 do not.
                        if (callCount < waitCallCount || callCount > waitMaxCallCount)
                        {
                            falseAction.action();
                        }
                    }
                    break;
            }
        }
        if (callCountRESET)
        {
            if (callCount == waitMaxCallCount)
            {
                callCount = 0;
            }
        }
    }
}
