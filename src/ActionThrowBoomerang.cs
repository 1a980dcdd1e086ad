using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/* Action 15
 * 부메랑 던지기
 */

[AddComponentMenu("ActionSolid/ActionThrowBoomerang")]
public class ActionThrowBoomerang : ActionEvent
{
    /// <summary>
    /// 움직임
    /// </summary>
    public Transform model;
    /// <summary>
    /// 조절 포인트
    /// </summary>
    private Transform point;
    /// <summary>
    /// 시작점
    /// </summary>
    private Transform starter;
    /// <summary>
    /// 목표
    /// </summary>
    public Transform target;
    /// <summary>
    /// 왕복에 걸리는 시간
    /// </summary>
    public float speedTime;
    /// <summary>
    /// 공격인지 체크
    /// </summary>
    public bool isAttack;

    /// <summary>
    /// 벌어지는 정도
    /// </summary>
    [Tooltip("X : 벌어지는 정도비율\nY : 포인트의 높이\nZ : 타겟과 첫 위치와의 거리비율")]
    public Vector3 rangeMargin = Vector3.zero;
    /// <summary>
    /// 타겟에서 보정값
    /// </summary>
    public Vector3 targetCorrection = Vector3.zero;
    /// <summary>
    /// 몸 축을 기준으로 뿌메랑은 왼쪽인가
    /// </summary>
    public bool leftThrow = true;
    /// <summary>
    /// 목표를 바라볼것인지
    /// </summary>
    public bool rotateLook = true;
    /// <summary>
    /// 목표를 바라볼때 조정
    /// </summary>
    public Vector3 rotateCorrection = Vector3.zero;
    /// <summary>
    /// 모델 화전시킬것인지
    /// </summary>
    public bool modelSpin;
    /// <summary>
    /// 모델 회전시킬때 스피드
    /// </summary>
    public float spinSpeed;

    /// <summary>
    /// 디버깅
    /// </summary>
    [HeaderAttribute("읽기전용")]

    [SerializeField]
    private Vector3 pointLeft;
    [SerializeField]
    private Vector3 pointRight;
    [SerializeField]
    private Vector3 pointStart;
    [SerializeField]
    private Vector3 rotateRemember;

    /// <summary>
    /// The helper transforms are created once per component and are reused by every throw.
    /// </summary>
    private void Awake()
    {
        Init();
    }

    /// <summary>
    /// 초기화해주는 함수
    /// </summary>
    private void Init()
    {
        if(point == null)
        {
            // The new GameObjects are unparented scene objects and are never destroyed here.
            point = new GameObject().GetComponent<Transform>();
        }
        point.name = "BoomerangPoint";

        if (starter == null)
        {
            starter = new GameObject().GetComponent<Transform>();
        }
        starter.name = "BoomerangStarter";
    }

    public override void action()
    {
        rememberWrite();
        // The original rotation must be saved before calPoint, because calPoint can turn the model
        // toward the target.
        calPoint(model.position, target.position);
        StartCoroutine(boomerangGo());
    }

    /// <summary>
    /// 회전량 기억하기
    /// </summary>
    private void rememberWrite()
    {
        rotateRemember = model.localEulerAngles;
    }
    /// <summary>
    /// 끝 부분들 계산
    /// </summary>
    /// <param name="modelPos">모델의 위치</param>
    /// <param name="targetPos">타겟의 위치</param>
    private void calPoint(Vector3 modelPos, Vector3 targetPos)
    {
        starter.position = modelPos;
        point.position = targetPos;
        // The point faces the starter, so its local +z axis points back toward the thrower. The
        // side offsets below are built in that frame.
        point.LookAt(starter);
        if (targetCorrection != Vector3.zero)
        {
            // The correction is an offset in the point's local frame and is converted to a world
            // position.
            point.position = point.TransformPoint(targetCorrection);
        }

        if (rotateLook)
        {
            model.LookAt(point);
            if (rotateCorrection != Vector3.zero)
            {
                model.Rotate(rotateCorrection);
            }
        }

        float dis = Vector3.Distance(starter.position, point.position);

        // X and Z of rangeMargin are scaled by the throw distance, while Y stays absolute.
        // Example: margin (0.5, 1, 0.3) at distance 10 gives a local point (5, 1, 3).
        pointLeft = rangeMargin;
        pointLeft.x = pointLeft.x * dis;
        pointLeft.z = pointLeft.z * dis;

        pointRight = rangeMargin;
        pointRight.x = pointRight.x * dis * -1;
        pointRight.z = pointRight.z * dis;

        // Only the unused side gets its height flipped, so the chosen curve keeps the configured
        // height.
        if (leftThrow)
        {
            pointRight.y = -pointRight.y;
        }
        else
        {
            pointLeft.y = -pointLeft.y;
        }

        pointLeft = point.TransformPoint(pointLeft);
        pointRight = point.TransformPoint(pointRight);
    }

    /// <summary>
    /// 던졌을때 행위
    /// </summary>
    IEnumerator boomerangGo()
    {
        float percent = 0;
        WaitForEndOfFrame wait = new WaitForEndOfFrame();
        // Each leg takes half of speedTime, so a full round trip lasts speedTime.
        float changeTime = speedTime/2;
        float timeStemp = 0;

        Vector3 startPoint = starter.position;
        Vector3 wayPoint = leftThrow ? pointLeft : pointRight;

        while (percent <= 1.0f)
        {
            // If the target has moved, the end point and side points are rebuilt each frame. The
            // curve's start point and control point are read only once, though.
            if(point.position != target.position)
            {
                calPoint(starter.position, target.position);
            }
            
            timeStemp = Time.deltaTime;
            percent += timeStemp / changeTime;
            // The percent can go slightly past 1 on the last frame, which is why the model is
            // snapped to the target afterwards.
            model.position = bezier3(startPoint, wayPoint, point.position, percent);
            if (modelSpin)
            {
                model.Rotate(0, spinSpeed * timeStemp, 0);
            }
            yield return wait;
        }
        model.position = target.position;
        yield return wait;

        // An attack ends at the target. Any other throw flies back and restores the rotation that
        // was saved when it started.
        if (!isAttack)
        {
            //공격이 아니라면 돌아온다

            percent = 0;
            // The return leg uses the opposite side point, so the flight traces a loop instead of
            // retracing its outbound curve.
            wayPoint = !leftThrow ? pointLeft : pointRight;
            startPoint = target.position;
            while (percent <= 1.0f)
            {
                timeStemp = Time.deltaTime;
                percent += timeStemp / changeTime;
                model.position = bezier3(startPoint, wayPoint, starter.position, percent);
                if (modelSpin)
                {
                    model.Rotate(0, spinSpeed * timeStemp, 0);
                }
                yield return wait;
            }
            model.position = starter.position;
            model.localEulerAngles = rotateRemember;
        }
        base.action();
    }

    /// <summary>
    /// 커브 계산 식
    /// </summary>
    private Vector3 bezier3(Vector3 point1, Vector3 point2, Vector3 point3, float percent) // 시작점 제어점 도착점 진행율
    {
        
        // This is a quadratic Bezier: (1−t)²·P1 + 2(1−t)t·P2 + t²·P3. At t 0.5 it gives 0.25·P1 +
        // 0.5·P2 + 0.25·P3.
        float r1, r2;
        float percent2 = percent * percent;
        r1 = 1.0f - percent;
        r2 = r1 * r1;
        return point1 * r2 + 2 * point2 * r1 * percent + point3 * percent2;
    }

    /// <summary>
    /// 개발적용
    /// </summary>
    private void OnDrawGizmos()
    {
        // These gizmos show the side control points from the last calculation and draw nothing
        // until a throw has happened.
        Gizmos.color = Color.blue;
        Gizmos.DrawSphere(pointLeft, 0.2f);

        Gizmos.color = Color.red;
        Gizmos.DrawSphere(pointRight, 0.2f);
    }
}
