/*
 * Reparents the listed children, and optionally the player, under parent; when isPlayerIK is set,
 * parent is taken from the player IK model first. A null parent moves them to the scene root. Each
 * child's earlier parent is stored so reset can put it back, but only when both lists have equal
 * counts. A positive isPosZeroTime tweens every child with DOTween to local zero over that many
 * seconds, moving it onto the new parent's origin. playerChange and targetChange let
 * ActionChangeTarget swap the child and the parent.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
/// <summary>
/// 부모 변경
/// </summary>
[AddComponentMenu("ActionSolid/Change/ActionChangeParent")]
public class ActionChangeParent : ActionEvent
{
    [SerializeField]
    PlayerBody IK;
    [SerializeField]
    bool isPlayerIK;

    [SerializeField]
    [Tooltip("부모대상")]
    private Transform parent;
    [SerializeField]
    [Tooltip("자식대상")]
    private List<Transform> children;
    List<Transform> rememberParent = new List<Transform>();

    [SerializeField]
    [Tooltip("플레이어만 해당되는 경우")]
    bool isPlayerOnly;

    [SerializeField]
    float isPosZeroTime;
    public override void action()
    {
        if(isPlayerIK)
        {
            parent = GameManager.instens.getPlayerIKTranModel(IK);
        }
        if(isPlayerOnly)
        {
            if (parent != null)
                GameManager.instens.getPlayerTran().SetParent(parent);
            else
                GameManager.instens.getPlayerTran().SetParent(null);
        }
        if (children != null)
        {
            for (int i = 0; i < children.Count; i++)
            {
                // Records only the first parent of each child, so later runs keep the Count match
                // that reset depends on.
                if (rememberParent.Count < children.Count)
                    rememberParent.Add(children[i].parent);
                if (parent != null)
                    children[i].SetParent(parent);
                else
                    children[i].SetParent(null);
            }
        }

        if(isPosZeroTime>0)
        {
            for (int i = 0; i < children.Count; i++)
            {
                children[i].DOLocalMove(Vector3.zero, isPosZeroTime);
            }
        }


        base.action();
    }
    public override void reset()
    {
        if (children != null &&children.Count == rememberParent.Count)
        {
            for (int i = 0; i < children.Count; i++)
            {
                children[i].SetParent(rememberParent[i]);
            }
        }

        base.reset();
    }
    public override void playerChange(Transform target)
    {
        // Clearing both lists together keeps their counts aligned, so the new child's parent is
        // recorded on the next run.
        children.Clear();
        rememberParent.Clear();

        children.Add(target);
    }
    public override void targetChange(Transform target)
    {
        parent = target;
    }
}
