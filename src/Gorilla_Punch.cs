/*
 * Grabs the first PLAYER or ITEM collider that enters the hand's trigger and parents it to the
 * hand. A player gets a rotation-lock action. An item is detached again, shrunk to zero over five
 * seconds and then deactivated.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Gorilla_Punch : MonoBehaviour
{
    [SerializeField]
    private Transform catchTarget;

    [SerializeField]
    private ActionPlayerRotateLock playerRotateLockAction;
    [SerializeField]
    private bool isDebug;

    private string tagName;
    private bool isPlayer ;
    void Awake()
    {
        // The collider starts disabled, so nothing is caught until something enables it.
        GetComponent<Collider>().enabled = false;
    }
    
    private void OnTriggerEnter(Collider other)
    {
        if(isDebug)
        {
            tagName = null;
            Debug.Log("일단 뭔가 닿았어" + other.tag);
        }

        // Reset on each contact so catchCorrection branches on this contact's tag.
        isPlayer = false;//문제가 생길 수 있는 변수 
        switch (other.tag)
        {
            case "PLAYER":
            case "ITEM":
                tagName = other.tag;
                isPlayer = other.tag == "PLAYER";
                
                catchTarget = other.GetComponent<Transform>();
                catchCorrection();
                // Disabling the trigger limits each enable to a single catch.
                GetComponent<Collider>().enabled = false;

                if(isDebug)
                    Debug.Log(tagName + " 들어왔어요");

                break;
            default:
                break;
        }
    }

    private void catchCorrection()
    {
        catchTarget.SetParent(transform);

        if (isPlayer)
        {
            playerRotateLockAction.action();
        }
        else
        {
            foodEat();
        }
    }

    public void foodEat()
    {
        Transform temp = catchTarget;
        temp.SetParent(null);
        Tweener tweenTemp = temp.DOScale(Vector3.zero, 5).SetEase(Ease.InOutCubic);

        // Duration(true) includes loops, so the item is hidden and catchTarget cleared only after
        // the full shrink.
        StartCoroutine( foodEatZero( temp , tweenTemp.Duration(true)));
    }

    IEnumerator foodEatZero(Transform food ,float time)
    {
        yield return new WaitForSeconds(time);

        food.gameObject.SetActive(false);
        catchTarget = null;
    }

    public void  catchTargetReset()
    {
        catchTarget = null;
    }
}
