/*
 * Sends each configured animation parameter to the player, optionally clearing its path and
 * locking input first, then continues the chain.
 */
using UnityEngine;



[AddComponentMenu("ActionSolid/ActionPlayerSendAniParameter")]
public class ActionPlayerSendAniParameter : ActionEvent
{

    [SerializeField]
    [Tooltip("플레이어에게 전달할 애니메이션 Parameter")]
    private AniParameter[] aniParameter;

    [SerializeField]
    [Tooltip("파라미터 전달하면서 이동을 중지할지")]
    bool playerStop;

    [SerializeField]
    [Tooltip("파라미터 전달하면서 입력을 잠금")]
    bool moveLock;

    [SerializeField]
    PlayerCtrl playerCtrl;
    [SerializeField]
    bool isResetPlayer;

    public override void action()
    {

        // isResetPlayer re-resolves the current player on every call; otherwise the first player
        // found stays.
        if (playerCtrl == null|| isResetPlayer)
            playerCtrl = GameManager.instens.getPlayerTran().GetComponent<PlayerCtrl>();

        // A null array returns before base.action, so the chain stops here; an empty array passes
        // through and only continues the chain.
        if (aniParameter == null)
        {
            Debug.Log("비어있음 플레이어에게 애니메이션값을 전달할수 없어요");
            return;
        }

        if (playerStop)
            playerCtrl.agent.ResetPath();

        if (moveLock)
        {
            MovePoint.instens.inputLockOn();
        }



        for (int i=0;i< aniParameter.Length; i++)
        {
            // Parameters are sent in array order.
            playerCtrl.sendAnimationParameter(aniParameter[i]);
        }

        base.action();
    }
}
