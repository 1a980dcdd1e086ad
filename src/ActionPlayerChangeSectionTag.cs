/*
 * Tells the PlayerChangeBtn which section tag belongs to a player, then continues the chain.
 */
using UnityEngine;


[AddComponentMenu("ActionSolid/Player/ActionPlayerChangeSectionTag")]
public class ActionPlayerChangeSectionTag : ActionEvent
{
    [SerializeField]
    PlayerChangeBtn changer;

    [SerializeField]
    PlayerCtrl player;

    [SerializeField]
    string sectionTag;

    bool isPlayerChange;

    private void Awake()
    {
        // Decided once, from the Inspector: when no player is assigned, the current player is
        // looked up again on every call rather than only on the first.
        isPlayerChange = player == null;
    }
    public override void action()
    {
        if (isPlayerChange)
            player = GameManager.instens.getPlayerTran().GetComponent<PlayerCtrl>();

        changer.sectionSet(player, sectionTag);



        base.action();
    }

}
