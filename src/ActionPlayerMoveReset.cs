/*
 * Hands the player reset to MovePoint, including move lock, rotation lock, outline timing and IK,
 * then continues the chain.
 */
using System.Collections;
using UnityEngine;



[AddComponentMenu("ActionSolid/ActionPlayerMoveReset")]
public class ActionPlayerMoveReset : ActionEvent
{

    [SerializeField]
    [Tooltip("회전 잠금 해제")]
    private bool rotateLockOff;

    [SerializeField]
    [Tooltip("아웃라인을 끄는 시간")]
    private float outLineOffTime;

    [SerializeField]
    private bool isResetIK = true;

    [SerializeField]
    [Tooltip("플레이어 재설정중 이동제한 해제")]
    private bool moveLockOff=true;

    [SerializeField]
    private float moveLockOffDelay = 0.1f;


    public override void action()
    {

        MovePoint.instens.resetPlayer(moveLockOff, rotateLockOff, outLineOffTime, isResetIK);

        // Input unlocks after moveLockOffDelay through MovePoint's delayed overload, while the
        // chain continues at once.
        if (moveLockOff)
        {
            MovePoint.instens.inputLockOff(moveLockOffDelay);
        }

        base.action();
    }

    IEnumerator moveLockOffCall()
    {
        yield return new WaitForSecondsRealtime(moveLockOffDelay);
        MovePoint.instens.inputLockOff();
    }
}
