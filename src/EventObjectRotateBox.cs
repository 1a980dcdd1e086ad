/*
 * Turns a box about its local Y axis under player input, then settles it onto the nearest multiple
 * of standardAngle and records that step in angleNum for the parent EventObjectRotateParant to
 * check. Input arrives either as joystick direction vectors (joyRotate, then joyRotateEnd) or as a
 * stream of dragged positions (startPos, ingPos, then endPos). Both paths stop any running settle
 * tween, call the parent's checkTricArts, and rotate either this transform or every transform in
 * rotateTrans, depending on type. endPos starts the rotateEnd coroutine, which tweens to the
 * snapped angle with DOTween, forces the exact angle afterwards and, when checkParent is set,
 * calls the parent's checkRotate. nextGimmickReadyChild must run before any input method, because
 * it looks up the parent those methods call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class EventObjectRotateBox : EventObject, MoveRotateGimmick
{
    [Space(20)]
    [SerializeField]
    [Tooltip("회전 체크 호출\n true 회전이 끝나고 바로\n false 외부에서 호출")]
    bool checkParent = true;
    /// <summary>
    /// Set only in nextGimmickReadyChild through GetComponentInParent; every input method calls
    /// into it.
    /// </summary>
    EventObjectRotateParant parant;         //현재 기믹의 정보를 받아올 부모

    Vector3 startPosVector;
    /// <summary>
    /// Last position seen by ingPos, so each call's delta is measured from the previous call rather
    /// than from the start of the drag.
    /// </summary>
    Vector3 ingPosVector;
    Vector3 endPosVector;

    [SerializeField]
    [Tooltip("돌리는 객체 타입")]
    GimmickRotateType type;

    [SerializeField]
    [Tooltip("회전시킬 각도 선택\n하나만 선택할것")]
    XYZ rotateRock;
    /// <summary>
    /// Set by rotateEnd while it settles and cleared by new input; the settle loop watches it and
    /// pauses its tweens as soon as it turns false.
    /// </summary>
    bool rotating;                                       //설정상 돌아가는 중인지 체크
    /// <summary>
    /// Settled step index: Y angle divided by standardAngle, wrapped to 360 / standardAngle steps.
    /// For example, with 90 a Y angle of 270 gives 3.
    /// </summary>
    public int angleNum;
    [SerializeField]
    [Tooltip("회전속도")]
    float rotateSpeed = 1;
    [SerializeField]
    [Tooltip("마무리 회전 속도")]
    float endRotateSpeed = 1;
    [SerializeField]
    [Tooltip("회전넘버 기준각")]
    float standardAngle = 90;                               //90도 기준 돌리는 각도
    [SerializeField]
    [Tooltip("마무리 회전 완료까지 시간초")]
    float rotateEndTime = 2;
    [SerializeField]
    [Tooltip("마무리 회전 방식")]
    Ease easeType;

    [SerializeField]
    [Tooltip("회전시켜야하는 오브젝트 묶음")]
    List<Transform> rotateTrans;  //all회전 타입인 경우 돌릴 오브젝트모음
    Vector3 startAngle;                    //회전상자 시작각도

    Tweener rotateTweener;                 //회전 할때 사용할 트위너
    /// <summary>
    /// Created only in Awake, and only when type is all and rotateTrans has entries.
    /// </summary>
    List<Tweener> rotateTweeners;           //회전할 오브젝트가 여러개일때 사용할 트위너 모음

    [SerializeField]
    Animator handleAni;                     //손잡이 애니메이션
    [SerializeField]
    float read_InputDis;

    Vector3 agoAngle;                       //조이스틱에서 받아온 값 저장용
    bool firstJoy;                          //조이스틱 입력받았는지 확인용
    /// <summary>
    /// Angle of agoAngle in degrees from Atan2(z, x), in the range -180 to 180, kept for the next
    /// joyRotate call.
    /// </summary>
    float agoAngleRotate;                   //이전 회전값 저장용

    /// <summary>
    /// Set by startPos or by the first ingPos, and cleared at the start of rotateEnd, so the next
    /// drag after a release re-initialises its reference position.
    /// </summary>
    bool firstSet;                          //첫번째 입력인지 확인용

    Coroutine rotateEndCoroutine;

    protected override void eventTriggerAction()
    {
    }

    public override void resetPlayerIK()
    {

    }

    public override void resetGimmic()
    {

    }
    /// <summary>
    /// 회전기믹 조이스틱으로 조작할때 실행
    /// </summary>        
    //현재 각도를 기반으로 실제 회전 조작
    int handDir;
    /// <summary>
    /// The first call after a release only initialises: it stops settle tweens, notifies the parent
    /// and stores the starting stick angle. Later calls rotate the box by the change in stick
    /// angle.
    /// </summary>
    public void joyRotate(Vector3 nowAngle)
    {
        if (!firstJoy)
        {
            Debug.Log("한번만 들어와야죠");
            rotating = false;
            //조이스틱으로 조작하기 시작함
            firstJoy = true;
            //진행중이던 회전기능 중지
            switch (type)
            {
                case GimmickRotateType.one:
                    if (rotateTweener != null)
                    {
                        rotateTweener.Pause();
                        rotateTweener = null;
                    }
                    break;
                case GimmickRotateType.all:
                    // The settle tweens are paused and dropped so that a settle in progress no
                    // longer moves the box while the stick drives it.
                    if (rotateTweeners.Count > 0)
                    {
                        for (int i = 0; i < rotateTweeners.Count; i++)
                        {
                            rotateTweeners[i].Pause();
                        }
                        rotateTweeners.Clear();
                    }
                    break;
            }

            parant.checkTricArts();

            agoAngle = nowAngle;
            agoAngleRotate = Mathf.Atan2(agoAngle.z, agoAngle.x) * Mathf.Rad2Deg;
            return;
        }
        //이전 각도와 다음 각도를 수치화
        float nowAngleToRad = Mathf.Atan2(nowAngle.z, nowAngle.x) * Mathf.Rad2Deg;

        Vector3 rotateAngle = Vector3.zero;

        //각도가 넘어가는경우 계산처리
        if (agoAngle.x < 0 && nowAngle.x < 0)
        {
            // When both vectors have negative x and z changes sign, the stick crossed the ±180°
            // seam of Atan2. Shifting the previous angle by 360 keeps the difference small. For
            // example, previous 170° and now -170°: the previous angle becomes -190, so the
            // difference is -20 instead of 340.
            if ((agoAngle.z > 0) != (nowAngle.z > 0))
            {
                if (nowAngleToRad > 0)
                {
                    agoAngleRotate += 360;
                }
                else
                {
                    agoAngleRotate -= 360;
                }
            }
        }
        Debug.Log(agoAngleRotate + "회전 시키려는 각도 " + nowAngleToRad);
        //이전 각과 새로운 각을 뺀 수치를 회전에 적용
        rotateAngle.y = ((agoAngleRotate - nowAngleToRad) * 0.3f);
        if (handleAni != null)
        {
            // The animator gets the negated rotation as its RotateSpeed, so the handle animation
            // follows the box.
            handleAni.SetFloat("RotateSpeed", rotateAngle.y * -1f);
        }

        //하나만 회전시키는 경우 단순 회전
        //모두 회전시키는 경우 그룹 회전
        switch (type)
        {
            case GimmickRotateType.one:
                // Euler angles are changed directly; no snapping happens until joyRotateEnd.
                transform.localEulerAngles += rotateAngle;
                break;
            case GimmickRotateType.all:
                if (rotateTrans == null)
                {
                    Debug.Log("회전시킬 오브젝트 묶음이 비었어");
                }
                for (int i = 0; i < rotateTrans.Count; i++)
                {
                    rotateTrans[i].localEulerAngles += rotateAngle;
                }
                break;
            default:
                Debug.Log("여기들어오면 끝이야 진짜");
                break;
        }

        //현재 각도를 다음 각도 비교를 위해 저장해둠
        agoAngle = nowAngle;
        // The unshifted angle is stored, so the seam correction affects only a single step.
        agoAngleRotate = nowAngleToRad;
    }

    /// <summary>
    /// Acts only if joystick control had started. It clears firstJoy so the next joyRotate
    /// initialises again, then hands over to endPos for settling.
    /// </summary>
    public void joyRotateEnd(Vector3 nowAngle)
    {

        if (firstJoy)
        {
            firstJoy = false;
            endPos(nowAngle);
        }
    }

    /// <summary>
    /// 회전기믹 이동기믹처럼 조작할때 실행
    /// </summary>    
    public void startPos(Vector3 startPos)
    {
        switch (type)
        {
            case GimmickRotateType.one:
                if (rotateTweener != null)
                {
                    rotateTweener.Pause();
                    rotateTweener = null;
                }
                break;
            case GimmickRotateType.all:
                if (rotateTweeners.Count > 0)
                {
                    for (int i = 0; i < rotateTweeners.Count; i++)
                    {
                        rotateTweeners[i].Pause();
                    }
                    rotateTweeners.Clear();
                }
                break;
        }
        //시작지점 정보를 받음, 이전 시작지점 정보는 초기화됨
        rotating = false;
        firstSet = true;
        // Stores the start position, so the first ingPos delta is measured from here.
        ingPosVector = startPos;

        parant.checkTricArts();
    }
    /// <summary>
    /// 계속 오면서 현재 정보 받음
    /// </summary>   
    public void ingPos(Vector3 ingPos)
    {
        // If ingPos arrives without a preceding startPos, or after a release cleared firstSet, it
        // initialises from this position; the delta for that call is then zero.
        if (!firstSet)
        {
            rotating = false;
            firstSet = true;
            ingPosVector = ingPos;

            parant.checkTricArts();
        }

        Vector3 ringPosTemp = ingPosVector - ingPos;        //시작지점에서 현재 이동한 위치의 거리 - 좌표


        // Maps the delta onto a Y rotation according to rotateRock and updates handDir.
        Vector3 sendPos = rotateDirectionVelue(ringPosTemp);

        // Distance times 100 times handDir; for example, a move of 0.01 units sends 1 × handDir.
        read_InputDis = Vector3.Distance(ingPosVector, ingPos) * 100 * handDir;
        if (handleAni != null)
        {
            handleAni.SetFloat("RotateSpeed", read_InputDis);
        }
        // firstSet is always true here after the block above, so the reference always moves to the
        // current position and each call rotates by its own per-call delta.
        if (firstSet)
        {
            ingPosVector = ingPos;
        }

        // For example, a 0.01 delta at 60 fps with rotateSpeed 1 gives 0.01 × 6000 / 60 = 1°.
        sendPos *= Time.deltaTime * 6000 * rotateSpeed;
        switch (type)
        {
            case GimmickRotateType.one:
                transform.localEulerAngles += sendPos;
                break;
            case GimmickRotateType.all:
                if (rotateTrans == null)
                {
                    Debug.Log("회전시킬 오브젝트 묶음이 비었어");
                }
                for (int i = 0; i < rotateTrans.Count; i++)
                {
                    rotateTrans[i].localEulerAngles += sendPos;
                }
                break;
            default:
                Debug.Log("여기들어오면 끝이야 진짜");
                break;
        }
    }
    /// <summary>
    /// 조작불가능한 상태
    /// </summary>   
    public void endPos(Vector3 endPos)
    {
        //조작이 끝난 시점의 좌표

        endPosVector = endPos;

        // With no settle running it starts at once. Otherwise the running one is stopped and a new
        // one starts after a 0.1 s delay.
        if (rotateEndCoroutine == null)
        {
            rotateEndCoroutine = StartCoroutine(rotateEnd());
        }
        else
        {
            StopCoroutine(rotateEndCoroutine);
            rotating = false;
            rotateEndCoroutine = StartCoroutine(rotateEnd(0.1f));
        }
    }
    bool actionCheck;
    /// <summary>
    /// Clears firstSet, waits delayTime and marks rotating. It then finds the current step and the
    /// remainder within it, picks the nearer step and tweens there over rotateEndTime, checking
    /// rotating every frame. If the tween is not interrupted, it forces the exact angle, recomputes
    /// angleNum and optionally tells the parent.
    /// </summary>
    IEnumerator rotateEnd(float delayTime = 0)
    {
        //회전 끝나는데 까지 걸릴 시간
        //tweener를 이용해 정해진 각도로 회전해서 도착해야하는 각도를 만든다


        firstSet = false;
        yield return new WaitForSeconds(delayTime);
        rotating = true;
        if (!rotating)
        {
            Debug.Log("와우 여기 들어오는건 빡쳐요! 그럴일 없지 그치그치? 이런거 들어오면 안되지? 그치?");
            yield break;
        }

        //현재 회전된 각도를 확인한다
        float isRotateAngle = 0;
        float rotateNum = 0;
        // Steps per full turn, 4 for standardAngle 90.
        float rotateNumStandard = 360 / standardAngle;
        switch (type)
        {
            case GimmickRotateType.one:
                isRotateAngle = transform.localEulerAngles.y;
                // Floor step of the current Y angle; for example, 200° / 90 = 2.22 gives 2.
                rotateNum = (int)((transform.localEulerAngles.y / standardAngle) % rotateNumStandard);
                break;
            case GimmickRotateType.all:
                if (rotateTrans.Count > 0)
                {
                    isRotateAngle = rotateTrans[0].transform.localEulerAngles.y;
                    rotateNum = (int)((rotateTrans[0].localEulerAngles.y / standardAngle) % rotateNumStandard);
                }
                break;
        }

        // Example with standardAngle 90: at 200° the remainder is 20, which is at most 45, so the
        // box stays on step 2 (180°) and the handle speed is 1. At 250° the remainder is 70, so
        // the step becomes 3 (270°) and the handle speed is -1. At 350° the step becomes 4, which
        // wraps to 0.
        float rotateRange = isRotateAngle % standardAngle;

        if (rotateRange <= (standardAngle / 2f))
        {
            //라운드 - 상자가 약간 덜 돌아간 상시
            //나머지 각도를 0으로 만든다
            read_InputDis = 1;
        }
        else if (rotateRange > (standardAngle / 2f))
        {
            //라운드 + 상자가 많이 돌아간 상시
            //다음 번호로 넘어간다
            //나머지 각도를 90으로 만든다

            read_InputDis = -1;
            rotateNum += 1;
            if (rotateNum >= rotateNumStandard)
            {
                rotateNum -= rotateNumStandard;
            }
        }
        if (handleAni != null)
        {
            handleAni.SetFloat("RotateSpeed", read_InputDis);
        }
        // The target sets only Y; X and Z are tweened to 0.
        Vector3 changeAngle = new Vector3(0, standardAngle * rotateNum, 0);

        switch (type)
        {
            case GimmickRotateType.one:
                rotateTweener = transform.DOLocalRotate(changeAngle, rotateEndTime).SetEase(easeType);
                break;
            case GimmickRotateType.all:
                rotateTweeners.Clear();
                for (int i = 0; i < rotateTrans.Count; i++)
                {
                    Tweener temp = rotateTrans[i].DOLocalRotate(changeAngle, rotateEndTime).SetEase(easeType);
                    rotateTweeners.Add(temp);
                }
                break;
            default:
                Debug.Log("제발 여긴 들어오지마라");
                break;
        }

        float timeStep = 0;
        // Stays true unless the loop below is interrupted; only then are the final snap and parent
        // check skipped.
        bool reRotate = rotating;
        WaitForEndOfFrame wait = new WaitForEndOfFrame();

        while (timeStep < rotateEndTime)
        {
            // New input has cleared rotating: the tweens stop where they are and the loop exits.
            if (!rotating)
            {
                switch (type)
                {
                    case GimmickRotateType.one:
                        rotateTweener.Pause();
                        break;
                    case GimmickRotateType.all:
                        for (int i = 0; i < rotateTweeners.Count; i++)
                        {
                            rotateTweeners[i].Pause();
                        }
                        break;
                }

                reRotate = false;
                break;

            }
            timeStep += Time.deltaTime;
            yield return wait;
        }
        
        yield return wait;
        if (reRotate && rotating)
        {
            switch (type)
            {
                case GimmickRotateType.one:
                    rotateTweener.Pause();
                    // Setting the angle exactly after pausing removes any difference the tween
                    // left.
                    transform.localEulerAngles = changeAngle;
                    break;
                case GimmickRotateType.all:
                    for(int i = 0; i < rotateTrans.Count; i++)
                    {
                        rotateTweeners[i].Pause();
                        rotateTrans[i].localEulerAngles = changeAngle;
                    }
                    break;
            }

            if (handleAni != null)
            {
                handleAni.SetFloat("RotateSpeed", 0);
            }

            switch (type)
            {
                case GimmickRotateType.one:
                    // Rounding rather than truncating makes 89.99° read as step 1, and the modulo
                    // maps 360° back to 0.
                    angleNum = (int)(Mathf.Round(transform.localEulerAngles.y / standardAngle) % rotateNumStandard);
                    transform.localEulerAngles = Vector3.up * (angleNum * standardAngle);
                    break;
                case GimmickRotateType.all:
                    if (rotateTrans.Count > 0)
                    {
                        float test = rotateTrans[0].localEulerAngles.y;
                        angleNum = (int)(Mathf.Round(rotateTrans[0].localEulerAngles.y / standardAngle) % rotateNumStandard);
                        // In all mode angleNum is read from the first transform, and only that
                        // transform is given the rounded angle.
                        rotateTrans[0].localEulerAngles = Vector3.up * (angleNum * standardAngle);
                    }
                    break;
            }
            // When checkParent is false, checkRotate is left to an outside caller.
            if (checkParent)
            {
                parant.checkRotate();
            }
            rotating = false;
            //회전중지
            //실행완료
        }
    }

    float angleCorrection(float previous)
    {
        float angle;

        angle = 0;
        return angle;
    }

    // 1 2 3 4
    // 0 90 180 270
    // 0 90 180 270
    private void Awake()
    {
        // Starting step from the scene angle, rounded; for example, 270° with 90 gives 3. In all
        // mode the first entry of rotateTrans overrides this value.
        angleNum = (int)(Mathf.Round(transform.localEulerAngles.y / standardAngle) % (360 / standardAngle));
        if (type == GimmickRotateType.all && rotateTrans != null)
        {
            if(rotateTrans.Count > 0)
            {
                angleNum = (int)(Mathf.Round(rotateTrans[0].localEulerAngles.y / standardAngle) % (360 / standardAngle));
                rotateTweeners = new List<Tweener>();
            }
        }
        base.Awake();
    }

    /// <summary>
    /// Truncates instead of rounding, so 89.9° gives step 0 here, while Awake would give 1.
    /// </summary>
    public void calAngleNum()
    {
        if (type == GimmickRotateType.all && rotateTrans != null && rotateTrans.Count > 0)
        {
            angleNum = (int)((rotateTrans[0].localEulerAngles.y / standardAngle) % (360 / standardAngle));
        }
        else if(type==GimmickRotateType.one)
        {
            angleNum = (int)((transform.localEulerAngles.y / standardAngle) % (360 / standardAngle));
        }
        else
        {
            Debug.Log(" 이 건 뭔 가 잘 못 됐 어 ");
        }
    }


    /// <summary>
    /// 회전 방향 결정
    /// </summary>
    /// <returns></returns>
    Vector3 rotateDirectionVelue(Vector3 value)
    {
        // Each enabled flag overwrites the previous result, so if several are set, z wins over y
        // and y over x. With x or z, the negated y of the delta (previous minus current) becomes
        // the Y rotation; with y, the delta's x does. With no flag set, the result is zero and
        // handDir is unchanged.
        Vector3 returnValue = Vector3.zero;

        if (rotateRock.x)
        {
            handDir = solidTooth.directionFloat(value.y);
            returnValue.y = -value.y;
        }
        if (rotateRock.y)
        {
            handDir = solidTooth.directionFloat(-value.x);
            returnValue.y = value.x;
        }
        if (rotateRock.z)
        {
            handDir = solidTooth.directionFloat(value.y);
            returnValue.y = -value.y;
        }
        return returnValue;
    }

    protected override void lookOnChild()
    {
    }

    protected override void nextGimmickReadyChild(EventObject eventObject)
    {
        Debug.Log("여기들어와요");
        switchGimmick = eventObject;
        parant = transform.GetComponentInParent<EventObjectRotateParant>();
        // Registers this box with MovePoint.instens under JoyState.RotateBox.
        MovePoint.instens.setGimmic<EventObjectRotateBox>(1, this, JoyState.RotateBox);

        Transform focusTarget = eventObject.findFocusPoint("Head");

        // The triggering object's "Head" focus point becomes the player's HeadIK focus.
        eventObject.getPlayerCtrl(this).setFocus(focusTarget, "HeadIK");
        storyManager.gimmickSelectOn();
    }

    /// <summary>
    /// The object that handed control to this box; rotateEndAction calls its focusOut.
    /// </summary>
    EventObject switchGimmick;
    public void focusOutAction()
    {
        Debug.Log("로테이션 떠나기");

        // While a settle is running, the parent check is left to rotateEnd.
        if (!rotating)
        {
            parant.checkRotate();
        }
         storyManager.gimmickSelectOff();
    }

    public void rotateEndAction()
    {
        switchGimmick.focusOut();
    }

    protected override bool endGimmickActionChild()
    {
        return false;
    }

    protected override bool endGimmickActionChild(EventObject eventObject)
    {
        return false;
    }

    protected override void selectCancleChild()
    {
    }

    public override JoyState inputJoyBtn(BtnType btn, JoyState nowJoyState)
    {
        base.inputJoyBtn(btn, nowJoyState);
        // The base call's return value is ignored; a nonJoy state becomes RotateBox and any other
        // state passes through.
        return nowJoyState==JoyState.nonJoy?JoyState.RotateBox: nowJoyState;
    }
}
