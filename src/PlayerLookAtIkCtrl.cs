/*
 * While enabled, this drives the player's LookAtIK solver from the values set on this component,
 * and it writes the solver's earlier settings back when disabled. OnEnable finds the solver and
 * snapshots its target, weights, clamps, smoothing and spine curve into the Rmb fields. It then
 * swaps in this component's target and spine curve. LateUpdate pushes the remaining weights each
 * frame, and OnDisable writes the snapshot back. The snapshot is retaken on every enable, so it
 * holds whatever the solver had at that moment.
 */
using UnityEngine;
using RootMotion.FinalIK;

public class PlayerLookAtIkCtrl : MonoBehaviour
{
    /// <summary>
    /// Pauses the per-frame push in LateUpdate, so the solver keeps whatever values were written
    /// last.
    /// </summary>
    [SpaceAttribute(20)]
    [SerializeField]
    private bool isPause;
    [SerializeField]
    [Range(0f,1f)]
    private float weight;
    [SerializeField]
    [Range(0f, 1f)]
    private float body_weight;
    [SerializeField]
    [Range(0f, 1f)]
    private float head_weight;
    [SerializeField]
    [Range(0f, 1f)]
    private float eyes_weight;
    [SerializeField]
    [Range(0f, 1f)]
    private float clamp_weight;
    [SerializeField]
    [Range(0f, 1f)]
    private float clamp_weight_Head;
    [SerializeField]
    [Range(0f, 1f)]
    private float clamp_weight_eyes;
    [SerializeField]
    [Range(0, 2)]
    private int clamp_Smoothing;
    [SerializeField]
    private AnimationCurve spineWeightCurve;
    [SpaceAttribute(10)]
    [SerializeField]
    private LookAtIK playerheadLookAt;
    private PlayerCtrl player;
    [SerializeField]
    private Transform lookTarget;
    //============================
    private Transform lookTargetRmb;
    /// <summary>
    /// Snapshot of the solver's settings, taken on enable and written back on disable.
    /// </summary>
    private float weightRmb;
    private float body_weightRmb;
    private float head_weightRmb;
    private float eyes_weightRmb;
    private float clamp_weightRmb;
    private float clamp_weight_HeadRmb;
    private float clamp_weight_eyesRmb;
    private int clamp_SmoothingRmb;
    private AnimationCurve spineWeightCurveRmb;
    //===================================

    private void OnEnable()
    {
        lookAtFirstSet();
    }

    private void lookAtFirstSet()
    {
        // With no LookAtIK assigned, the player is found through GameManager and its headLookAt is
        // used. With one assigned, the PlayerCtrl is expected on that same GameObject.
        if(playerheadLookAt == null && GameManager.instens != null)
        {
            player = GameManager.instens.getPlayerTran().GetComponent<PlayerCtrl>();
            playerheadLookAt = player.headLookAt;
        }
        else
        {
            player = playerheadLookAt.GetComponent<PlayerCtrl>();
        }
        Debug.Log("playerheadLookAt"+ playerheadLookAt == null);
        Debug.Log("playerheadLookAt.solver" + playerheadLookAt.solver == null);

        //원래값 
        lookTargetRmb = playerheadLookAt.solver.target;
        //============================
        weightRmb               = playerheadLookAt.solver.IKPositionWeight;
        body_weightRmb          = playerheadLookAt.solver.bodyWeight;
        head_weightRmb          = playerheadLookAt.solver.headWeight;
        eyes_weightRmb          = playerheadLookAt.solver.eyesWeight;
        clamp_weightRmb         = playerheadLookAt.solver.clampWeight;
        clamp_weight_HeadRmb    = playerheadLookAt.solver.clampWeightHead;
        clamp_weight_eyesRmb    = playerheadLookAt.solver.clampWeightEyes;
        clamp_SmoothingRmb      = playerheadLookAt.solver.clampSmoothing;
        spineWeightCurveRmb     = playerheadLookAt.solver.spineWeightCurve;

        // The snapshot above must be taken before these two writes, or OnDisable would restore
        // this component's own target and curve.
        playerheadLookAt.solver.target          = lookTarget;
        //===================================
        playerheadLookAt.solver.spineWeightCurve= spineWeightCurve;
    }

    private void LateUpdate()
    {
        // Skipped while paused or without a target, which leaves the solver at the last values
        // written.
        if (lookTarget != null && isPause == false)
        {
            playerheadLookAt.solver.IKPositionWeight= weight;
            playerheadLookAt.solver.bodyWeight      = body_weight;
            playerheadLookAt.solver.headWeight      = head_weight;
            playerheadLookAt.solver.eyesWeight      = eyes_weight;
            playerheadLookAt.solver.clampWeight     = clamp_weight;
            playerheadLookAt.solver.clampWeightHead = clamp_weight_Head;
            playerheadLookAt.solver.clampWeightEyes = clamp_weight_eyes;
            playerheadLookAt.solver.clampSmoothing  = clamp_Smoothing;
        }
    }

    private void OnDisable()
    {
        //원래값
        playerheadLookAt.solver.target = lookTargetRmb;
        playerheadLookAt.solver.bodyWeight = body_weightRmb;
        playerheadLookAt.solver.headWeight = head_weightRmb;
        playerheadLookAt.solver.eyesWeight = eyes_weightRmb;
        playerheadLookAt.solver.clampWeight = clamp_weightRmb;
        playerheadLookAt.solver.clampWeightHead = clamp_weight_HeadRmb;
        playerheadLookAt.solver.clampWeightEyes = clamp_weight_eyesRmb;
        playerheadLookAt.solver.clampSmoothing = clamp_SmoothingRmb;
        playerheadLookAt.solver.spineWeightCurve = spineWeightCurveRmb;
        // After the restore, the target is reparented under the player's transform.
        if (playerheadLookAt.solver.target != null)
            playerheadLookAt.solver.target.SetParent(player.transform);
        player.setFocus(null, "HeadIK", 0f);
    }
}
