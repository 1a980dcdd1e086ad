/*
 * Turns target about its local y axis by turnOption.end degrees, negated when leftTurn is set,
 * either at once or over turnOption.time seconds following the changer curve. The chain continues
 * through base.action() as soon as the turn starts, without waiting for the coroutine.
 */
using System.Collections;
using UnityEngine;

/* Action 16
 * y축 기준으로 회전만 가능함 추후 수정 가능
 */

[AddComponentMenu("ActionSolid/ActionTurn")]
public class ActionTurn : ActionEvent
{
    /// <summary>
    /// 회전시킬 오브젝트
    /// </summary>
    [SerializeField, Tooltip("회전 시킬 것 Null일시 자신의 Transform")]
    private Transform target;
    [SerializeField, Tooltip("양수로만 입력할것\n끝값, 시간, 방식만 입력받습니다.\n시작값은 초기 Angle 값")]
    private ChangerFloat turnOption;
    /// <summary>
    /// 좌회전?
    /// </summary>
    [SerializeField]
    private bool leftTurn;
    [SerializeField]
    private bool isDebug;

    [Header("Y축만 지원합니다")]
    [SerializeField, Tooltip("Changer를 사용할지 체크")]
    private bool isChanger = true;

    /// <summary>
    /// 안에서 처리
    /// </summary>
    public override void action()
    {
        if(target == null)
        {
            target = transform;
        }

        if (isChanger)
        {
            StartCoroutine(rotateTarget());
        }
        else
        {
            Vector3 targetTran = target.localEulerAngles;
            Vector3 targetTranChange = targetTran;
            // For example, end 90 with leftTurn and a starting y of 30 sets y to -60.
            targetTranChange.y = turnOption.end * (leftTurn ? -1 : 1) + targetTran.y;
            target.localEulerAngles = targetTranChange;
        }

        base.action();
    }

    /// <summary>
    /// 회전
    /// </summary>
    IEnumerator rotateTarget()
    {
        float time = 0;
        Vector3 startRotate = target.localEulerAngles;
        Vector3 rotateNow = startRotate;

        while (time < turnOption.time)
        {
            // Any y rotation applied by other code since the last frame is added to the base
            // angle, so the turn is layered on top of it instead of overwriting it.
            startRotate.y += target.localEulerAngles.y - rotateNow.y;
            rotateNow.y = turnOption.changeValue(time) * (leftTurn ? -1 : 1) + startRotate.y;
            target.localEulerAngles = rotateNow;
            time += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        // Writing the end value after the loop lands the turn exactly on its final angle, even
        // when the last frame stopped short.
        rotateNow.y = turnOption.end * (leftTurn ? -1 : 1) + startRotate.y;
        target.localEulerAngles = rotateNow;

        if (isDebug)
        {
            Debug.Log("회전이 종료 되었습니다. "+ rotateNow);
        }
    }
}
