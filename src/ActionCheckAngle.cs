/* Release note
 * 2018-08-06
 * Range 대신 각도를 체크하는 액션임
 */
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("ActionSolid/Check/ActionCheckAngle")]
public class ActionCheckAngle : ActionEvent
{
    /// <summary>
    /// When set, base.action runs only if no enabled entry passed its check.
    /// </summary>
    [SerializeField]
    private bool isNextActionFalseCall;
    [SerializeField]
    [Tooltip("Range를 Angle로 대체함")]
    private TransformDisCheckActionDictionary checkList = new TransformDisCheckActionDictionary();
    [SerializeField]
    private Transform[] keyList;

    /// <summary>
    /// Runs on every action call. It copies the dictionary keys into keyList for indexed access and
    /// normalizes each range.
    /// </summary>
    private void firstSetting()
    {
        keyList = new Transform[checkList.Keys.Count];

        checkList.Keys.CopyTo(keyList, 0);

        for (int i = 0; i < keyList.Length; i++)
        {
            var item = checkList[keyList[i]];
            // A zero rangeMin becomes the mirror of range. For example, range 30 gives the window
            // -30 to 30, so a lower bound of exactly 0 cannot be kept.
            if (item.rangeMin == 0)
            {
                item.rangeMin = item.range * -1;
            }
            // Keeps range as the upper bound. Example: range -20 with rangeMin 0 first gives
            // rangeMin 20, then the swap yields -20 to 20.
            if (item.range < item.rangeMin)
            {
                float changeValue = item.range;
                item.range = item.rangeMin;
                item.rangeMin = changeValue;
            }

            if (item.target == null)
            {
                // Entries without a target measure the angle to the player.
                item.target = GameManager.instens.getPlayerTran();
            }

        }

    }

    public override void action()
    {
        firstSetting();

        bool isEnableNormal = true;
        for (int i = 0; i < keyList.Length; i++)
        {

            var item = checkList[keyList[i]];
            if (item.isEnable)
            {
                // InverseTransformPoint puts the target in the key's local space. Atan2(x, z) then
                // gives degrees from the key's forward axis toward its right axis, from -180 to
                // 180. Straight ahead is 0, directly right is 90, behind is ±180. Height is
                // ignored.
                Vector3 dir = keyList[i].InverseTransformPoint(item.target.position);
                float angle = Mathf.Atan2(dir.x, dir.z) * Mathf.Rad2Deg;

                item.checkValue = angle;

                if (solidTooth.checkRange(item.checkType, angle, item.range, item.rangeMin))
                {
                    // After a pass, the entry stays enabled only if isMany is set, so one-shot
                    // entries fire once.
                    item.isEnable = item.isMany;
                    item.action.action();

                    Debug.Log("앵글 체크에 성공했어");
                    if (isEnableNormal)
                    {
                        // Records that at least one entry passed. Only this flag affects whether
                        // base.action runs.
                        isEnableNormal = false;
                    }
                }
                else
                {
                    // A failed check calls actionFalse only when one is assigned. Otherwise it
                    // does nothing.
                    if (item.actionFalse != null)
                    {
                        Debug.Log("앵글 체크에 실패했어 망했어요 망했어!");
                        item.actionFalse.action();
                    }

                }
            }
        }
        // base.action runs when nothing passed, or whenever isNextActionFalseCall is off.
        if (isEnableNormal || isNextActionFalseCall == false)
            base.action();
    }
}
