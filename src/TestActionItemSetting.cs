/*
 * When triggered, gives targetItem's Item component to the player's PlayerCtrl, then runs the base
 * action.
 */
using UnityEngine;

public class TestActionItemSetting : ActionEvent
{
    public GameObject targetItem;

    public override void action()
    {
        GameManager.instens.getPlayerTran().GetComponent<PlayerCtrl>().setIem(targetItem.GetComponent<Item>());

        base.action();
    }
}
