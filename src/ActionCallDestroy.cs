/*
 * Schedules every object in list for destruction after delayTime seconds, and continues the chain
 * only when this action's own object is not among them.
 */
using System.Collections.Generic;
using UnityEngine;

/* ActionCall 34(+02)
 * 삭제할 오브젝트 추가하기
 */

[AddComponentMenu("ActionSolid/Call/ActionCallDestroy")]
public class ActionCallDestroy : ActionEvent
{
    /// <summary>
    /// 몇초 뒤에 사라질지
    /// </summary>
    [SerializeField]
    private float delayTime;
    /// <summary>
    /// 사라질 오브젝트 리스트
    /// </summary>
    [SerializeField]
    private List<GameObject> list = new List<GameObject>();

    public override void action()
    {
        bool isMe = false;

        for (int i = 0; i < list.Count; i++)
        {
            if(gameObject == list[i])
            {
                isMe = true;
            }
            UnityEngine.Object.Destroy(list[i], delayTime);
        }

        // When this object is in the list, base.action() is not called, so its chain stops here.
        if (!isMe)
        {
            base.action();
        }
    }
}
