/*
 * Moves the follow camera to a target and back to the player on alternate calls. isUseCheck picks
 * the direction. When it is false, the camera follows targetTran with the default speed and size
 * settings. When it is true, the camera returns to the player, using the player settings wherever
 * their flags are set. After the switch, the chain continues at once or, with checkFollowArrive,
 * after a coroutine waits for the camera to arrive. The first completed call runs the next actions
 * through base.action; later calls flip direction and go through reCallnextAction.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

[AddComponentMenu("ActionSolid/Change/ActionChangeCamFollow")]
public class ActionChangeCamFollow : ActionEvent
{
    [SerializeField][Tooltip("카메라 타겟을 변경할 타겟")]
    private Transform  targetTran;

    [SerializeField][Tooltip("카메라의 도착을 확인해야할 경우 체크")]
    private bool       checkFollowArrive;

    #region FollowSpeed, Size 공통
    [Space(10)]
    [SerializeField][Tooltip("Cam Target 변경시 FollowSpeed를 조절하려면 체크")]
    private bool            changeFollowSpeed;


    [SerializeField][Tooltip("Cam Target 변경시 FollowSize를 조절하려면 체크")]
    private bool            changeFollowSize;
    #endregion


    #region Default CamSetting
    [SerializeField][Tooltip("FollowSpeed 변경 방식")]
    private Ease          ease;

    [SerializeField][Tooltip("FollowSpeed Min 값")]
    private float followSpeedMin;

    [SerializeField][Tooltip("FollowSpeed Max 값")]
    private float followSpeedMax;

    [SerializeField][Tooltip("FollowSpeed 변동 Delay시간")]
    private float followSpeedDelay;

    [Header("Camera Size 변경")]
    [SerializeField][Tooltip("endValue,delayTime,ease 만 사용함")]
    private DoTweenSet doTweenSet;
    #endregion


    #region Player CamSetting
    [Space(15)]
    [SerializeField][Tooltip("플레이어에 돌아올때 다른 방식을 사용하려면 체크")]
    private bool            changeFollowSpeedPlayer;

    [SerializeField][Tooltip("FollowSpeed 변경 방식")]
    private Ease          easePlayer;

    [SerializeField][Tooltip("FollowSpeed Min 값")]
    private float followSpeedMinPlayer;

    [SerializeField][Tooltip("FollowSpeed Max 값")]
    private float followSpeedMaxPlayer;

    [SerializeField][Tooltip("FollowSpeed 변동 Delay시간")]
    private float followSpeedDelayPlayer;

    [Header("Camera Size 변경")]
    [SerializeField][Tooltip("플레이어에 돌아올때 다른 방식을 사용하려면 체크")]
    private bool          changeFollowSizePlayer;
    [SerializeField][Tooltip("endValue,delayTime,ease 만 사용함")]
    private DoTweenSet    doTweenSetPlayer;
    #endregion 

    public override void action()
    {

        // On a return to the player, or when no target is set, a followSpeedMax of exactly 1 is
        // lowered to 0.3 for this call and all later ones. If the delay is also under 0.2 s, the
        // camera is first placed on the player.
        if (targetTran == null || isUseCheck)
        {
            if (changeFollowSpeed)
            {
                if (followSpeedMax == 1)
                {
                    if (followSpeedDelay < 0.2f)
                    {
                        FollowCam.instens.transform.position = GameManager.instens.getPlayerTran().position;
                    }
                    	followSpeedMax = 0.3f;
                }
            }
        }

        Transform arriveTran = null;
        // Forward direction: apply the default speed and size, then follow targetTran if one is
        // set; otherwise arriveTran stays null.
        if (!isUseCheck)
        {
            if (changeFollowSpeed)
            {
                FollowCam.instens.followSpeedChange(followSpeedDelay, followSpeedMin, followSpeedMax, ease);
            }

            if (changeFollowSize)
            {
                FollowCam.instens.camSizeChange(doTweenSet);
            }


            if (targetTran != null)
            {
                arriveTran = targetTran;
                FollowCam.instens.setFollower(targetTran);
            }
        }
        else
        {
            // Return direction: the player settings replace the defaults only when their own flags
            // are set, and the camera always goes back to the player.
            if (changeFollowSpeed)
            {
                if (changeFollowSpeedPlayer)
                {
                    FollowCam.instens.followSpeedChange(followSpeedDelayPlayer, followSpeedMinPlayer, followSpeedMaxPlayer, easePlayer);
                }
                else
                {
                    FollowCam.instens.followSpeedChange(followSpeedDelay, followSpeedMin, followSpeedMax, ease);
                }
            }

            if (changeFollowSize)
            {
                if (changeFollowSizePlayer)
                {
                    FollowCam.instens.camSizeChange(doTweenSetPlayer);
                }
                else
                {
                    FollowCam.instens.camSizeChange(doTweenSet);
                }
            }
            arriveTran = GameManager.instens.getPlayerTran();
            FollowCam.instens.setFollowerPlayer();
        }

        // Waiting for arrival holds back both the toggle and the chain until the coroutine
        // finishes.
        if (checkFollowArrive)
        {//도착할때까지 대기
            StartCoroutine(checkFollowCamOn(arriveTran));
        }
        else
        {
            // Both branches flip isUseCheck, so calls alternate. Starting from false, call 1
            // follows the target, call 2 the player and call 3 the target again.
            if (!reCall)
            {//액션재사용시 1번이면 정방향 다시 호출하면 반대

                reCall = true;
                isUseCheck = !isUseCheck;
                base.action();
            }
            else
            {//이후 재호출이 아니라면 나머지 실행
                isUseCheck = !isUseCheck;
                reCallnextAction();
            }
        }
    }

    IEnumerator checkFollowCamOn(Transform arriveTran)
    {
        // Waits one frame at a time while followOn is false and checkFollowObj holds for the given
        // transform; either condition changing ends the wait.
        while (FollowCam.instens.followOn == false && FollowCam.instens.checkFollowObj(arriveTran))
        {
            yield return new WaitForEndOfFrame();
        }

        if (!reCall)
        {//액션재사용시 1번이면 정방향 다시 호출하면 반대
                reCall = true;
            isUseCheck = !isUseCheck;
            base.action();
        }
        else
        {//이후 재호출이 아니라면 나머지 실행
            isUseCheck = !isUseCheck;
            reCallnextAction();
        }
    }

    /// <summary>
    /// After a reset, the next direction comes from rememberUseCheck rather than from the last
    /// toggle.
    /// </summary>
    public override void reset()
    {
        isUseCheck = rememberUseCheck;
        base.reset();
    }
}
