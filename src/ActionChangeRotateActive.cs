/*
 * Activates the list entries one per call, in order, and can first deactivate all of them. After
 * the last entry the counter wraps to 0 when isRotate is set; otherwise isUseCheck is set and
 * later calls activate nothing. Example: with three entries and isRotate false, the calls activate
 * 0, 1 and 2, then none.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 활성 오브젝트를 순차적으로 변경
/// </summary>

[AddComponentMenu("ActionSolid/Change/ActionChangeRotateActive")]
public class ActionChangeRotateActive : ActionEvent
{
	[SerializeField]
    bool isCallUnActive;

    [Header("Debug")]
    [SerializeField]
    int callCount;
    [SerializeField]
    List<GameObject> list = new List<GameObject>();

    [SerializeField]
    bool isRotate = true;

    public override void action ()
    {
        if (!isUseCheck)
        {
            for (int i = 0; i < list.Count && isCallUnActive; i++)
            {
                list[i].SetActive(false);
            }                

            list[callCount++].SetActive(true);
            if (callCount >= list.Count)
            {
                if (isRotate)
                    callCount = 0;
                else
                    isUseCheck = true;
            }
        }
        base.action();
    }
}
