/*
 * Runs trap groups in a repeating cycle. trapSessionOn raises group 0, and each piece's on-end
 * report schedules its own offTrap after onDelayTime. When the last piece of a group reports
 * off-start, the next group, wrapping to 0, is raised after nextTrapDelayTime. Any object a piece
 * catches receives a GameOverType.Trap catch action.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class TrapChildren
{
    [Tooltip("트랩 자식 순서대로 실행")]
    public List<TrapChild> trapChildren;

    public void onTrapChild()
    {
        for (int i = 0; i < trapChildren.Count; i++)
        {
            trapChildren[i].onTrap(this);
        }
    }
    public void offTrapChild()
    {
        for (int i = 0; i < trapChildren.Count; i++)
        {
            trapChildren[i].offTrap();
        }
    }
}
public class TrapParent : GameObjectParent
{
    [SerializeField]
    [Tooltip("Scene 시작과 동시에 실행")]
    bool sceneStart;


    [SerializeField]
    [Tooltip("발동 순서를 결정")]
    List<TrapChildren> trapChildren;



    [SerializeField]
    [Tooltip("최대치 도달후 대기시간")]
    float onDelayTime;
    [SerializeField]
    [Tooltip("다음 함정 호출전 딜레이")]
    float nextTrapDelayTime;

    /// <summary>
    /// Index of the first group that contains the child, or -1 if none does.
    /// </summary>
    int findChildNum(TrapChild child)
    {
        for (int i = 0; i < trapChildren.Count; i++)
        {
            for (int j = 0; j < trapChildren[i].trapChildren.Count; j++)
            {
                if (trapChildren[i].trapChildren[j] == child)
                {
                    return i;
                }
            }
        }
        Debug.Log("트랩 모음 검색결과가 없음");
        return -1;
    }

    /// <summary>
    /// Matches only the group's last piece, so each group advances the cycle once per round.
    /// </summary>
    int findChildNum(TrapChild child, TrapChildren children)
    {
        if (child == children.trapChildren[children.trapChildren.Count - 1])
        {
            return trapChildren.IndexOf(children);
        }

        return -1;
    }
    public void trapChildOffStart(TrapChild child)
    {
        int nowNum = findChildNum(child, child.trapNum);
        if (nowNum != -1)
        {
            StartCoroutine(nextTrapOn(nowNum));
        }
    }
    IEnumerator nextTrapOn(int nowNum)
    {
        yield return new WaitForSeconds(nextTrapDelayTime);
        // Wraps around; for example, with three groups, index 2 leads to group 0.
        trapChildren[(nowNum + 1) % trapChildren.Count].onTrapChild();
    }

    public void trapChildOffEnd(TrapChild child)
    {

    }

    public void trapChildOnStart(TrapChild child)
    {

    }
    public void trapChildOnEnd(TrapChild child)
    {
        // Invoke calls offTrap by name after the delay.
        child.Invoke("offTrap", onDelayTime);
    }

    public void catchObj(TrapCatch obj)
    {
        obj.trapCatchAction(GameOverType.Trap);
    }

    public void trapSessionOn()
    {
        // Starts the cycle at the first group, so the list must have at least one entry.
        trapChildren[0].onTrapChild();
    }
    public void trapSessionOff()
    {
        for (int i = 0; i < trapChildren.Count; i++)
        {
            trapChildren[i].offTrapChild();
        }
    }

    private void Start()
    {
        if (sceneStart)
        {
            trapSessionOn();
        }

    }
}
