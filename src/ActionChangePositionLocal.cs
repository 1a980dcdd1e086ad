using System.Collections;
using UnityEngine;

/// <summary>
/// 로컬 방식으로 오브젝트의 위치 변경
/// </summary>

[AddComponentMenu("ActionSolid/Change/ActionChangePositionLocal")]
public class ActionChangePositionLocal : ActionEvent
{

    /// <summary>
    /// 변경 세팅
    /// </summary>
    [SerializeField]
    [Tooltip("끝값,시간,방식만 입력 받음")]
    ChangerFloat changer;

    /// <summary>
    /// 이동 대상
    /// </summary>    
    [SerializeField]
    [Tooltip("비어두면 플레이어\n이동하는 타겟")]
    Transform targetTran;

    /// <summary>
    /// 중심 대상
    /// </summary>    
    [SerializeField]
    [Tooltip("비어두면 플레이어\nLocal 기준")]
    Transform centerTran;

    /// <summary>
    /// 이동방향 벡터
    /// </summary>
    Vector3 dir;

    /// <summary>
    /// localTargetTran 을 구한 후 보정치 계산
    /// </summary>
    Vector3 rememberPlayerPos;
    /// <summary>
    /// 보정값
    /// </summary>
    [SerializeField]
    [Tooltip("보정값")]
    Vector3 correctionPos;
    /// <summary>
    /// 어떤 축에 보정을 사용할 것인지
    /// </summary>
    [SerializeField]
    [Tooltip("보정으로 사용하려는 축")]
    XYZ corectionAxis;

    /// <summary>
    /// 위치를 좌표 0.0.0 기준이 아니라 중심오브젝트를 기준으로 할지
    /// </summary>
    [SerializeField]
    bool isCorrectionLocal;

    [SerializeField]
    bool isDebug;

    /// <summary>
    /// dotween 없이 만들어 보림
    /// </summary>
    private ChangerFloat correctionX;
    private ChangerFloat correctionY;
    private ChangerFloat correctionZ;
    private void Start()
    {
        // Both ends fall back to the player. When both are null, they are the same transform, so
        // the distance is 0 and the direction is zero.
        if (centerTran == null)
            centerTran = GameManager.instens.getPlayerTran();
        if (targetTran == null)
            targetTran = GameManager.instens.getPlayerTran();
        base.Start();
    }

    public override void action()
    {


        if (isDebug)
        {
            Debug.Log("플레이어 기점으로 로컬 변경하는거 실행됨");
        }
        //플레이어 위치를 기억해서 보정치를 계산해준다.
        rememberPlayerPos = centerTran.position;
        //이동할 방향의 벡터를 구한다.
        dir = targetTran.position - centerTran.position;
        // The start of the value curve is the current distance. For example, with the target 4
        // units from the center and end 1, the target slides from 4 units to 1 unit along the same
        // line.
        float _dis = Vector3.Distance(centerTran.position, targetTran.position);
        changer.start = _dis;
        StartCoroutine(moveLocalPos());
    }

    IEnumerator moveLocalPos()
    {
        float time = 0;
        float changeDis = 0;
        //사용할 보정치 세팅
        changerCheck();
        //단위벡터 정규화
        Vector3 nomalDir = dir.normalized;
        Vector3 changeVector = Vector3.zero;
        // Each frame places the target at distance changeValue(time) along the stored direction
        // from the stored center.
        while (time <= changer.time)
        {
            changeDis = changer.changeValue(time);
            changeVector = nomalDir * changeDis + rememberPlayerPos;
            //보정치가 들어와 있다면 250304
            if (correctionPos != Vector3.zero)
            {                
                changeVector = correctionCheck(changeVector, time);
            }

            targetTran.position = changeVector;
            if (isDebug)
            {
                Debug.Log("변경중");
            }

            time += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        if (isDebug)
        {
            Debug.Log("변경완료" + targetTran.name);
        }
        // After the loop, the target is set to exactly changer.end so that frame timing leaves no
        // leftover error.
        changeVector = nomalDir * changer.end + rememberPlayerPos;
        if (correctionPos != Vector3.zero)
        {
            changeVector = correctionCheck(changeVector, changer.time);
        }
        targetTran.position = changeVector;
        base.action();

    }
    /// <summary>
    /// Each axis curve is built only once and then cached; its start and end are taken again on
    /// every run.
    /// </summary>
    void changerCheck()
    {
        if (corectionAxis.x)
        {
            if (correctionX == null)
            {

                correctionX = new ChangerFloat();
                correctionX.changeCurve = changer.changeCurve;
                correctionX.time = changer.time;
            }
            correctionX.start = targetTran.position.x;
            // With isCorrectionLocal the axis end is relative to the center (center x 3,
            // correction 2 gives 5); otherwise it is the world value 2.
            correctionX.end = isCorrectionLocal ? centerTran.position.x + correctionPos.x : correctionPos.x;
        }
        if (corectionAxis.y)
        {
            if (correctionY == null)
            {
                correctionY = new ChangerFloat();
                correctionY.changeCurve = changer.changeCurve;
                correctionY.time = changer.time;
            }
            correctionY.start = targetTran.position.y;
            correctionY.end = isCorrectionLocal ? centerTran.position.y + correctionPos.y : correctionPos.y;
        }
        if (corectionAxis.z)
        {
            if (correctionZ == null)
            {
                correctionZ = new ChangerFloat();
                correctionZ.changeCurve = changer.changeCurve;
                correctionZ.time = changer.time;
            }
            correctionZ.start = targetTran.position.z;
            correctionZ.end = isCorrectionLocal ? centerTran.position.z + correctionPos.z : correctionPos.z;
        }
    }
    /// <summary>
    /// The chosen axes are replaced outright by their own curve, not added to the path value.
    /// </summary>
    Vector3 correctionCheck(Vector3 agoVector, float time)
    {
        if (corectionAxis.x)
        {
            agoVector.x = correctionX.changeValue(time);
        }
        if (corectionAxis.y)
        {
            agoVector.y = correctionY.changeValue(time);
        }
        if (corectionAxis.z)
        {
            agoVector.z = correctionZ.changeValue(time);
        }
        return agoVector;
    }
}
