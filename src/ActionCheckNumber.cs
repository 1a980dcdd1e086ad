/*
 * Fires trueAction when all tracked numbers are equal and falseAction otherwise, then continues
 * the chain. changeNum stores a number under its tag and can re-run the check at once.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActionCheckNumber : ActionEvent {

    [SerializeField]
    ActionEvent trueAction;

    [SerializeField]
    ActionEvent falseAction;

    [SerializeField]
    List<string> numTags;

    [SerializeField]
    int[] numCounts;

    void Awake()
    {
        // One slot per tag, all starting at 0, so slot indexes match positions in numTags and
        // every check passes until a number changes.
        numCounts = new int[numTags.Count];
    }

    public override void action()
    {
        // Each slot is compared with the first: [3,3,3] gives true, [3,3,4] gives false.
        int numRelay = numCounts[0];
        bool isTrue = true;
        if (numCounts.Length > 1)
        {
            for (int i = 1; i < numCounts.Length; i++)
            {
                if (numRelay != numCounts[i])
                {
                    isTrue = false;
                    break;
                }
            }
        }

        if (isTrue)
        {
            trueAction.action();
        }
        else
            falseAction.action();

        base.action();
    }

    public void changeNum(string numTag, int number,bool isActionCall)
    {
        // An unknown tag changes nothing, but the check still runs when isActionCall is set.
        if (numTags.Contains(numTag))
        {
            numCounts[numTags.IndexOf(numTag)] = number;
        }
        if(isActionCall)
            action();
    }
}
