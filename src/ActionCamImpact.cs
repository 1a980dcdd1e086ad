/*
 * Shakes the camera through FollowCam's shared instance with a count, duration and strength set in
 * the inspector, then runs the chained actions at once.
 */
using DG.Tweening;
using UnityEngine;

[AddComponentMenu("ActionSolid/Camara/ActionCamImpact")]
public class ActionCamImpact : ActionEvent
{

    [SerializeField, Tooltip("화면 흔들림 횟수")]
    int impactCountMax;

    [SerializeField, Tooltip("화면 흔들림 횟수 최소\n 0이 아니면 랜덤값을 보냄")]
    int impactCountMin;

    [SerializeField, Tooltip("화면 흔들릴 시간\n0보다 작으면 기본시간")]
    float impactTime = 0.5f;

    [SerializeField, Tooltip("화면이 흔들리는 크기\n0보다 작으면 기본값")]
    float impactSize = 0.5f;

    public override void action()
    {
        int count = impactCountMax;
        if (impactCountMin > 0)
        {
            // Integer Random.Range excludes its upper bound, hence the +1: min 2 and max 4 gives
            // 2, 3 or 4 shakes, while a min of 0 or less keeps max as the count.
            count = UnityEngine.Random.Range(impactCountMin, impactCountMax + 1);
        }

        FollowCam.instens.camImpact(count, impactTime, impactSize);
        base.action();
    }
}
