/*
 * Moves throwTran toward targetTran frame by frame in a coroutine, with optional upward drift,
 * sideways push, spin and a speed curve based on distance, then optionally hides it and continues
 * the chain. action first runs checkValue, which fixes the direction and distance at the moment of
 * the throw, and the coroutine works from those values, so the target is not tracked afterwards.
 * playerChange and targetChange replace the two transforms and take effect on the next action.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
/* Action 14
 * 무엇인가를 던진다
 */

[AddComponentMenu("ActionSolid/ActionThrow")]
public class ActionThrow : ActionEvent
{
    /// <summary>
    /// 던져지는 물체
    /// </summary>
    [SerializeField, Tooltip("던져지는 물체")]
    private Transform throwTran;
    /// <summary>
    /// 타겟
    /// </summary>
    [SerializeField, Tooltip("타겟")]
    private Transform targetTran;
    /// <summary>
    /// 스피드
    /// </summary>
    [SerializeField, Tooltip("스피드")]
    private float speed = 1.0f;
    /// <summary>
    /// 스피드 변경을 할것이라면 체크
    /// </summary>
    [SerializeField, Tooltip("스피드 변경을 할것이라면 체크")]
    private bool isSpeedChanger;
    /// <summary>
    /// 스피드 지속 변경
    /// </summary>
    [SerializeField, Tooltip("스피드 지속 변경")]
    private ChangerFloat speedChanger;
    /// <summary>
    /// 던지는데 회전
    /// </summary>
    [SerializeField, Tooltip("던지는데 회전")]
    private bool isRotate;
    /// <summary>
    /// 회전할때 속도
    /// </summary>
    [SerializeField, Tooltip("회전할때 속도")]
    private float rotateSpeed;
    [SerializeField]
    private float forward;
    [SerializeField]
    private float up;

    [SerializeField]
    private bool isThrowUnActive;

    private float dis;
    private Vector3 dir;

    [SerializeField]
    private bool isDebug;

    public override void action()
    {
        checkValue();
        StartCoroutine(throwGo());
    }

    IEnumerator throwGo()
    {
        Vector3 changePos = throwTran.position;
        Vector3 dirNormal = dir.normalized;
        // dir points from the target back to the thrower, so each step subtracts it. forward is
        // spread over the distance and kept horizontal. up is added once per frame, not per
        // second.
        float upFloat = up / dis;
        Vector3 forwardFloat = dirNormal/dis*forward;
        forwardFloat.y = 0;

        float time = 0f;
        float nowSpeed = speed;
        // time counts distance covered, not seconds. Each frame adds deltaTime times the speed,
        // the same amount the position moves along dirNormal, so with dis 10 and a steady speed of
        // 2 the loop ends after about 5 seconds.
        while (time < dis)
        {
            changePos -= (dirNormal * Time.deltaTime * nowSpeed + forwardFloat*Time.deltaTime);
            changePos.y += upFloat;

            if (isSpeedChanger)
            {
                // The changer gives a multiple of speed, so neither it nor speed is written and
                // every throw starts from the same values.
                nowSpeed = speed * speedChanger.changeValue(time);
                if(nowSpeed <= 0)
                {
                    // Clamping to 0.1 keeps time growing so the loop can end.
                    nowSpeed = 0.1f;
                }
            }

            if (isDebug)
            {
                Debug.Log("time : "+time);
            }

            throwTran.position = changePos;

            if (isRotate)
            {
                throwTran.Rotate(0,rotateSpeed*Time.deltaTime, 0);
            }
            time += Time.deltaTime * nowSpeed;
            yield return new WaitForEndOfFrame();
        }

        // The final position is not snapped to targetTran.
        if (isThrowUnActive)
        {
            throwTran.gameObject.SetActive(false);
        }

        if (isDebug)
        {
            Debug.Log("던지기 끝");
        }

        base.action(); // 체인해적시 사용
    }

    private void checkValue()
    {
        dir = throwTran.position - targetTran.position;
        dis = Vector3.Distance(throwTran.position, targetTran.position);
        Vector3 dirNormal = dir.normalized;

        if (isSpeedChanger)
        {
            speedChanger.time = dis; //시간으로 하지 말고 던진 거리 기준으로 속력을 변경하자
        }

        if (isDebug)
        {
            Debug.Log("계산이 완료됨" + dir + " dis" + dis);
        }
    }

    public override void playerChange(Transform target)
    {
        throwTran = target;
    }

    public override void targetChange(Transform target)
    {
        targetTran = target;
    }
}
