/*
 * Blends the position weight of FinalIK CCDIK solvers over time. The action optionally waits
 * delayTime, then starts one coroutine per ChangerCCDIK entry. Each coroutine sets up its solver
 * target, waits its own delay, drives the weight through its ChangerFloat each end of frame, snaps
 * to the end value and runs its follow-up action. The chain continues right away, not after the
 * blends finish.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using RootMotion.FinalIK;
using UnityEngine;

[Serializable]
public class ChangerCCDIK
{
    [Tooltip("구분을 위한 태그일뿐")] public string tag;//넣어줄 필요 없음
    [Tooltip("타겟")] public Transform target;
    [Tooltip("플레이어로 타겟을 설정")] public bool isPlayerTarget;
    [Tooltip("최초 위치 변경할거면")] public bool isChangePos;
    [Tooltip("target 최초 위치 Local")] public Vector3 targetPos;
    [Tooltip("변동할 CCDIK")] public CCDIK targetIK;
    [Tooltip("변동 방식")] public ChangerFloat STween;
    [Tooltip("시작 딜레이")] public float delayTime;
    [Tooltip("IK 변동이 완료되면 실행할 액션")] public ActionEvent action;

    /// <summary>
    /// An assigned target is pushed into the solver. Without one, the solver targets the player's
    /// hip when isPlayerTarget is set; otherwise the solver's current target is copied back into
    /// the entry. For non-player targets, isChangePos then moves the target to targetPos in local
    /// space.
    /// </summary>
    public void targetCheck()
    {
        if (target != null)
        {
            targetIK.solver.target = target;
        }
        else
        {
            if (isPlayerTarget)
            {
                targetIK.solver.target = GameManager.instens.getPlayerHipTran();
            }
            else
            {
                target = targetIK.solver.target;
            }
        }

        if (isPlayerTarget == false)
        {
            if (isChangePos)
            {
                target.localPosition = targetPos;
            }
        }
        
    }
}

[AddComponentMenu("ActionSolid/Change/ActionChangeCCDIK_Weight")]
public class ActionChangeCCDIK_Weight : ActionEvent
{
    [SerializeField]
    float delayTime;

    [SerializeField]
    [Tooltip("IK 매니저에서 태그로 사용 구분용")]
    public string tagIK;

    [SerializeField]
    List<ChangerCCDIK> STweens;

    [SerializeField] private bool isDebug;

    public override void action()
    {
        if (delayTime > 0f)
        {
            // Invoke schedules delay on this component after delayTime seconds, and the
            // base.action below does not wait for it.
            Invoke(nameof(delay),delayTime);
        }

        else
        {
            delay();
        }

        base.action();
    }

    void delay()
    {
        for (int i=0;i< STweens.Count; i++)
        {
            StartCoroutine(changerOn(STweens[i]));
        }
    }

    IEnumerator changerOn(ChangerCCDIK ik)
    {
        float time = 0.0f;
        ik.targetCheck();
        yield return new WaitForSeconds(ik.delayTime);
        // Samples the ChangerFloat at the elapsed time until time passes STween.time. The last
        // sample can fall short of the end, so the weight is then set to STween.end.
        while (time <= ik.STween.time)
        {
           ik.targetIK.solver.SetIKPositionWeight(ik.STween.changeValue(time));
            time += Time.deltaTime;
            if (isDebug)
            {
                Debug.Log(ik.tag + " 변환중  시간 : " + time + "  <=" + ik.STween.time+" ik.targetIK.solver" +ik.targetIK.solver.IKPositionWeight);
            }

            yield return new WaitForEndOfFrame();
        }
        ik.targetIK.solver.SetIKPositionWeight(ik.STween.end);
        time = 0f;
        
        if (ik.action != null)
        {
            ik.action.action();
        }

        if (isDebug)
        {
            Debug.Log("IK 변동이 끝났습니다" + ik.tag);
        }
    }

    /// <summary>
    /// Exposes the live entry list, not a copy.
    /// </summary>
    public List<ChangerCCDIK> getIKList()
    {
        return STweens;
    }
}
