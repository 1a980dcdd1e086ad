/*
 * Switches control to nextPlayer through GameManager, passing along whether the old player is
 * deactivated and whether the move input and the camera follow are reset.
 */
using UnityEngine;




[AddComponentMenu("ActionSolid/Player/ActionPlayerChange")]
public class ActionPlayerChange : ActionEvent
{

    [SerializeField] private PlayerCtrl nextPlayer;


    [SerializeField]
    [Tooltip("입력장치를 초기화")]
    private bool isResetMovePoint;
    [SerializeField]
    [Tooltip("카메라 초기화")]
    private bool isResetCamFollow;

    [SerializeField]
    bool isAgoPlayerUnActive = true;

    
    

    public override void action()
    {
        if (nextPlayer != null)
        {
            // The swap is skipped when nextPlayer is already the current player or is unset; the
            // chain continues in every case.
            if (nextPlayer.transform != GameManager.instens.getPlayerTran())
            {
                GameManager.instens.changePlayer(nextPlayer, isAgoPlayerUnActive, isResetMovePoint, isResetCamFollow);
                
                
                
            }

        }
        base.action();
    }
}
