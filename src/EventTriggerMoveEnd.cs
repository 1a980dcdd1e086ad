/*
 * When a MOVEGIMMICK-tagged EventObject enters, this locks MovePoint input, picks the nearest end
 * point, and waits each frame until the object is within autoMoveRange of it. It then cancels the
 * selection, resets the player and tweens the object onto the point over one second. After the
 * tween plus one second, it runs the gimmick's action if that point's endGimmick is this object;
 * otherwise it unlocks input.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Pairs a destination with the gimmick transform accepted as correct there.
/// </summary>
[System.Serializable]
public class MoveEndPoint
{
    public Transform endPoint;
    public Transform endGimmick;
}

public class EventTriggerMoveEnd : EventTrigger
{
    [Tooltip("Y축까지 맞춰야할때 체크")][SerializeField]private bool checkY;
    [Tooltip("해당 기믹의 종료 지점")][SerializeField]private MoveEndPoint[] moveEndPos;
    [Tooltip("Object가 EndPoint로 이동하는 방식")][SerializeField]private Ease ease;
    [Tooltip("기믹만 이동할 거리")]
    [Range(0f,1f)][SerializeField]private float autoMoveRange = 0.2f;

    protected void Awake()
    {
        base.Awake();

        if (moveEndPos == null || moveEndPos.Length == 0)
        {
            Debug.Log("엔드포인트가 없습니다.");
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "MOVEGIMMICK")
        {
            Debug.Log("무브기믹 도착");
            StartCoroutine(endMove(other.GetComponent<EventObject>()));
        }
    }

    private IEnumerator endMove(EventObject eventObject)
    {
        MovePoint.instens.inputLockOn();
        MovePoint.instens.setMovingPoint(GetComponent<Transform>());
        // The end point is chosen once, by distance at the moment of entry.
        MoveEndPoint endPoint = getMoveEndPoint(eventObject);
        Transform target = eventObject.GetComponent<Transform>();
        float dis = Vector3.Distance(endPoint.endPoint.position, target.position);

        // The distance is in 3D, so a height difference counts toward autoMoveRange even when
        // checkY is off. Example: with 0.2, polling continues until the object is at most 0.2
        // away.
        while (dis > autoMoveRange)
        {
            dis = Vector3.Distance(endPoint.endPoint.position, target.position);
            yield return new WaitForEndOfFrame();
        }
        eventObject.selectCancle(true);
        Debug.Log("엔드포인트에 가까워졌어!");
        MovePoint.instens.resetPlayer();

        // With checkY off the object keeps its height. Example: object at (1,2,3) and point at
        // (4,0,6) moves to (4,2,6).
        Tweener tweener = target.DOMove((checkY ? endPoint.endPoint.position:
            new Vector3(endPoint.endPoint.position.x, target.position.y, endPoint.endPoint.position.z)), 1f).SetEase(ease);
        // Duration(true) includes loops, so a single-loop one-second tween waits 2 seconds.
        yield return new WaitForSeconds(tweener.Duration(true) + 1);
        if(endPoint.endGimmick == target)
        {
            Debug.Log("정답 기믹!");
            eventObject.gimmickAction();
        }
        else
        {
            Debug.Log("틀렸어....");
            MovePoint.instens.inputLockOff();
        }
    }

    /// <summary>
    /// Linear scan seeded by the first entry. The strict comparison keeps the earlier entry on
    /// ties, and an empty array returns null.
    /// </summary>
    public MoveEndPoint getMoveEndPoint(EventObject eventObject)
    {
        Transform target = eventObject.GetComponent<Transform>();
        MoveEndPoint returnValue = null;
        float min = 0f;
        float dis = 0f;
        
        for(int a = 0; a < moveEndPos.Length; a++)
        {
            if(returnValue == null)
            {
                returnValue = moveEndPos[a];
                min = Vector3.Distance(returnValue.endPoint.position, target.position);
            }
            else
            {
                dis = Vector3.Distance(moveEndPos[a].endPoint.position, target.position);
                if (min > dis)
                {
                    returnValue = moveEndPos[a];
                    min = dis;
                }
            }
        }

        return returnValue;
    }

    public override void closeTrigger()
    {
    }

    public override void resetTrigger()
    {
    }
}
