using System.Collections.Generic;
using UnityEngine;

/* ActionCall 34(+01)
 * AI 이동 멈추게 하기
 */

[AddComponentMenu("ActionSolid/Call/ActionCallAIMoveStop")]
public class ActionCallAIMoveStop : ActionEvent
{
    /// <summary>
    /// 플레이어가 멈추는지 체크
    /// </summary>
    [SerializeField]
    private bool isPlayer;
    /// <summary>
    /// 멈출 대상
    /// </summary>
    [SerializeField]
    private List<NavAgent> list = new List<NavAgent>();

    public override void action()
    {
        if (isPlayer)
        {
            // The player object must carry a NavAgent component.
            GameManager.instens.getPlayerTran().GetComponent<NavAgent>().ResetPath();
        }

        // Every entry must be non-null, because there is no null check.
        for (int i = 0; i < list.Count; i++)
        {
            list[i].ResetPath();
        }

        base.action();
    }
}
