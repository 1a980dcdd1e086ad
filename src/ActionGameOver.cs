/*
 * Locks input, puts the player found through GameManager into the chosen game-over state, stops
 * time if asked, then runs the chained actions.
 */
using UnityEngine;

[AddComponentMenu("ActionSolid/ActionGameOver")]
public class ActionGameOver : ActionEvent
{
    PlayerCtrl player;

    [SerializeField]
    GameOverType overType;

    [SerializeField]
    string overTag;

    [SerializeField]
    bool isStopTime;

    public override void action()
    {
        MovePoint.instens.inputLockOn();

        // Looked up on each run, so whichever player GameManager holds at that moment is used.
        player = GameManager.instens.getPlayerTran().GetComponent<PlayerCtrl>();
        player.gameOver(overType);

        if (isStopTime)
        {
            GameManager.instens.stopTime();
        }

        base.action();
    }
}
