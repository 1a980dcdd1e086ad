/*
 * Runs angle checks from each key transform toward its entries' targets. An entry fires its action
 * when the horizontal bearing falls inside its range, and its false action otherwise. On every
 * call, firstSetting rebuilds keyList from the dictionary and normalizes each entry's bounds and
 * target before the checks run. The bearing is measured in the key's local space, so the key's
 * rotation changes the result. Afterwards the chained base action runs, unless
 * isNextActionFalseCall is set and at least one check passed.
 */
using UnityEngine;

[AddComponentMenu("ActionSolid/Check/ActionCheckAngleMulti")]
public class ActionCheckAngleMulti : ActionEvent
{
    [SerializeField]
    bool isNextActionFalseCall;

    [SerializeField]
    Transform[] keyList;

    [SerializeField]
    [Tooltip("Range를 Angle로 대체함")]
    TransformDisCheckActionListDictionary checkList = new TransformDisCheckActionListDictionary();
    
    void firstSetting()
    {
        keyList = new Transform[checkList.Keys.Count];
        checkList.Keys.CopyTo(keyList, 0);
        for (int i = 0; i < keyList.Length; i++)
        {
            for (int j = 0; j < checkList[keyList[i]].Count; j++)
            {
                DisCheckAction disCheckAction = checkList[keyList[i]][j];
                // A rangeMin of 0 is treated as unset and mirrored from range, so range 30 gives
                // the window -30 to 30; an entered lower bound of exactly 0 is replaced as well.
                if (disCheckAction.rangeMin == 0)
                    disCheckAction.rangeMin = (-1) * disCheckAction.range;
                // Swaps the bounds so range is always the upper one: range -10 with rangeMin 20
                // becomes range 20, rangeMin -10.
                if (disCheckAction.range < disCheckAction.rangeMin)
                {
                    float change = disCheckAction.range;
                    disCheckAction.range = disCheckAction.rangeMin;
                    disCheckAction.rangeMin = change;
                }
                if (disCheckAction.target == null)
                {
                    disCheckAction.target = GameManager.instens.getPlayerTran();
                }
            }
        }
    }

    public override void action()
    {
        firstSetting();
        
        bool isCall = true;
        for (int i = 0; i < keyList.Length; i++)
        {
            for (int j = 0; j < checkList[keyList[i]].Count; j++)
            {
                DisCheckAction disCheckAction = checkList[keyList[i]][j];
                if (disCheckAction.isEnable)
                {
                    Vector3 local = keyList[i].InverseTransformPoint(disCheckAction.target.position);
                    // Atan2(x, z) gives the bearing from the key's forward axis in degrees, from
                    // -180 to 180 and positive to the right. A target straight ahead gives 0, and
                    // one directly to the right gives 90.
                    float angle = Mathf.Atan2(local.x, local.z) * Mathf.Rad2Deg;
                    disCheckAction.checkValue = angle;
                    if (solidTooth.checkRange(disCheckAction.checkType, angle, disCheckAction.range, disCheckAction.rangeMin))
                    {
                        // After a hit, the entry stays enabled only if isMany, so one-shot entries
                        // fire once and are skipped afterwards.
                        disCheckAction.isEnable = disCheckAction.isMany;
                        disCheckAction.action.action();
                        if (isCall)
                            isCall = false;
                    }
                    else
                    {
                        if (disCheckAction.actionFalse != null)
                        {
                            disCheckAction.actionFalse.action();
                        }
                        
                    }
                }
            }
        }
        // The chain continues when no check passed, or whenever isNextActionFalseCall is off.
        if(isCall || !isNextActionFalseCall)
            base.action();
    }
}
