/*
 * Drives a ridable gorilla that reacts to the food a player holds, using scripted actions and two
 * animators. Start caches the player controller and starts a loop that keeps a separate IK rig
 * aligned with the body every frame. rideChoice starts the approach action. wakeUp then branches
 * on the held item's tag, and a banana records the food type that playFoodAction later triggers.
 * bananaAction builds a yaw curve that lookPlayer plays back, so bananaAction must run first. The
 * movement and rotation overrides from RideParent are empty, so requests made through them do
 * nothing here.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 고릴라 (가칭) 
/// </summary>
public class AI_Gorilla : RideParent,GetPlayerTran
{

    //타겟의 에너미 영향력
    [SerializeField]
    private PointTran pointTran;



    // IK 바꾸기용 통합 액션 ( 안에 엔드타임 시작타임 타입 돌아갈최 고정값 ))
    [SerializeField]
    private IK_Changers ikChangers;

    //IK 애니메이션 
    [SerializeField]
    private Animator ikAni;
    //마주보고 밥 받아먹는 아이
    private Transform ikCenter;

    //배가 고프세요 팻말 발견시 실행될 
    [SerializeField]
    private ActionMoving playerMovePos;
    [SerializeField]
    private ActionMoving playerFoodPos;

    [SerializeField]
    private ActionMoving playerCatchPos;

    private Animator animator;

    private PlayerCtrl playerCtrl;
    private EventObjectItem item;

    private int appleEatCount;
    private string foodType;

    //고릴라가 뭔가 먹을때 손
    [SerializeField]
    private Transform eatTarget;
    [SerializeField]
    private ActionChangeTarget eatAction;

    [SerializeField]
    private AnimationCurve rotateCurve;
    [SerializeField]
    private float angleCorrection;
    private ChangerFloat playerLookRotate;

    [SerializeField]
    private Vector3 playerGrabCorrection;

    private void Start()
    {
        base.Start();

        // The player found here is kept, because rideChoice only assigns its argument while this
        // field is still null.
        playerCtrl = GameManager.instens.getPlayerTran().GetComponent<PlayerCtrl>();

        animator = GetComponent<Animator>();

        ikCenter = ikAni.GetComponent<Transform>();

        StartCoroutine(centerIK());
    }

    IEnumerator centerIK()
    {
        // Position and rotation are copied after each frame's updates so the separate IK animator
        // follows the body, and the loop ends once the object is inactive.
        while (gameObject.active)
        {
            ikCenter.position = this.transform.position;
            ikCenter.rotation = this.transform.rotation;

            yield return new WaitForEndOfFrame();
        }
    }

    public override void setMovePointRide()
    {
        


    }


    /// <summary>
    ///  이벤트 타겟 시스템에 실행될 지점 
    /// </summary>
    /// <param name="player"></param>
    public override void rideChoice(PlayerCtrl player)
    {
        if (playerCtrl == null)
        {
            playerCtrl = player;
        }

        playerMovePos.action();
    }

    #region 베고파요팻말 관련

    public void aniHungry()
    {
        animator.SetBool("Hungry", true);
    }

    /// <summary>
    /// Clears both the IK weight and the Hungry flag on each animator; aniHungry sets only the body
    /// animator, and aniHungryIK sets only the IK side.
    /// </summary>
    public void aniHungryEnd()
    {
        ikChangers.hungryOff.action();
        ikAni.SetBool("Hungry", false);
        animator.SetBool("Hungry", false);
    }

    public void aniHungryIK()
    {
        ikChangers.hungryOn.action();
        ikAni.SetBool("Hungry", true);
    }

    public void wakeUp()
    {
        Item tempItem = playerCtrl.getItem();
        // With no held item the gorilla only plays its hungry pose, and no eat action runs.
        if(tempItem == null)
        {
            print("아이템이 없지요");
            aniHungry();// 아이템이 없기에 
            return;
        }

        eatTarget = tempItem.getTransform() ;
        eatAction.targetChange(eatTarget);
        eatAction.action();

        // Cleared on each call, so only the banana branch leaves a food type for playFoodAction;
        // an apple or an unknown tag leaves it null.
        foodType = null;

        switch (tempItem.getTag())
        {
            case "Apple":
                aniHungry();
                print("바라보고 먹지 않는 액션 실행");
                break;
            case "Banana":
                if (foodType == null)
                {
                    print("바나나 액션 실행");
                    foodType = "Banana";
                }
                playerFoodPos.action();
                break;
            default:
                print("무언가 잘못됐어");
                break;
        }
    }

    /// <summary>
    /// The trigger name comes from foodType, so this depends on an earlier wakeUp with a banana.
    /// </summary>
    public void playFoodAction()
    {
        animator.SetTrigger(foodType);
    }

    #endregion
    #region 플레이어 들어올리기


    public void playerCatchMove()
    {
        print("플레이어를 들어올리기 위한 위치로 이동");
        playerCatchPos.action();
    }

    public void bananaAction()
    {
        playerLookRotate = new ChangerFloat();
        playerLookRotate.changeCurve = rotateCurve;
        



        // Atan2(x, z) gives a yaw in degrees measured from +Z toward +X; for an offset of (1, 0,
        // 0) the target is 90, and angleCorrection is added to that.
        Vector3 temp = transform.position - playerCtrl.transform.position;
        float target = Mathf.Atan2(temp.x, temp.z) * Mathf.Rad2Deg ;
        float now = transform.eulerAngles.y;


        playerLookRotate.start = now ;
        playerLookRotate.end = target + angleCorrection;
        // The blend runs over 1.5 seconds from the current yaw, with rotateCurve shaping it.
        playerLookRotate.time = 1.5f;
        playerLookRotate.reFirstSetting();
    }

    IEnumerator lookPlayer()
    {
        float time = 0; Vector3 eulerAngle = Vector3.zero;

        // Reads playerLookRotate, so bananaAction must have built it first; only yaw is sampled,
        // and the x and z Euler angles are set to zero.
        while(time < playerLookRotate.time)
        {
            eulerAngle.y = playerLookRotate.changeValue(time);
            this.transform.eulerAngles = eulerAngle;
            time += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        print("플레이어를 향해 돌았어");

    }

    public void setPlayerGrab()
    {

    }

    /// <summary>
    /// The gimmick argument is not read; the result is always the player controller's transform.
    /// </summary>
    public Transform getPlayerTrans(Transform gimmick)
    {
        return playerCtrl.GetComponent<Transform>();
    }

    #endregion
    #region 오버라이드 사항


    /// <summary>
    /// These RideParent hooks are empty: cutting, moving, pathing and rotation requests have no
    /// effect, and in-place rotation returns 0.
    /// </summary>
    public override void cutting()
    {
    }

    public override void move(Vector3 move)
    {
    }

    public override void ResetPath()
    {
    }

    public override void SetDestination(Vector3 targetPos)
    {
    }

    protected override void rotation()
    {
    }

    public override float rotationInPlace(float turnAmount, float turnParcent)
    {
        return 0f;
    }

    #endregion


    [System.Serializable] 
    private class PointTran
    {
        public Transform targetPos;
        public Transform leftHBone;
    }

    [System.Serializable]
    private class IK_Changers
    {
        public ActionChangeCCDIK_Weight hungryOn;
        public ActionChangeCCDIK_Weight hungryOff;

        public ActionChangeCCDIK_Weight catchOn;
        public ActionChangeCCDIK_Weight catchOff;
    }
}
