/*
 * Drives a camera rig that eases its own position toward a followed Transform each LateUpdate and
 * turns about Y in 90-degree steps. It tracks the current step as an index from 0 to 3, and also
 * controls the main camera's local offset, orthographic size, shake and an animator flag. A
 * rotation request sets the turning guard, starts a coroutine that may stop game time through
 * GameManager, and ends in camRoateEnd, which clears the guard, restarts time and recomputes the
 * index. The turningStop flag, set by timeStart and timeStop, pauses any running rotation loop.
 * Changing the follow target restarts a distance check that enables the position delta Update
 * sends to the background.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FollowCam : GameObjectParent
{
    /// <summary>
    /// Static handle to the rig, assigned in Awake, so the last instance to wake is the one other
    /// code reaches.
    /// </summary>
    public static FollowCam instens;

    [SerializeField] Transform followObj;
    [SerializeField] Transform followCam;
    /// <summary>
    /// Local offset of the main camera under this rig; Awake places the camera there and the shake
    /// returns it there.
    /// </summary>
    [SerializeField] Vector3 followRange = new Vector3(10.0f, 15.0f, -10.0f);
    /// <summary>
    /// Guard that lets only one rotation coroutine run; set by the rotation entry points and
    /// cleared in camRoateEnd.
    /// </summary>
    [SerializeField] bool turning;
    /// <summary>
    /// While true, every rotation loop waits frame by frame without advancing.
    /// </summary>
    [SerializeField] bool turningStop;
    /// <summary>
    /// Duration in seconds for the DORotate tweens; it must be set before the tween coroutine
    /// starts, because that coroutine reads it synchronously inside StartCoroutine.
    /// </summary>
    float tweenDelayTime;
    float rememberRotateSpeed;

    [SerializeField]
    [Tooltip("카메라 회전 속도")]
    float rotateSpeed = 90.0f;

    //현재 카메라의 회전 회수
    [SerializeField]
    [Tooltip("에디터에서 보기용입니다 입력해도 변하지 않습니다")]
    private int camRotateNumSee = 0;
    /// <summary>
    /// Rotation index from 0 to 3, where each step is 90 degrees of local Y; set in Awake and
    /// camRoateEnd only.
    /// </summary>
    public int camRoatateNum { get; private set; }
    //카메라 적용 타입 ( 땅기는 느낌, 고정된 타입 ) 현재는 떙기는 느낌
    [SerializeField][Tooltip("추격 스피드")][Range(0.0f,1.0f)] float followSpeed = 0.1f;
    [SerializeField] bool _followOn = false;

    public bool followOn { get {
            return _followOn; }
        private set {
            _followOn = value;
        } }

    CamAngleType angleType;
    public Transform camAngleNav;
    Transform rememberFollowTran;
    Camera mainCam;
    Tweener camSizeTween;

    /// <summary>
    /// Position at the end of the previous Update, used to build the per-frame movement delta.
    /// </summary>
    Vector3 agoPos;
    /// <summary>
    /// Latched true by followCheck once the rig first reaches a target; until then Update sends no
    /// deltas.
    /// </summary>
    [SerializeField] bool isFirstUpdate;
    /// <summary>
    /// True while angleResetCor runs; clearing it makes the loop stop and skips the final snap and
    /// the callback.
    /// </summary>
    bool isAngleReset;
    Coroutine angleResetCoroutine;
    Animator camAni;

    /// <summary>
    /// 현재 카메라의 앵글 타입을 알려줌 ( 리턴 타입은 CamAngleType enum )
    /// </summary>
    /// <returns></returns> enum CamAngleType 
    public CamAngleType getAngleType()
    {
        // Maps the index to the enum; any value outside 0 to 3 is logged and yields
        // CamAngleType.none.
        switch (camRoatateNum)
        {
            case 0: return CamAngleType.Angle_0;
            case 1: return CamAngleType.Angle_90;
            case 2: return CamAngleType.Angle_180;
            case 3: return CamAngleType.Angle_270;
            default:
                Debug.Log("캠 앵글이 이상해 " + camRoatateNum);
                break;
        }

        return CamAngleType.none;
    }

    void Awake()
    {
        // Truncates the starting yaw to a step index: a yaw of 270 gives 3 and a yaw of 45 gives
        // 0.
        camRoatateNum = (int)(transform.localEulerAngles.y / 90.0f % 4);
        camRotateNumSee = camRoatateNum;
        instens = this;
        rememberRotateSpeed = rotateSpeed;
        // Takes the transform of the object tagged MainCamera, which the offset, size, shake and
        // animator code below all act on.
        followCam = GameObject.FindWithTag("MainCamera").GetComponent<Transform>();
        followCam.localPosition = followRange;
        camAni = followCam.GetComponent<Animator>();
        // The child named JoyPadCamDir, if present, provides the frame that camAngleDir uses.
        camAngleNav = transform.Find("JoyPadCamDir");
    }

    public Vector3 camAngleDir(Vector3 localPos)
    {
        if(camAngleNav != null)
            return camAngleNav.TransformPoint(localPos) - camAngleNav.position;
        // Without the nav child there is no frame, so callers get a zero vector.
        return Vector3.zero;
    }

    public override void timeStart()
    {
        turningStop = false;
    }

    public override void timeStop()
    {
        turningStop = true;
    }


    public bool isTuning()
    {
        return turning;
    }
    /// <param name="eventObject"> 회전 종료 후 이벤트를 넣을 오브젝트 CamRotate 확장 객체 넣어주면 됨 </param>
    /// <param name="rotateCount"> 몇회전 할 것인지 90도가 1번</param>
    /// <param name="left"> 왼쪽이냐 true면 왼쪽 false면 오른쪽</param>
    /// <param name="notEndAction"> 회전 끝난 후 이벤트 발동 없음</param>
    /// <param name="rotateSpeed"> 회전 속도 기본 -1로 넣으면 됨 변경 시킬 수 있으니 참고</param>
    public void camRotatoin( CamRotate eventObject, int rotateCount, bool left, bool notEndAction, float rotateSpeed = -1, bool notTimeStop = false)
    {
        // A value of -1 means the inspector speed is used.
        if (rotateSpeed == -1)
            rotateSpeed = this.rotateSpeed;

        if (eventObject != null)
        {
            // The event object is told before rotation starts, even if the turning guard then
            // rejects the request.
            eventObject.camRotateBefore();
        }

        if (left)
            leftRotation(eventObject, rotateCount, notEndAction,notTimeStop);
        else
            rightRotation(eventObject, rotateCount, notEndAction, notTimeStop);
    }

    public void camRotatoinTween(CamRotate eventObject, int rotateCount, bool left, bool notEndAction, float delayTime, Ease ease = Ease.Linear, bool notTimeStop = false)
    {
        // Stored in the shared field because the tween coroutine reads its duration from there.
        tweenDelayTime = delayTime;
        if (eventObject != null)
        {
            eventObject.camRotateBefore();
        }

        if (left)
            leftRotationTween(eventObject, rotateCount, notEndAction, ease, notTimeStop);
        else
            rightRotationTween(eventObject, rotateCount, notEndAction, ease, notTimeStop);
    }

    public void leftRotation()
    {
        leftRotation(null, 1, false);
    }
    public void leftRotation(CamRotate eventGimmic, int rotateCount, bool notEndAction, bool notTimeStop = false)
    {
        // While a rotation is running, further requests are ignored instead of queued.
        if(!turning)
        {
            turning = true;
            StartCoroutine(leftRot(eventGimmic, rotateCount, notEndAction, notTimeStop));
        }
    }

    public void leftRotationTween(float delayTime)
    {
        tweenDelayTime = delayTime;
        leftRotationTween(null, 1, false, Ease.Linear);
    }

    public void leftRotationTween(CamRotate eventGimmic, int rotateCount, bool notEndAction, Ease ease = Ease.Linear, bool notTimeStop = false)
    {
        if (!turning)
        {
            turning = true;
            StartCoroutine(leftRotTween(eventGimmic, rotateCount, notEndAction, ease, notTimeStop));
        }
    }

    public void rightRotation()
    {
        rightRotation(null, 1, false);
    }
    public void rightRotation(CamRotate eventGimmic, int rotateCount, bool notEndAction, bool notTimeStop = false)
    {

        if(!turning)
        {
            turning = true;
            StartCoroutine(rightRot(eventGimmic, rotateCount, notEndAction,notTimeStop));
        }
    }

    public void rightRotationTween(float delayTime)
    {
        tweenDelayTime = delayTime;
        rightRotationTween(null, 1, false, Ease.Linear);
    }

    public void rightRotationTween(CamRotate eventGimmic, int rotateCount, bool notEndAction, Ease ease = Ease.Linear, bool notTimeStop = false)
    {

        if (!turning)
        {
            turning = true;
            StartCoroutine(rightRotTween(eventGimmic, rotateCount, notEndAction, ease, notTimeStop));
        }
    }

    /// <summary>
    /// 카메라 왼편으로 90도씩 rotateCount만큼 회전함 
    /// </summary>
    /// <param name="eventGimmic"> 기믹 실행자 </param>
    /// <param name="rotateCount"> 회전 횟수 </param>
    /// <returns></returns>
    IEnumerator leftRot(CamRotate eventGimmic, int rotateCount, bool notEndAction, bool notTimeStop = false)
    {
        Debug.Log("현재 사용하지 않습니다");
        yield return null;
        if(!notTimeStop)
            GameManager.instens.stopTime();
        // Cleared after stopTime, so the rotation starts unpaused even if that call set the flag.
        turningStop = false;
        float turnTimeStemp = 0;
        float yRot = 0;
        float rotateMax = 90 * rotateCount;

        while (yRot <= rotateMax)
        {
            if (turningStop)
                yield return new WaitForEndOfFrame();
            else
            {
                // Advances by speed times real frame time, so stopping Time.timeScale does not
                // stop the turn.
                turnTimeStemp = Time.unscaledDeltaTime * rotateSpeed;
                yRot += turnTimeStemp;
                if (yRot >= rotateMax)
                {
                    // Trims the last step so the total turn is 90 times rotateCount: at a speed of
                    // 90 with yRot at 85, a 0.1 s frame adds 9, and 4 is removed so only 5 is
                    // applied.
                    turnTimeStemp -= yRot - rotateMax;
                }
                transform.Rotate(0, turnTimeStemp, 0);
                yield return new WaitForEndOfFrame();
            }
        }

        camRoateEnd(eventGimmic, notEndAction,notTimeStop );
    }

    IEnumerator leftRotTween(CamRotate eventGimmic, int rotateCount, bool notEndAction, Ease ease = Ease.Linear, bool notTimeStop = false)
    {
        float timeStemp = 0;
        float rotateMax = 90 * rotateCount;
        // Target yaw is the current world yaw plus 90 times rotateCount; the right-hand version
        // subtracts instead.
        Vector3 rotateAngle = transform.eulerAngles;
        rotateAngle.y += rotateMax;
        Debug.Log(" 회전 해야하는 각도"+ rotateAngle + "현재 각도 " +transform.eulerAngles + " 대기시간" + tweenDelayTime);
        Tweener moveTweener = transform.DORotate(rotateAngle, tweenDelayTime, RotateMode.Fast).SetEase(ease);
        if(!notTimeStop)
            GameManager.instens.stopTime();
        turningStop = false;

        // The coroutine drives the tween itself with Goto on accumulated unscaled time, so its
        // progress stops only while turningStop is set.
        while (timeStemp <= moveTweener.Duration(true))
        {
            if (turningStop)
                yield return new WaitForEndOfFrame();
            else
            {
                timeStemp += Time.unscaledDeltaTime;
                moveTweener.Goto(timeStemp);

                yield return new WaitForEndOfFrame();
            }
        }

        camRoateEnd(eventGimmic, notEndAction, notTimeStop);
    }

    IEnumerator rightRot(CamRotate eventGimmic, int rotateCount, bool notEndAction, bool notTimeStop = false)
    {
        Debug.Log("현재 사용하지 않습니다");
        yield return null;
        if(!notTimeStop)
            GameManager.instens.stopTime();
        turningStop = false;
        float turnTimeStemp = 0;
        float yRot = 0;
        float rotateMax = 90 * rotateCount;

        while (yRot <= rotateMax)
        {
            if (turningStop)
                yield return new WaitForEndOfFrame();
            else
            {

                turnTimeStemp = Time.unscaledDeltaTime * rotateSpeed;
                yRot += turnTimeStemp;
                if (yRot >= rotateMax)
                {
                    turnTimeStemp -= yRot - rotateMax;
                }
                transform.Rotate(0, -turnTimeStemp, 0);
                yield return new WaitForEndOfFrame();
            }

        }

        camRoateEnd(eventGimmic, notEndAction, notTimeStop);
    }

    IEnumerator rightRotTween(CamRotate eventGimmic, int rotateCount, bool notEndAction, Ease ease = Ease.Linear, bool notTimeStop = false)
    {
        float timeStemp = 0;
        float rotateMax = 90 * rotateCount;

        Vector3 rotateAngle = transform.eulerAngles;
        rotateAngle.y -= rotateMax;

        Tweener moveTweener = transform.DORotate(rotateAngle, tweenDelayTime, RotateMode.Fast).SetEase(ease);
        if(!notTimeStop)
            GameManager.instens.stopTime();
        turningStop = false;

        while (timeStemp <= moveTweener.Duration(true))
        {
            if (turningStop)
                yield return new WaitForEndOfFrame();
            else
            {
                timeStemp += Time.unscaledDeltaTime;
                moveTweener.Goto(timeStemp);

                yield return new WaitForEndOfFrame();
            }
        }

        camRoateEnd(eventGimmic, notEndAction, notTimeStop);
    }

    public void followSpeedChange(float changeSpeed)
    {
        followSpeed = changeSpeed;
    }

    public void followSpeedChange(float delayTime, float startSpeed,  float endSpeed =0.01f, Ease ease = Ease.Linear)
    {
        if (delayTime > 0)
        {
            followSpeed = startSpeed;
            // The tween writes followSpeed each update from startSpeed to endSpeed over delayTime;
            // a delayTime of zero or less sets endSpeed at once.
            DOTween.To(x => followSpeed = x, startSpeed, endSpeed, delayTime).SetEase(ease);
        }
        else
            followSpeed = endSpeed;

        if (PlayerChangeBtn.instens != null)
        {
            // The settings button is always given the final speed, not the starting one.
            PlayerChangeBtn.instens.camSettingSpeed(endSpeed);
        }
    }

    /// <summary>
    /// 카메라 회전이 모두 끝난 후 실행되는 함수
    /// </summary>
    /// <param name="eventGimmic"> 기믹 실행 객체 </param>
    void camRoateEnd(CamRotate eventGimmic, bool notEndAction, bool notTimeStop )
    {
        Debug.Log("회전을 완료합니다");
        turning = false;
        if(!notTimeStop)
            GameManager.instens.startTime();
        // Rounds to the nearest step and wraps, so a yaw of 359.9 rounds to 4 and gives index 0.
        camRoatateNum = Mathf.RoundToInt(transform.localEulerAngles.y / 90.0f) % 4;
        camRotateNumSee = camRoatateNum;

        angleType = getAngleType();

        if (eventGimmic != null)
        {
            eventGimmic.camRotateAfter(notEndAction);
        }
    }

    public void rememberFollower()
    {
        // Stores only the reference; restoring it with resetRememberFollower neither restarts
        // followCheck nor notifies the settings button.
        rememberFollowTran = followObj;
    }

    public void resetRememberFollower()
    {
        followObj = rememberFollowTran;
    }

    public void setFollower(Transform tran)
    {
        // Follow state is reset so followCheck can turn it on again once the rig reaches the new
        // target; a null target starts no check.
        followOn = false;
        followObj = tran;
        
        if(followObj !=null)
            StartCoroutine(followCheck());

        if (PlayerChangeBtn.instens)
        {
            PlayerChangeBtn.instens.camSettingFollow(followObj);
        }
    }

    public void setFollowerPlayer()
    {
        followOn = false;
        // Ramps followSpeed from its current value to 0.3 over one second while the player target
        // is set.
        DOTween.To(x => followSpeed = x, followSpeed, 0.3f, 1).SetEase(Ease.Linear);
        
        followObj = GameManager.instens.getPlayerTran();
        StartCoroutine(followCheck());
        if (PlayerChangeBtn.instens)
        {
            PlayerChangeBtn.instens.camSettingFollow(followObj);
        }
    }

    public bool checkFollowObj(Transform tran)
    {
        if (tran == followObj)
            return true;
        return false;
    }

    public void followPosSet( Vector3 goPos)
    {
        //초기화시 따라오는 위치 설정
        transform.position = goPos;
    }

    IEnumerator followCheck()
    {

        float dis=0;
        WaitForEndOfFrame wait = new WaitForEndOfFrame();
        // Polls once per frame until the rig is within 0.2 units of the target, or stops early if
        // the target is cleared.
        while (!followOn)
        {
            if(followObj == null)
            {
                break;
            }
            dis = Vector3.Distance(transform.position, followObj.transform.position);

            if ( dis < 0.2f)
            {
                followOn = true;//따라갈 수 있는 조건이 성립되면 따라감
                if(!isFirstUpdate)
                {
                    isFirstUpdate = true;
                }
                // Resets the previous position here so the first delta Update sends does not
                // include the approach movement.
                agoPos = transform.position;
                break;
            }
            yield return wait;
        }
    }
    /// <summary>
    /// 카메라 크기를 size로 변경 ( 확대 느낌 )
    /// </summary>
    /// <param name="size"></param>
    public void setCamSize(float size)
    {
        if(camSizeTween != null)
        {
            // Pauses any running size tween so it cannot overwrite the manual change.
            camSizeTween.Pause();
        }

        if (mainCam == null)
        {
            mainCam = followCam.GetComponent<Camera>();
        }

        // Moves the size 10% of the way per call: from 5 toward 10 it becomes 5.5.
        mainCam.orthographicSize += (size - mainCam.orthographicSize)*0.1f;
    }

    public float isCamSize
    {
        get {
            if (mainCam == null)
            {
                mainCam = followCam.GetComponent<Camera>();
            }
            return mainCam.orthographicSize;
        }
    }

    public void camSizeChange(DoTweenSet doTweenSet)
    {
        if (camSizeTween != null)
        {
            camSizeTween.Pause();
        }

        // A startValue above zero snaps the size first; otherwise the tween starts from the
        // current size.
        if (doTweenSet.startValue > 0)
            followCam.GetComponent<Camera>().orthographicSize = doTweenSet.startValue;

        // SetUpdate(true) makes the size tween ignore Time.timeScale; the tweener is written back
        // into doTweenSet and kept for later pausing.
        doTweenSet.tweener = followCam.GetComponent<Camera>().DOOrthoSize(doTweenSet.endValue,doTweenSet.delayTime).SetEase(doTweenSet.ease).SetUpdate(true);
        camSizeTween = doTweenSet.tweener;


        if (PlayerChangeBtn.instens != null)
        {
            PlayerChangeBtn.instens.camSettingSize(doTweenSet.endValue);
        }
    }


    public void camImpact(int count, float time, float size)
    {
        StartCoroutine(impactAction(count, time, size));
    }

    IEnumerator impactAction(int maxCount,float time, float size)
    {
        // Time or size values of zero or less fall back to 0.5.
        if (time <= 0) time = 0.5f;
        if (size <= 0) size = 0.5f;

        int count = 0;
        float useTime = 0;
        Vector3 impactSize = Vector3.zero;

        Tweener impactTweener =null;

        while (count < maxCount)
        {
            count++;
            impactSize.x = UnityEngine.Random.Range(-size, size);
            impactSize.y = UnityEngine.Random.Range(-size, size);
            impactSize.z = UnityEngine.Random.Range(-size, size);
            // Each jump lasts an equal share of the total time with ±20% jitter: count 4 and time
            // 1 give 0.2 to 0.3 seconds per jump.
            useTime = (time / maxCount) * UnityEngine.Random.Range(0.8f, 1.2f);

            // Offsets are random within a cube of half-width size around followRange; each tween
            // is paused after its wait so the next one takes over.
            impactTweener = followCam.DOLocalMove(followRange + impactSize, useTime);
            yield return new WaitForSeconds(useTime);
            impactTweener.Pause();
        }

        useTime = (time / maxCount) * UnityEngine.Random.Range(0.8f, 1.2f);

        // A final move of similar length returns the camera to its rest offset.
        followCam.DOLocalMove(followRange , useTime);
    }

    private void Update()
    {

        if(GameManager.instens !=null && GameManager.instens.backGroundMovingObj !=null && isFirstUpdate)
        {
            // Sends the negative of the rig's movement since last frame, which includes the
            // previous LateUpdate's follow step.
            GameManager.instens.backGroundMovingObj.Invoke(agoPos - transform.position);
        }
        agoPos = transform.position;
    }
    private void LateUpdate()
    {
        if (followObj != null)
        {
            transform.position = Vector3.Lerp(transform.position, followObj.position, followSpeed);
        }
    }

    public void angleResetCancle()
    {
        isAngleReset = false;
        // Stops the coroutine and clears the flag, so no snap or callback happens and the rig
        // stays at its partly reset angle.
        if (angleResetCoroutine != null)
            StopCoroutine(angleResetCoroutine);
        angleResetCoroutine = null;
    }

    public void angleReset( float speed, Animator handle, Action<int> callback, int checkAddAngle)
    {
        // A second request while a reset runs is ignored.
        if (!isAngleReset)
        {
            isAngleReset = true;
            angleResetCoroutine = StartCoroutine(angleResetCor(speed, handle, callback, checkAddAngle));
        }

    }

    IEnumerator angleResetCor(float speed, Animator handle, Action<int> callback, int checkAddAngle)
    {
        Vector3 agoAngle = transform.eulerAngles;
        // Splits the yaw into a whole step and a remainder: 170 gives step 1 and remainder 80.
        int angleNum = (int)(agoAngle.y / 90.0f);
        int agoAngleNum = angleNum;
        float angleRemaining = agoAngle.y % 90.0f;

        if (angleRemaining > 0)
        {
            // A remainder of 45 or more rounds up and less rounds down; a negative checkAddAngle
            // pulls the result one step down and a positive one pulls it one step up. For 170 the
            // result is step 2 (180), or step 1 with a negative check; for 130 it is step 1, or
            // step 2 with a positive check.
            if (angleRemaining >= 45)
            {
                if (checkAddAngle < 0)
                {
                    angleNum -= 1;
                }
                // The speed factor grows from 1 to 2 as the remainder moves away from 45: a
                // remainder of 80 gives (35/45)+1, about 1.78.
                speed *= (angleRemaining - 45) / 45 + 1;
                angleNum++;
                if (handle != null)
                {
                    handle.SetFloat("RotateSpeed", 1f);
                }
            }
            else
            {
                if (checkAddAngle > 0)
                {
                    angleNum += 1;
                }
                // A remainder of 40 gives (5/45)+1, about 1.11.
                speed *= (45 - angleRemaining) / 45 + 1;
                if (handle != null)
                {
                    handle.SetFloat("RotateSpeed", -1f);
                }
            }
        }
        else if (angleRemaining < 0)
        {
            if (angleRemaining <= -45)
            {
                if (checkAddAngle > 0)
                {
                    angleNum += 1;
                }
                speed *= solidTooth.absFloat(angleRemaining + 45) / 45 + 1;
                angleNum--;

                if (handle != null)
                {
                    handle.SetFloat("RotateSpeed", -1f);
                }
            }
            else
            {
                if (checkAddAngle < 0)
                {
                    angleNum -= 1;
                }
                speed *= solidTooth.absFloat(45 + angleRemaining) / 45 + 1;
                if (handle != null)
                {
                    handle.SetFloat("RotateSpeed", 1f);
                }
            }
        }

        float nextAngleY = 90.0f * angleNum;
        // The target has zero X and Z, so the lerp also levels any tilt.
        Vector3 nextAngle = new Vector3(0, nextAngleY, 0);
        float timeTemp = 0;
        WaitForEndOfFrame wait = new WaitForEndOfFrame();
        while (isAngleReset && timeTemp < 1.0f)
        {

            // The step scales with the unscaled frame delta, so a reset takes 1 / speed seconds.
            timeTemp += Time.unscaledDeltaTime * speed;
            // Lerps the Euler components directly from the starting angles, with timeTemp going
            // from 0 to 1.
            transform.eulerAngles = Vector3.Lerp(agoAngle, nextAngle, timeTemp);
            yield return wait;
        }

        // Wraps the step into 0 to 3, so 4 becomes 0 and -1 becomes 3.
        angleNum = angleNum >= 0 ? angleNum % 4 : (angleNum % 4) + 4;
        angleNum = angleNum % 4;
        // The exact snap removes any lerp overshoot; it happens only if the reset was not
        // cancelled.
        if (isAngleReset)
            transform.eulerAngles = Vector3.up * (angleNum * 90.0f);

        if (callback != null && isAngleReset)
        {
            // The callback gets the wrapped index; camRoatateNum is not updated here.
            callback(angleNum);
        }

        isAngleReset = false;
    }

    public void slowEffectOn()
    {
        // Sets the SlowEffect bool on the main camera's animator; slowEffectOff clears it.
        camAni.SetBool("SlowEffect", true);
    }
    public void slowEffectOff()
    {
        camAni.SetBool("SlowEffect", false);
    }
}
