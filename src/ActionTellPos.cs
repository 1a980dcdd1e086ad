/*
 * Moves the player to tellPoint and swaps which of two navigation objects is active. Optionally,
 * it also tells a PlayerChangeBtn which section comes next and snaps the follow camera to the same
 * point.
 */
using UnityEngine;

/* Action 12
 * 플레이어가 해당 위치로 텔레포트
 */

[AddComponentMenu("ActionSolid/ActionTellPos")]
public class ActionTellPos : ActionEvent
{
    [SerializeField]
    private Transform tellPoint;
    /// <summary>
    /// true : 카메라 true , false : 카메라 unUse
    /// </summary>
    [SerializeField]
    private bool camTell;
    /// <summary>
    /// agoNav : 해당 네비 unaActive
    /// </summary>
    [SerializeField]
    private GameObject agoNav;
    /// <summary>
    /// nextNav : 해당 네비 Active
    /// </summary>
    [SerializeField]
    private GameObject nextNav;
    [SerializeField]
    private string nextSectionTag;
    [SerializeField]
    private PlayerChangeBtn changer;

    public override void action()
    {
        Transform playertTran = GameManager.instens.getPlayerTran();
        PlayerCtrl playerCtrl = playertTran.GetComponent<PlayerCtrl>();

        // Rotation stays locked while the navigation objects are swapped and the position is
        // written, and it is unlocked right after.
        playerCtrl.rotationLockOn();
        if (nextNav != null)
        {
            nextNav.SetActive(true);
        }
        if(agoNav != null)
        {
            agoNav.SetActive(false);
        }

        playertTran.position = tellPoint.position;
        playerCtrl.rotationLockOff();

        if (changer != null)
        {
            changer.sectionSet(nextSectionTag);
        }

        if (camTell)
        {
            // The camera is placed exactly at tellPoint before it is set to follow the player
            // again.
            FollowCam.instens.GetComponent<Transform>().position = tellPoint.position;
            FollowCam.instens.setFollowerPlayer();            
        }

        base.action();
    }
}
