/*
 * Hands the player to a timeline and gives it back afterward.
 */
using UnityEngine;
using UnityEngine.Playables;

public class ActionPlayerTimelineSet : ActionEvent
{
    [SerializeField]
    bool isPlayerChange;

    
    [SerializeField]
    Transform playerTran;

    PlayerCtrl playerCtrl;
    Animator playerAni;

    [SerializeField]
    RuntimeAnimatorController aniCtrl;

    [SerializeField]
    Transform timeParentTran;
    [SerializeField]
    PlayableDirector timelinePlayer;
    [SerializeField]
    bool isZeroSet;
    [SerializeField]
    bool isInputLockOff;

    public override void action()
    {
        init();

        // Setup: stops following, parents the player under timeParentTran, optionally zeroes its
        // local position, locks rotation and swaps in aniCtrl.
        if (!isUseCheck)
        {
            MovePoint.instens.followObjStop(true);

            playerTran.SetParent(timeParentTran);
            if(isZeroSet)
                playerTran.localPosition = Vector3.zero;

            playerCtrl.rotationLockOn();

            

            playerAni.runtimeAnimatorController = aniCtrl;
        }
        else
        {
            // Teardown: disables the director, moves the player back to the scene root, unlocks
            // rotation, and either applies aniCtrl or restores the player's own controller.
            if (timelinePlayer != null)
            timelinePlayer.enabled = false;
            playerTran.SetParent(null);
            playerCtrl.rotationLockOff();

            if (aniCtrl!=null)
            playerAni.runtimeAnimatorController = aniCtrl;
            else
                playerCtrl.resetAniCtrl();

            if (isInputLockOff)
            {
                MovePoint.instens.inputLockOff();
            }

        }
        base.action();
    }

    void init()
    {
        // Resolved on every call; isPlayerChange always takes the current player, otherwise only
        // an empty field is filled.
        if(playerTran==null || isPlayerChange)
            playerTran = GameManager.instens.getPlayerTran();

        playerCtrl = playerTran.GetComponent<PlayerCtrl>();

        playerAni = playerTran.GetComponent<Animator>();
    }
}
