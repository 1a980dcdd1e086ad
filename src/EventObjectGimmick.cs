/*
 * An altar that receives a carried item. The item's itemAction calls throwing, which records the
 * item, finds its ItemGimmick entry by reference and starts the mover. lookOnChild then parents
 * the item and lifts it 0.5 local units, and gimmickPosMove settles it on its pivot or a fallback
 * spot before releasing the player. The altar's story action fires at once when it has no target
 * list; otherwise it fires only once every listed item sits on its pivot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;


/// <summary>
/// 아이템 기믹을 사용하려면 아이템 스크립트에 있는 next기믹 항목 중 해당 기믹을 선택해주시면 끝
/// </summary>

[System.Serializable]
public class ItemGimmick
{
    [Tooltip("아이템")]
    public EventObjectItem item;
    [Tooltip("아이템 배치 위치")]
    public Transform pivot;
    /// <summary>
    /// Added to the pivot's euler angles to give the placed item's final rotation.
    /// </summary>
    public Vector3 pivotRotate;
}

public class EventObjectGimmick : EventObject , ThrowItem
{

    EventObjectItem item;

    [SerializeField]
    [Tooltip("제단에 전용으로 사용할 아이템")]
    List<ItemGimmick> targetItems;
    /// <summary>
    /// Stays null when the received item is not in targetItems.
    /// </summary>
    ItemGimmick useItem;

    [SerializeField]
    bool parentCheck;

    protected override void eventTriggerAction()
    {
        StartCoroutine(lookAtMe(playerCtrl.transform));
    }

    public override void resetGimmic()
    {
        throw new System.NotImplementedException();
    }

    public override void resetPlayerIK()
    {
        throw new System.NotImplementedException();
    }

    public void throwing(EventObjectItem itemGimmcik)
    {
        useItem = null;
        playerCtrl = itemGimmcik.getPlayerCtrl(this);
        item = itemGimmcik;
        useItem = getItemTarget();
        mover.action();
    }

    ItemGimmick getItemTarget()
    {
     

        // The first entry whose item is the same object wins; no match returns null.
        for(int i =0; i<targetItems.Count; i ++)
        {
            if(targetItems[i].item == item)
            {
                Debug.Log("아이템 찾음");
                return targetItems[i];
            }
        }
        Debug.Log("아이템 없어");
        return null;
    }

    protected override void lookOnChild()
    {
        item.transform.SetParent(transform);
        Vector3 pos = item.transform.localPosition;
        pos.y += 0.5f;
        item.transform.DOLocalMove(pos, 1f).SetEase(Ease.InCubic);
        // The placing step waits the same 1 second that the lift takes.
        StartCoroutine(gimmickPosMove(1f));
    }

    IEnumerator gimmickPosMove(float sec)
    {
        Tweener timeChecker = null;
        yield return new WaitForSeconds(sec);

        if (useItem == null)
        {
            Debug.Log("아무데나");
            // Unlisted items go to the position of child index 1, so the altar needs at least two
            // children.
            timeChecker = item.transform.DOMove(transform.GetChild(1).position, 1f).SetEase(Ease.OutQuint);
        }
        else if (useItem != null && useItem.item == item)
        {
            Debug.Log("정위치에 넣기");
             timeChecker= item.transform.DOMove(useItem.pivot.position, 1f).SetEase(Ease.OutQuint);
            item.transform.DORotate(useItem.pivot.eulerAngles + useItem.pivotRotate,1f).SetEase(Ease.OutQuint);
        }


        // Waits for the length of the placing tween, 1 second here, before giving control back.
        yield return new WaitForSeconds(timeChecker.Duration());
        MovePoint.instens.resetPlayer(-1);
        MovePoint.instens.inputLockOff();
        
        // Every branch below calls onGimmick; only a parentCheck altar whose nextGimmick is this
        // item skips it.
        if (parentCheck&& nextGimmick == item)
        {

        }
        //다음 기믹없음
        else if (nextGimmick == null)
        {
            Debug.Log("여기 들어와요");
            item.onGimmick(this);
        }
        else if (nextGimmick == item)
        {
            Debug.Log("일루 들어와요");
            item.onGimmick(this);
        }
        else if( nextGimmick != item)
        {
            Debug.Log("누추하지만 들어와요");
            item.onGimmick(this);
        }

        //			 기믹을 사용하면 아이템이 기믹의 자식으로 들어가게하는 기믹
        //			 이때 아이템의 next기믹 기믹 에는 목표하는 기믹을 넣어줍니다

        //제단 기믹 아닐때 
        if (targetItems == null ||targetItems.Count == 0)
        {
            storyManager.gimmickAction();
        }
        //제단 기믹 일때
        else if (targetItems != null && targetItems.Count > 0)
        {
            bool itemParent = true;
            for (int i = 0; i < targetItems.Count; i++)
            {
                // Unity's Vector3 equality allows a tiny tolerance, and DOMove ends on the pivot,
                // so an item placed by this coroutine counts as seated.
                if (targetItems[i].item.transform.position != targetItems[i].pivot.position)
                {
                    itemParent = false;
                }
            }
            if (itemParent)
            {
                Debug.Log("제단 기믹의 액션을 실행합니다 - 모든 아이템이 제자리에 들어감");
                storyManager.gimmickAction();

            }
        }
    }

    protected override void nextGimmickReadyChild(EventObject eventObject)
    {

    }

    protected override bool endGimmickActionChild()
    {
        return true;
    }

    protected override bool endGimmickActionChild(EventObject eventObject)
    {
        throw new System.NotImplementedException();
    }

    public EventObject getEventObject()
    {
        return this;
    }

    protected override void selectCancleChild()
    {
        throw new System.NotImplementedException();
    }
}
