/*
 * Keeps sliding boxes on a grid of cell size unitM and records, in each box's block dictionary,
 * which cells the other boxes occupy. Start aligns every box, works out its fixed line and current
 * cell, and then registers its footprint. During a drag, realPosCal turns the requested point into
 * a clamped, block-checked position. When the move stops, moveEndBlockOn clears the box's old
 * entries from the other boxes, snaps it if it is near a cell, and writes its new footprint.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SEventMoveChecker : ActionEvent
{
    [SerializeField]
    List<BoxChildSet> boxList;
    /// <summary>
    /// Size of one cell in this object's local space; every cell index here is a local coordinate
    /// divided by this value and truncated to int.
    /// </summary>
    [SerializeField]
    private float unitM;
    /// <summary>
    /// With unitM 1 and 0.002, an offset into a cell under 0.002 or over 0.998 counts as aligned
    /// and is snapped; anything in between counts as straddling two cells.
    /// </summary>
    [SerializeField]
    private float marginRange = 0.002f;

    public float getUnitM()
    {
        return unitM;
    }

    // Start is called before the first frame update
    void Start()
    {
        base.Start();
        //미리 처음 내부 위치 보정 -------------
        if(boxList != null)
        {
            for (int a = 0; a < boxList.Count; a++)
            {
                Vector3 rePos = boxList[a].target.localPosition;
                rePos.x = solidTooth.roundingOff(rePos.x, unitM);
                rePos.z = solidTooth.roundingOff(rePos.z, unitM);
                boxList[a].target.localPosition = rePos;

                // Kept for later use: its y is restored when the box snaps, and its x or z pins
                // the axis the box does not slide along.
                boxList[a].localPos = boxList[a].target.localPosition;
                //시작 위치 설정
                if (boxList[a].useAxis.x)
                {
                    // For a box sliding along x, the line is its z cell and the point is its x
                    // cell; unitM 0.5 and position (1.5, y, 2.0) give myLine 4 and nowPoint 3. The
                    // z case swaps the two.
                    boxList[a].myLine = (int)(rePos.z / unitM);
                    boxList[a].nowPoint = (int)(rePos.x / unitM);
                }
                else if (boxList[a].useAxis.z)
                {
                    boxList[a].myLine = (int)(rePos.x / unitM);
                    boxList[a].nowPoint = (int)(rePos.z / unitM);
                }
            }
            // Registered only once every box has its line. Passing true means every box also fires
            // actionCall once while Start registers it.
            for (int a = 0; a < boxList.Count; a++)
            {
                moveEndBlockOn(boxList[a].target,true);
            }
        }
    }

    /// <summary>
    /// moveEnd 하나만 있는 상황에서만 쓰여야해 목록이 여러개일때 중복재생되니 확인하고 사용해
    /// </summary>
    public void moveStartBlockOff(Transform target)
    {
        BoxChildSet nowBox = getBoxChild(target);

        // Asks every other box to drop its entries for this box; the box's own records are left
        // alone.
        for (int a = 0; a < boxList.Count; a++)
        {
            if (nowBox != boxList[a])
            {
                boxList[a].removeBlock(nowBox);
            }
        }
    }

    public void moveEndBlockOn(Transform target,bool action = true)
    {
        //요청한 사람이 가지고 있던 Block을 모두 정리
        moveStartBlockOff(target);

        BoxChildSet nowBox = getBoxChild(target);
        // A box nested deeper is moved under this transform so localPosition is in checker space,
        // then returned to its old parent before its footprint is written.
        Transform child_target = target.parent;
        if(child_target != transform) target.SetParent(transform);

        float theAxis = default;
        Vector3 targetPos = target.localPosition;

        if (nowBox.useAxis.x)
        {
   
            theAxis = targetPos.x;
        }
        else if (nowBox.useAxis.z)
        {
         
            theAxis = targetPos.z;
        }


        // C# % keeps the sign of the dividend and the cast truncates toward zero: with unitM 1,
        // 2.5 gives offset 0.5 and cell 2, and -2.5 gives -0.5 and -2.
        float divMX = theAxis % unitM;
        int trueXpos = (int)(theAxis / unitM);


        //체스판에 일치하지 않으면 
        if (solidTooth.absFloat(divMX) >= unitM - (unitM - marginRange) && solidTooth.absFloat(divMX) <= unitM - marginRange)
        {
            //유격이 있다
            Debug.Log("유격이 있네 보정은 못하겠어 " + divMX);
            int wei_dir = solidTooth.directionFloat(divMX);
            

            int lastTrueXpos = 0;
            if (nowBox.useAxis.x)
            {
                // Also blocks the next cell past the footprint edge on the offset's side, across
                // the box's width; weightX (0, 0), cell 2 and wei_dir 1 give cell 3. No snap and
                // no actionCall happen in this branch.
                lastTrueXpos = trueXpos + ((wei_dir < 0) ? nowBox.weightX.x : nowBox.weightX.y) + wei_dir;
                for (int a = nowBox.weightZ.x; a <= nowBox.weightZ.y; a++)
                {
                    lineBlock(lastTrueXpos, nowBox.myLine + a, nowBox);
                }
            }
            else if (nowBox.useAxis.z)
            {
                lastTrueXpos = trueXpos + ((wei_dir < 0) ? nowBox.weightZ.x : nowBox.weightZ.y) + wei_dir;
                for (int a = nowBox.weightX.x; a <= nowBox.weightX.y; a++)
                {
                    lineBlock(lastTrueXpos, nowBox.myLine + a, nowBox);
                }
            }
        }
        else
        {
            Debug.Log("체스판에 맞춰서 보정합니다" + divMX);
            Vector3 applyPos = Vector3.positiveInfinity;
            applyPos.y = nowBox.localPos.y;

            // With unitM 1, 3.999 gives cell 3 and offset 0.999; if roundingOff returns 1 for that
            // offset, the box lands at 4.
            float crash = trueXpos * unitM + solidTooth.roundingOff(divMX, unitM);

            if (nowBox.useAxis.x)
            {
                applyPos.x = crash;
                applyPos.z = nowBox.myLine * unitM;
            }
            else if (nowBox.useAxis.z)
            {
                applyPos.x = nowBox.myLine * unitM;
                applyPos.z = crash;
            }

            target.localPosition = applyPos;
            Debug.Log("좌표 확인 제대로 들어갔냐?" + target.localPosition.ToString());
            // The footprint below uses the snapped cell, not the truncated cell the box came from.
            nowBox.nowPoint = (int)(crash / unitM);
            trueXpos = nowBox.nowPoint;

            if (action) nowBox.actionCall();

        }

        if (child_target != transform) target.SetParent(child_target);

        // The footprint spans weightX by weightZ around (trueXpos, myLine); lineBlock takes the
        // sliding-axis index first and the line index second, so the z case swaps a and b.
        for (int a = nowBox.weightX.x; a <= nowBox.weightX.y; a++)
        {
            for (int b = nowBox.weightZ.x; b <= nowBox.weightZ.y; b++)
            {
                if (nowBox.useAxis.x)
                {
                    lineBlock(trueXpos + a, nowBox.myLine + b, nowBox);
                }
                else if (nowBox.useAxis.z)
                {
                    lineBlock(trueXpos + b, nowBox.myLine + a, nowBox);
                }
            }
        }
    }

    /// <summary>
    /// Stops a box where it is: endAction runs, then the box is settled with action false so
    /// actionCall is not fired. target must be a registered box.
    /// </summary>
    public void movePause(Transform target)
    {
        BoxChildSet now = getBoxChild(target);
        now.endAction();
        moveEndBlockOn(target, false);

    }

 
    private void lineblockOff(BoxChildSet block)
    {
        for (int a = 0; a < boxList.Count; a++)
        {
            boxList[a].removeBlock(block);
        }
    }


    /// <summary>
    /// lineNum is matched against each line another box spans across its path (its myLine plus its
    /// weight range); on a match, axisLine becomes a key in that box's block dictionary, with a
    /// BlockView added beside it.
    /// </summary>
    private void lineBlock(int lineNum, int axisLine, BoxChildSet block)
    {
        for (int a = 0; a < boxList.Count; a++)
        {
            if (boxList[a] == block)
            {
                continue;
            }

            if (boxList[a].useAxis.x)
            {
                for (int b = boxList[a].weightZ.x; b <= boxList[a].weightZ.y; b++)
                {
                    if (boxList[a].myLine + b == lineNum)
                    {
                        // A key holds one box, so a cell that is already claimed keeps its first
                        // claimant and the request is only logged; Dictionary.Add would throw on a
                        // duplicate key.
                        if (boxList[a].block.ContainsKey(axisLine))
                        {
                            //거의 일어날 일은 없지만 유격이상이 동일하면 무시할게
                            Debug.Log("해당 위치에 들어있는게 있어" + boxList[a].block[axisLine].target.name + "     요청자 : " + block.target);
                        }
                        else
                        {
                            boxList[a].block.Add(axisLine, block);
                            boxList[a].blockView.Add(new BlockView(lineNum, axisLine, block.target.gameObject));
                        }
                    }
                }
            }
            else if (boxList[a].useAxis.z)
            {
                for (int b = boxList[a].weightX.x; b <= boxList[a].weightX.y; b++)
                {
                    if (boxList[a].myLine + b == lineNum)
                    {
                        if (boxList[a].block.ContainsKey(axisLine))
                        {
                            Debug.Log("해당 위치에 들어있는게 있어" + boxList[a].block[axisLine].target.name + "     요청자 : " + block.target);
                        }
                        else
                        {
                            boxList[a].block.Add(axisLine, block);
                            boxList[a].blockView.Add(new BlockView(lineNum, axisLine, block.target.gameObject));
                        }
                    }
                }
            }


        }
    }

    /// <summary>
    /// 이동할 좌표와 축을 실어줘야해 checkAxis를 둬서 어떠한 걸 체크할건지 알게해주삼
    /// 캐릭터의 이동이 넘어가면 보정을 한번 해줬어야해?
    /// 어떠한 물체를 옮길려고 할때 독점적인 성격?임시적인 독점때문에 애매하자나 그걸 해결할 녀석이 필요해
    /// </summary>
    public Vector3 realPosCal(Vector3 inputPos,XYZ axisCheck, float playerRange, Transform child,Vector3 rememberPos)
    {
        // Each axis the box slides on becomes a cell, is clamped to moveRange, goes through
        // checkBlock via goPoint, and comes back as unitM times the cell plus playerRange.
        Vector3Int moveValue = Vector3Int.zero;
        inputPos = transform.InverseTransformPoint(inputPos);
        //y축은 넘어가면 안될것같지만? 일단 넘어갔다 치고 --
        Vector3 preMove = transform.InverseTransformPoint(child.position);
        Debug.Log("기존 위치가 어디입니가?" + inputPos);
        BoxChildSet nowBox = getBoxChild(child);
        // An unregistered child yields Vector3.positiveInfinity, which callers must test for;
        // startAction is not called in that case.
        if(nowBox == null)
        {
            Debug.Log("요청하신 상자는 등록되어있지 않습니다.");
            return Vector3.positiveInfinity;
        }
        nowBox.startAction();

        if (nowBox.useAxis.x)
        {
            nowBox.nowPoint = (int)(solidTooth.roundingOff(preMove.x,unitM) / unitM);
            moveValue.x = (int)(inputPos.x / unitM);

            // unitM 0.5 and local x 1.8 give cell 3; moveRange (0, 5) keeps it, and if checkBlock
            // returns 3 with playerRange 0.1, the local x becomes 1.6.
            if(moveValue.x <= nowBox.moveRange.x)
            {
                moveValue.x = nowBox.moveRange.x;
            }
            else if (moveValue.x >= nowBox.moveRange.y)
            {
                moveValue.x = nowBox.moveRange.y;
            }
            nowBox.goPoint = moveValue.x;
            moveValue.x = nowBox.checkBlock();

            inputPos.x = unitM * moveValue.x + playerRange;

        }
        else
        {
            // An axis the box does not slide on is pinned to its aligned Start position.
            inputPos.x = nowBox.localPos.x;
        }

        if (nowBox.useAxis.z)
        {
            nowBox.nowPoint = (int)(solidTooth.roundingOff(preMove.z, unitM) / unitM);
            moveValue.z = (int)(inputPos.z / unitM);

            if (moveValue.z <= nowBox.moveRange.x)
            {
                moveValue.z = nowBox.moveRange.x;
            }
            else if (moveValue.z >= nowBox.moveRange.y)
            {
                moveValue.z = nowBox.moveRange.y;
            }
            nowBox.goPoint = moveValue.z;
            moveValue.z = nowBox.checkBlock();
            inputPos.z = unitM * moveValue.z + playerRange;

        }
        else
        {
            inputPos.z = nowBox.localPos.z;
        }


        Debug.Log("위치가 어디입니가?" + moveValue);
        inputPos = transform.TransformPoint(inputPos);
        return inputPos;
    }


    /// <summary>
    /// Compares by reference; returns null and logs when the Transform is not one of the boxes.
    /// </summary>
    private BoxChildSet getBoxChild(Transform child)
    {
        for (int a = 0; a < boxList.Count; a++)
        {
            if (child == boxList[a].target)
            {
                return boxList[a];
            }
        }
        Debug.Log("이동 상자 자식이 없어요 확인해요");
        return null;
    }

    

}

/// <summary>
/// Pairs a Transform with the ActionEvent to run for it; SEventObject.OptionCheck searches a list
/// of these and uses tag only in a debug log.
/// </summary>
[System.Serializable]
public class STargetAction
{
    public Transform target;
    public ActionEvent action;
    public string tag;
}
