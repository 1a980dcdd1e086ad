/*
 * Adds the listed actions to the player's PlayerCtrl, or removes them when isUseCheck is set, then
 * continues the chain.
 */
using System.Collections.Generic;
using UnityEngine;
[AddComponentMenu("ActionSolid/ActionPlayerSettingAction")]
public class ActionPlayerSettingAction : ActionEvent
{

    [SerializeField]
    [Tooltip("플레이어에게 전달할 애니메이션 Parameter")]
    List<STargetAction> actionList;

    PlayerCtrl playerCtrl;

    [SerializeField]
    [Tooltip("액션을 변경할때 플레이어 액션을 제거할것이라면")]
    private bool isChangeClear = true;


    private void Awake()
    {

    }
    public override void action()
    {

        if (playerCtrl == null)
            playerCtrl = GameManager.instens.getPlayerTran().GetComponent<PlayerCtrl>();



        // A null or empty list returns before base.action, so the chain stops here.
        if (actionList == null|| actionList.Count==0)
        {
            Debug.Log("비어있음 플레이어에게 애니메이션값을 전달할수 없어요");
            return;
        }


        // isUseCheck is not flipped here, so every call either adds the actions or removes them.
        if (!isUseCheck)
        {

            // Clearing first makes the list replace the player's current actions rather than add
            // to them.
            if(isChangeClear)
                playerCtrl.removeActionAll();


            for (int i = 0; i < actionList.Count; i++)
            {
                playerCtrl.setAction(actionList[i]);
            }
        }
        else
        {
            for (int i = 0; i < actionList.Count; i++)
            {
                playerCtrl.removeAction(actionList[i]);
            }
        }


        base.action();
    }
}
