/*
 * Serializable data for boxes that move along grid lines and stop one another. BoxChildSet holds a
 * box's target, movement range, per-axis padding weights and actions tied to point indices. Its
 * block map lists the point indices occupied by other boxes on its line, and checkBlock uses it to
 * cut a requested goPoint short of the nearest blocker in the direction of travel. startAction and
 * endAction flip isMoveAction so that each start or end action fires at most once per move.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class BoxPointActionSet
{
    /// <summary>
    /// Matched against BoxChildSet.nowPoint, or an explicit point, in checkAction and actionCall.
    /// </summary>
    public int point;
    public ActionEvent action;
}
[System.Serializable]
public class BlockView
{
    public BlockView(int x, int y,GameObject target)
    {
        pos = new Vector2Int(x, y);
        this.target = target;
    }
    public Vector2Int pos;
    public GameObject target;
}


[System.Serializable]
public class BoxChildSet
{

    public Transform target;
    public Vector2Int moveRange;
    /// <summary>
    /// In checkBlock, the y component pads the stop point when moving toward higher points and the
    /// x component when moving toward lower ones; weightX is used when useAxis.x is set, otherwise
    /// weightZ when useAxis.z is set.
    /// </summary>
    public Vector2Int weightX;
    public Vector2Int weightZ;
    public XYZ useAxis;

    public List<BoxPointActionSet> pointActions;

    public ActionEvent actionStart;
    public ActionEvent actionEnd;


    [Space(15), Header("읽기전용")]
    public int goPoint;
    public int nowPoint;
    public int myLine;

    public Vector3 localPos;

    /// <summary>
    /// Keyed by the point index another box occupies; removeBlock deletes every key that maps to a
    /// given box.
    /// </summary>
    public Dictionary<int, BoxChildSet> block = new Dictionary<int, BoxChildSet>();
    public List<BlockView> blockView = new List<BlockView>();

    /// <summary>
    /// True while idle; startAction clears it and endAction sets it, so repeated start or end calls
    /// do not run their actions again.
    /// </summary>
    public bool isMoveAction = true;

    public void startAction()
    {
        if (actionStart != null && isMoveAction)
            actionStart.action();
        isMoveAction = false;
    }
    public void endAction()
    {
        if (actionEnd != null && !isMoveAction)
            actionEnd.action();
        isMoveAction = true;
    }


    /// <summary>
    /// Example moving up: nowPoint 2, goPoint 8, blockers at 5 and 7, weight.y 1 gives min(8,
    /// 5-1-1, 7-1-1) = 3. Moving down: nowPoint 8, goPoint 1, blocker at 3, weight.x 0 gives max(1,
    /// 3+1+0) = 4. Blockers outside the travelled span are ignored, and the result is also written
    /// back to goPoint.
    /// </summary>
    public int checkBlock()
    {
        int pointReturn = goPoint;
        Debug.Log("현위치" + nowPoint + " 이동하려는 첫 위치" + goPoint);

        if (goPoint != nowPoint)
        {
            Vector2Int weight = Vector2Int.zero;
            if (useAxis.x)
            {
                weight = weightX;
            }
            else if (useAxis.z)
            {
                weight = weightZ;
            }
            Debug.Log("위치 보정을 해야한다는걸 알겠음");
            bool directionCheck = solidTooth.directionFloat(goPoint - nowPoint) > 0;


            Dictionary<int, BoxChildSet>.KeyCollection key = block.Keys;
            if (directionCheck)
            {
                foreach (int i in key)
                {
                    Debug.Log("포인트 확인 양수" + i);
                    if (nowPoint < i && i <= goPoint)
                    {
                        pointReturn = Mathf.Min(pointReturn, i - 1 - weight.y);
                        Debug.Log("블럭이 있음 " + i + "- 1  - " + weight.y);
                    }
                }
            }
            else
            {
                foreach (int i in key)
                {
                    Debug.Log("포인트 확인 음수" + i);
                    if (nowPoint > i && i >= goPoint)
                    {
                        pointReturn = Mathf.Max(pointReturn, i + 1 + weight.x);
                        Debug.Log("블럭이 있음 " + i + " + 1 + " + weight.x);
                    }
                }
            }
        }

        goPoint = pointReturn;
        return pointReturn;
    }

    public void removeBlock(BoxChildSet box)
    {
        if (!block.ContainsValue(box))
        {
            Debug.Log("해당되는 벨류값이 없어요 너 나가");
            return;
        }
        // The keys are copied first because removing entries while enumerating block.Keys would
        // throw.
        int[] points = new int[block.Keys.Count];
        block.Keys.CopyTo(points, 0);
        for (int i = 0; i < points.Length; i++)
        {
            if (block[points[i]] == box)
            {
                block.Remove(points[i]);
            }
        }

        for (int i = 0; i < blockView.Count; i++)
        {
            if (blockView[i].target == box.target.gameObject)
            {
                blockView.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// Returns true when any entry's point equals nowPoint; a null or empty list returns false.
    /// </summary>
    public bool checkAction()
    {
        if (pointActions == null || pointActions.Count == 0)
        {
            return false;
        }

        for (int i = 0; i < pointActions.Count; i++)
        {
            if (pointActions[i].point == nowPoint)
            {
                return true;
            }
        }

        return false;
    }
    public void actionCall()
    {
        actionCall(nowPoint);
    }

    /// <summary>
    /// Runs only the first entry whose point matches; nothing runs when there is no match or the
    /// list is null or empty.
    /// </summary>
    public void actionCall(int point)
    {
        if (pointActions == null || pointActions.Count == 0)
        {
            return;
        }
        for (int i = 0; i < pointActions.Count; i++)
        {
            if (pointActions[i].point == point)
            {
                pointActions[i].action.action();
                return;
            }
        }
    }
}
