/*
 * Sends lists of AniParameter values to AnimationManager targets from a coroutine, optionally one
 * per frame, and runs the chain at the end of the following frame. getValue and setBalanceTagDelay
 * read and write single stored parameter values picked by a tag string, and a written value is
 * what the next send uses.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class AnimatorCtrl
{
    [Tooltip("컨트롤할 AnimationManager")]
    public AnimationManager target;
    [Tooltip("Parametor로 전달할 값")]
    public AniParameter[] aniParameter;
}

[AddComponentMenu("ActionSolid/ActionSendAniParameter")]
public class ActionSendAniParameter : ActionEvent, I_BalanceTagDelay
{
    [SerializeField]
    bool isFrameWait;

    [SerializeField, Tooltip("실행할 애니메이터")]
    List<AnimatorCtrl> targets = new List<AnimatorCtrl>();

    /// <summary>
    /// A disabled component neither sends parameters nor runs its chain.
    /// </summary>
    public override void action()
    {
        if (enabled)
        {
            StartCoroutine(sendAniPara());
        }
    }

    /// <summary>
    /// The tag has the form index#name#type: "1#speed#float" reads the float of the parameter named
    /// speed in targets[1]; bool gives 1 or 0, and an unknown type or a name with no match gives
    /// -1.
    /// </summary>
    public float getValue(string tag)
    {
        string[] tags = tag.Split('#');
        // int.Parse throws on a non-numeric index, and a tag with fewer than three parts throws on
        // tags[2].
        int indexNum = int.Parse(tags[0]);
        for (int i = 0; i < targets[indexNum].aniParameter.Length; i++)
        {
            if (targets[indexNum].aniParameter[i].name == tags[1])
            {
                switch (tags[2])
                {
                    case "float":
                        return targets[indexNum].aniParameter[i].valueFloat;
                    case "int":
                        return targets[indexNum].aniParameter[i].valueInt;
                    case "bool":
                        return targets[indexNum].aniParameter[i].valueBool ? 1f : 0f;
                    default:
                        return -1f;
                }
            }
        }
        return -1f;
    }

    /// <summary>
    /// Same tag format as getValue; int truncates (2.7 becomes 2) and any positive value makes a
    /// bool true. Unlike getValue it keeps scanning, so each parameter sharing the name is set.
    /// </summary>
    public void setBalanceTagDelay(string tag , float delay)
    {
        string[] tags = tag.Split('#');
        int indexNum = int.Parse(tags[0]);
        for (int i = 0; i < targets[indexNum].aniParameter.Length; i++)
        {
            if (targets[indexNum].aniParameter[i].name == tags[1])
            {
                switch (tags[2])
                {
                    case "float":
                        targets[indexNum].aniParameter[i].valueFloat = delay;
                        break;
                    case "int":
                        targets[indexNum].aniParameter[i].valueInt = (int)delay;
                        break;
                    case "bool":
                        targets[indexNum].aniParameter[i].valueBool = delay > 0f ? true : false;
                        break;
                    default:
                        break;
                }
            }
        }
    }

    IEnumerator sendAniPara()
    {
        // One wait object is reused for every yield.
        WaitForEndOfFrame wait = new WaitForEndOfFrame(); 
        for (int i = 0; i < targets.Count; i++)
        {
            for (int j = 0; j < targets[i].aniParameter.Length; j++)
            {
                targets[i].target.sendParameter(targets[i].aniParameter[j]);
                if (isFrameWait)
                {
                    yield return wait;
                }
            }
        }

        // One more end-of-frame wait always comes before the chain, even when no parameter was
        // sent.
        yield return wait;
        base.action();
    }
}
