/*
 * Checks components' enabled flags and GameObjects' active state, running a true or false action
 * for each set. ActionCheckEnable runs every active-state set, then every enabled-state set, then
 * the base action.
 */
using UnityEngine;

[System.Serializable]
public class EnableActionSet
{
    public MonoBehaviour target;
    public bool checkBool;
    public ActionEvent trueAction;
    public ActionEvent falseAction;

    public void actionCall()
    {
        // The false branch also runs when trueAction or target is missing, not only when the state
        // differs from checkBool.
        if (trueAction != null && target != null && target.enabled == checkBool)
        {
            trueAction.action();
        }
        else
        {
            if(falseAction != null)
                falseAction.action();
        }
    }
}

[System.Serializable]
public class ActiveActionSet
{
    public GameObject target;
    public bool checkBool;
    public ActionEvent trueAction;
    public ActionEvent falseAction;

    public void actionCall()
    {
        // activeInHierarchy is false for an object that is itself active but sits under an
        // inactive parent.
        if (trueAction != null && target != null && target.activeInHierarchy == checkBool)
        {
            trueAction.action();
        }
        else
        {
            if (falseAction != null)
                falseAction.action();
        }
    }

}

[AddComponentMenu("ActionSolid/Check/ActionCheckEnable")]
public class ActionCheckEnable : ActionEvent {

    [SerializeField]
    System.Collections.Generic.List<ActiveActionSet> activeCheckList;
    [SerializeField]
    System.Collections.Generic.List<EnableActionSet> enableCheckList;

    public override void action()
    {
        if (activeCheckList != null && activeCheckList.Count > 0)
        {
            for (int i = 0; i < activeCheckList.Count; i++)
            {
                activeCheckList[i].actionCall();
            }
        }

        if (enableCheckList != null && enableCheckList.Count > 0)
        {
            for (int i = 0; i < enableCheckList.Count; i++)
            {
                enableCheckList[i].actionCall();
            }
        }
        base.action();
    }
}
