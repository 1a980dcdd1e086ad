/*
 * Turns a transform around the Y axis to face target over turnTime with DOTween and runs the chain
 * once that time has passed. With no playerTran set it takes the player from GameManager, locks
 * input and calls followObjStop(true) for the turn, then unlocks input afterward unless
 * lookMovePointLock is set.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("ActionSolid/ActionLookAtThat")]
public class ActionLookAtThat : ActionEvent
{
    [SerializeField, Tooltip("바라보고 이동입력 잠금")]
    bool lookMovePointLock;

    [SerializeField, Tooltip("바라볼 타겟")]
    Transform target;

    [SerializeField, Tooltip("바라보는 시간")]
    float turnTime;

    [SerializeField, Tooltip("플레이어의 Transform")]
    Transform playerTran;

    [SerializeField, Tooltip("바라보는 방식")]
    Ease ease;

    private void Awake()
    {
        // A negative time is clamped to 0, so the turn and the wait end at once.
        if (turnTime < 0f)
        {
            turnTime = 0f;
        }
    }

    public override void action()
    {
        Debug.Log("LookAtThat액션 발동");
        StartCoroutine(lookAtThat());
    }

    protected IEnumerator lookAtThat()
    {
        bool playerTarget = false;
        if (playerTran == null)
        {
            playerTarget = true;
            MovePoint.instens.inputLockOn();
            MovePoint.instens.followObjStop(true);
            // Stored in the field, so later runs find playerTran set and skip both the lock and
            // the unlock.
            playerTran = GameManager.instens.getPlayerTran();
        }
        Vector3 direction = target.position - playerTran.position;
        // Atan2 of x over z gives the yaw from +Z: a target straight along +X gives 90 degrees.
        float angle = Mathf.Atan2(direction.x, direction.z) * Mathf.Rad2Deg;
        playerTran.DORotate(new Vector3(0, angle, 0), turnTime).SetEase(ease);
        yield return new WaitForSeconds(turnTime);
        if (!lookMovePointLock && playerTarget)
        {
            MovePoint.instens.inputLockOff();
        }

        base.action();
    }
}
