/*
 * Keeps turning transforms toward a point at each end of frame until lookingEnd is called. Without
 * isPlayerTarget, the listed targets look at lookPoint, which defaults to the player. With
 * isPlayerTarget, the player is parented to a pivot that is added to the targets, so the player
 * turns through the pivot. lookAxisCheck copies the checked axes from each target's own position,
 * which keeps the turn off those axes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("ActionSolid/Change/ActionChangeAutoLookAt")]
public class ActionChangeAutoLookAt : ActionEvent
{
    [SerializeField] private Transform       lookPoint;
    [SerializeField] [Tooltip("체크한 축 타겟 기준으로 동기화")]
    private XYZ      lookAxis;
    [SerializeField]       
    private List<Transform>  targets = new List<Transform>();
    [SerializeField]       
    private bool     isPlayerTarget;
    [Header("lookingEnd")]
    [SerializeField] [Header("ReadOnly")]
    private bool     isLooking;

    Coroutine         coroutine;

    Transform         playerTran;
    Transform         playerPivot;
    public override void action()
    {
        if (isPlayerTarget)
        {
            playerTran = GameManager.instens.getPlayerTran();
            if (playerPivot == null)
            {
                // The pivot GameObject is created once and reused across calls. It is moved onto
                // the player's position and rotation so that turning it spins the player in place.
                playerPivot = (new GameObject()).GetComponent<Transform>();

            }
            playerPivot.name = "PlayerLookAtPivot";
            playerPivot.SetPositionAndRotation(playerTran.position, playerTran.rotation);
            playerTran.SetParent(playerPivot);
            // Repeated calls would otherwise add the pivot to targets more than once.
            if (targets.Contains(playerPivot) == false)
            {
                targets.Add(playerPivot);
            }
        }
        else
        {
            if (lookPoint == null)
            {
                lookPoint = GameManager.instens.getPlayerTran();
            }
        }

        // The coroutine handle is kept so lookingEnd can stop it; the chain continues immediately.
        coroutine = StartCoroutine(looking());
        base.action();
    }

    public void lookingEnd()
    {
        // StopCoroutine cuts the loop before its own cleanup runs, so the player is unparented
        // here as well.
        if (isLooking)
        {
            isLooking = false;
            StopCoroutine(coroutine);
            if (isPlayerTarget)
            {
                playerTran.SetParent(null);
            }
        }
    }

    IEnumerator looking()
    {
        WaitForEndOfFrame wait = new WaitForEndOfFrame();
        isLooking = true;
        while (isLooking)
        {
            for (int i = 0; i < targets.Count; i++)
            {
                targets[i].LookAt(lookAxisCheck(targets[i].position));
            }
            yield return wait;
        }
        if (isPlayerTarget)
        {
            playerTran.SetParent(null);
        }
    }

    /// <summary>
    /// Returns lookPoint with each checked axis taken from the target's position. For example, look
    /// point (5,2,0), target (0,0,0) and y checked give (5,0,0), so the target turns only around
    /// its vertical axis.
    /// </summary>
    Vector3 lookAxisCheck(Vector3 lookPos)
    {
        Vector3 vector = lookPoint.position;

        if (lookAxis.x) {vector.x = lookPos.x; }
        if (lookAxis.y) {vector.y = lookPos.y; }
        if (lookAxis.z) {vector.z = lookPos.z; }
        return vector;
    }
}
