/*
 * Rotates an object by angleCount quarter turns about the axis flagged in rotateRock when
 * autoRotateBox is called, without player steering. The rotateGimmick coroutine drives a DOTween
 * float from 0 to the total angle and applies it to the transform each frame, then updates
 * angleNum and calls storyManager.gimmickAction. With playerRotate set, the player controller is
 * parented to this transform during the turn, so it moves with the object, and
 * agoGimmick.resetPlayerIK runs afterwards.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class EventObjectRotateBoxAuto : EventObject
{
    [SerializeField]
    EventObject agoGimmick;
    [SerializeField]
    XYZ rotateRock;
    bool rotating;                      //설정상 돌아가는 중인지 체크
    public int angleNum;                //현재 각도
    [SerializeField]
    public int angleCount;                //폐기 예정 - 원래 얼마나 회전해야하는지 체크하고, 그 수치만큼 회전하게 만들 생각이였음\n폐기
    [SerializeField]
    float realRotateSpeed;              //현재 코드엔 사용되지 않음\n폐기예정
    [SerializeField]
    bool playerRotate;                  //플레이어를 회전 시킬 것인지 체크\n폐기예정
    [SerializeField]
    bool rotateRight;                   //90도 기준으로 회전 방향
    [SerializeField]
    float rotateSpeed = 1;              //회전 속도
    [SerializeField]
    float roatateRange = 20;            //실제 로직에 사용되지 않음\n폐기예정

    protected override void eventTriggerAction()
    {
        MovePoint.instens.inputLockOn();
    }

    public override void resetPlayerIK()
    {

    }

    public override void resetGimmic()
    {

    }
    private void Awake()
    {
        // Nearest quarter turn of Y; for example, 180° gives 2, and 359° rounds to 4, which wraps
        // to 0.
        angleNum = Mathf.RoundToInt(transform.localEulerAngles.y / 90) % 4;
        base.Awake();
    }
    void Start()
    {

    }

    /// <summary>
    /// The first flag set wins, checked in the order x, y, z; the result is zero when none is set.
    /// </summary>
    Vector3 rotateDirectionRook()
    {

        if (rotateRock.x)
        {
            return Vector3.right;
        }
        else if (rotateRock.y)
        {
            return Vector3.up;
        }
        else if (rotateRock.z)
        {
            return Vector3.forward;
        }
        else
        {
           return Vector3.zero;
        }
    }

    /// <summary>
    /// 풀린회전
    /// </summary>
    IEnumerator rotateGimmick()
    {
        rotating = true;
        float rotateTemp = 0;
        Vector3 direction = rotateDirectionRook();
        if(direction == Vector3.zero)
        {
            Debug.Log("회전축 입력안됨");
            rotating = false;
            yield return null;
        }

        float totalRotate = angleCount * 90f;
        // Only the component on the chosen axis is kept; for example, with the y axis, (10, 90, 5)
        // becomes (0, 90, 0).
        Vector3 localE = transform.localEulerAngles;
        localE.x *= direction.x;
        localE.y *= direction.y;
        localE.z *= direction.z;

        // rotateRight makes the total negative; for example, angleCount 2 gives -180°.
        totalRotate *= (rotateRight ? -1f : 1f);

        // rotateSpeed is used as the tween duration in seconds, with InOutCubic easing.
        Tweener rotateTweener = DOTween.To(x => rotateTemp = x, 0f, totalRotate, rotateSpeed).SetEase(Ease.InOutCubic);


        while (rotateTweener.IsPlaying()&&rotating)
        {
            transform.localEulerAngles=localE+direction*rotateTemp;
            yield return new WaitForEndOfFrame();
        }

        if (rotating)
        {
            // Applies the exact total so the result does not depend on the last frame the loop
            // saw.
            transform.localEulerAngles=localE+direction*totalRotate;
        }
        // Reads Y whatever axis was turned.
        angleNum = Mathf.RoundToInt(transform.localEulerAngles.y / 90) % 4;
        if (rotating)
        {
            Debug.Log("회전 완료후 작동해야하는 기믹의 처리를 해야합니다. 끄거나 키거나");
            storyManager.gimmickAction();
            rotating = false;
        }
        if(playerRotate)
        {
            agoGimmick.resetPlayerIK();
        }

        yield return null;
    }

    protected override void lookOnChild()
    {
    }

    protected override void nextGimmickReadyChild(EventObject eventObject)
    {
    }
    public void autoRotateBox()
    {
        if(playerRotate)
        {
           agoGimmick.getPlayerCtrl(this).transform.SetParent(transform);
        }
        StartCoroutine(rotateGimmick());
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
}
