/*
 * While alive, this measures the distance between a pivot and a moving target once per frame, with
 * the player filling whichever is unset. It runs the enter action when the distance drops below
 * enterRange and the exit action when it rises above exitRange. onLife validates the settings and
 * starts the loop, and offLife stops it. Because exitRange is kept at least as large as
 * enterRange, a target between the two radii triggers neither action.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EventTriggerRange : MonoBehaviour
{
    [Tooltip("들어왔을때 액션")][SerializeField] private rangeChack enterRange = new rangeChack();
    [Tooltip("나갔을때 액션")][SerializeField] private rangeChack exitRange = new rangeChack();
    [Tooltip("거리제는 기준")][SerializeField] private Transform pivotTran;
    [Tooltip("이동하는 오브젝트")][SerializeField] private Transform targetTran;
    [Tooltip("체크되어있으면 Enter에 들어와야지만 Exit가 호출됨")][SerializeField] private bool isEnterOnExit = true;
    [Tooltip("Y축 보정")][SerializeField] private bool isSyncY;

    [Header("Debug")]
    [SerializeField] private bool isLife;
    [SerializeField] private bool isEnter;
    [SerializeField] private float rangeValue;
    [SerializeField] private bool isPivotPlayer;
    [SerializeField] private bool isTargetPlayer;
    private Coroutine lifeCoroutine;
    
    private void lifeSetting()
    {
        if(pivotTran == null || (isPivotPlayer && targetTran != GameManager.instens.getPlayerTran()))
        {
            isPivotPlayer = true;
            pivotTran = GameManager.instens.getPlayerTran();
        }
        if (targetTran == null || (isTargetPlayer && targetTran != GameManager.instens.getPlayerTran()))
        {
            isTargetPlayer = true;
            targetTran = GameManager.instens.getPlayerTran();
        }
        // Example: exit 2 with enter 3 raises exit to 3.
        if(exitRange.range < enterRange.range)
        {
            Debug.Log("나가는게 들어오는것보다 작을수 없습니다  exitRange.range " + exitRange.range + " enterRange.range" + enterRange.range);
            exitRange.range = enterRange.range;
        }
    }

    public void onLife()
    {
        // A zero or negative range in either setting stops the loop from starting.
        if(exitRange.range <= 0 || enterRange.range <= 0)
        {
            Debug.Log("범위 값이 0이면 안됩니다");
            return;
        }

        // Calling onLife again while alive does nothing.
        if(!isLife)
        {
            lifeSetting();
            isLife = true;
            lifeCoroutine = StartCoroutine(lifeCycle());
        }
    }

    public void offLife()
    {
        if (isLife)
        {
            isLife = false;
            if (lifeCoroutine != null)
            {
                StopCoroutine(lifeCoroutine);
                lifeCoroutine = null;
            }
        }
    }

    private IEnumerator lifeCycle()
    {
        Vector3 pivotPos = Vector3.zero;
        WaitForEndOfFrame wait = new WaitForEndOfFrame();

        while (isLife)
        {
            pivotPos.x = pivotTran.position.x;
            // isSyncY uses the target's own height, making the distance horizontal. Example: pivot
            // (0,5,0) and target (3,0,4) give 5 instead of about 7.07.
            pivotPos.y = (isSyncY ? targetTran.position.y : pivotTran.position.y);
            pivotPos.z = pivotTran.position.z;
            rangeValue = Vector3.Distance(pivotPos, targetTran.position);

            if (!isEnter && enterRange.isEnable && rangeValue < enterRange.range)
            {
                Debug.Log("들어옴");
                isEnter = true;
                // After firing, isEnable stays true only when isMany is set, so a one-time range
                // fires once per component lifetime.
                enterRange.isEnable = enterRange.isMany;
                enterRange.trueAction.action();
            }

            // With isEnterOnExit off, exit can fire without any enter. Combined with isMany, it
            // then fires every frame the target stays beyond exitRange.
            if ((isEnterOnExit ? isEnter : true) && exitRange.isEnable && rangeValue > exitRange.range)
            {
                Debug.Log("나감");
                isEnter = false;
                exitRange.isEnable = exitRange.isMany;
                exitRange.trueAction.action();
            }
            yield return wait;
        }
    }

    /// <summary>
    /// Settings for one boundary: radius, action, whether it may fire again, and whether it is
    /// currently armed.
    /// </summary>
    [System.Serializable] public class rangeChack
    {
        public float range;
        public ActionEvent trueAction;
        public bool isMany;
        public bool isEnable = true;
    }
}
