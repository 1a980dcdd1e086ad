/*
 * Pushes transforms into other actions. For each TargetChangerSet it calls targetChange and
 * playerChange on the ActionEvent target, or on a TargetChanger component of targetChanger when
 * target is empty. Normally targetTran goes to targetChange and playerTran to playerChange;
 * isChangeTran swaps them, and two per-entry flags decide which calls happen. Empty fields default
 * to the player transform from GameManager. Its own targetChange and playerChange overrides let
 * another ActionChangeTarget reconfigure it, so these can be chained.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 타겟을 변경해주는 부분 매우 다양하게 응용된다.
/// target.targetChange
/// target.playerChange
///
/// 메니저에있는 타겟값
/// curveScroll
/// pickinggrass
/// listLook한 객체들
/// </summary>

[System.Serializable]
class TargetChangerSet
{
    /// <summary>
    /// 바꿀 대상
    /// </summary>
    public ActionEvent target;
    [Tooltip("넣는 위치 변경 isPlayerChange <=> isTargetChange")]
    public bool isChangeTran;
    /// <summary>
    /// 넣을 대상
    /// </summary>
    public GameObject targetChanger;
    /// <summary>
    /// Both flags default to true, so an entry sends both transforms unless one is cleared.
    /// </summary>
    public bool isTargetChange = true;
    public bool isPlayerChange = true;
}

[AddComponentMenu("ActionSolid/Change/ActionChangeTarget")]
public class ActionChangeTarget : ActionEvent
{
    /// <summary>
    /// 타겟 대상
    /// </summary>
    [SerializeField]
    private Transform targetTran;
    /// <summary>
    /// 플레이어 대상
    /// </summary>
    [SerializeField]
    private Transform playerTran;

    [SerializeField]
    List<TargetChangerSet> changeList;

    public override void action()
    {
        if (changeList == null || changeList.Count == 0)
            Debug.Log("변경할 타겟이 비어있습니다.");
        // Defaults are written back into the fields, so later calls reuse them instead of asking
        // GameManager again.
        if (targetTran == null)
            targetTran = GameManager.instens.getPlayerTran();
        if (playerTran == null)
            playerTran = GameManager.instens.getPlayerTran();

        for (int i = 0; i < changeList.Count; i++)
        {
            if (changeList[i].target != null)
            {
                // Example: with isChangeTran set, the target receives playerTran through
                // targetChange and targetTran through playerChange.
                if (changeList[i].isChangeTran)
                {
                    if (changeList[i].isTargetChange)
                        changeList[i].target.targetChange(playerTran);
                    if (changeList[i].isPlayerChange)
                        changeList[i].target.playerChange(targetTran);
                }
                else
                {
                    if (changeList[i].isTargetChange)
                        changeList[i].target.targetChange(targetTran);
                    if (changeList[i].isPlayerChange)
                        changeList[i].target.playerChange(playerTran);
                }
            }
            else if (changeList[i].targetChanger != null && changeList[i].targetChanger.GetComponent<TargetChanger>() != null)
            {
                TargetChanger changer = changeList[i].targetChanger.GetComponent<TargetChanger>();
                if (changeList[i].isChangeTran)
                {
                    if (changeList[i].isTargetChange)
                        changer.targetChange(playerTran);
                    if (changeList[i].isPlayerChange)
                        changer.playerChange(targetTran);
                }
                else
                {
                    if (changeList[i].isTargetChange)
                        changer.targetChange(targetTran);
                    if (changeList[i].isPlayerChange)
                        changer.playerChange(playerTran);
                }
            }
            else
            {
                Debug.Log("변경할 타겟이 없어요");
            }
        }

        base.action();
    }
    public override void targetChange(Transform target)
    {
        targetTran = target;
    }
    public override void playerChange(Transform target)
    {
        playerTran = target;
    }
}
