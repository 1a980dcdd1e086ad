/*
 * A gate that continues the chain only when every named bool flag is true. action walks the flags
 * in order, runs the action of each enabled true flag it passes, and stops at the first false flag
 * to run falseAction instead. changeValueTag sets a flag by name and by default re-runs the check;
 * the longer overload also sets the flag's enable and many settings.
 */
using UnityEngine;

[System.Serializable]
public class checkBoolSet
{
    public string name;
    public bool value;
    public ActionEvent action;
    public bool isEnable;
    public bool isMany;
}

[AddComponentMenu("ActionSolid/Check/ActionCheckValue")]
public class ActionCheckValue : ActionEvent
{
    [SerializeField]
    System.Collections.Generic.List<checkBoolSet> tags;
    [SerializeField]
    ActionEvent falseAction;

    public override void action()
    {
        // An empty tag list passes straight to the base action.
        bool isTureAction = true;
        for (int i = 0; i < tags.Count; i++)
        {
            if (!tags[i].value)
            {
                if (falseAction != null)
                {
                    falseAction.action();
                }
                isTureAction = false;
                // Later flags are not visited, but actions of earlier true flags have already run:
                // for [true, false, true], the first flag's action fires, then falseAction.
                break;
            }
            else
            {
                if (tags[i].action != null && tags[i].isEnable)
                {
                    tags[i].action.action();
                    // Without isMany, a flag's action fires only once until it is re-enabled.
                    if (!tags[i].isMany)
                    {
                        tags[i].isEnable = false;
                    }
                }
            }
        }
        if (isTureAction)
            base.action();

    }

    public void changeValueTag(string tagName, bool value, bool startAction = true)
    {
        for (int i = 0; i < tags.Count; i++)
        {
            // Only the first flag with a matching name is changed; duplicates further down are
            // ignored.
            if (tags[i].name == tagName)
            {
                tags[i].value = value;
                if (startAction)
                {
                    action();
                }
                
                return;
            }
        }
        Debug.Log("해당하는 태그가 없습니다." + tagName);
    }

    public void changeValueTag(string tagName, bool value,bool enable, bool many, bool startAction = true)
    {
        for (int i = 0; i < tags.Count; i++)
        {
            if (tags[i].name == tagName)
            {
                tags[i].value = value;
                // enable and many are only applied when the flag has an action to run.
                if (tags[i].action != null)
                {
                    tags[i].isEnable = enable;
                    tags[i].isMany = many;
                }
                if (startAction)
                {
                    action();
                }
                return;
            }
        }

        Debug.Log("해당하는 태그가 없습니다." + tagName);
    }
}
