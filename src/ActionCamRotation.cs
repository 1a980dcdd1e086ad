/*
 * Rotates the camera through FollowCam's shared instance, locking player input first and choosing
 * a DOTween-driven rotation or a speed-driven one by useDOTween. The CamRotate target is found
 * once in Awake, from camReceiver if it is set and otherwise from this object. dirChange flips the
 * turn direction during play, and reset restores the inspector value saved in Awake.
 */
using DG.Tweening;
using UnityEngine;

[AddComponentMenu("ActionSolid/ActionCamRotation")]
public class ActionCamRotation : ActionEvent
{
    [SerializeField]
    Component camReceiver;

    CamRotate eventObject;

    [SerializeField]
    protected bool camRotationLeft;
    protected bool rememberCamRotationLeft;

    [SerializeField]
    public int camRotateCount;

    [Space(20)]
    [Header("DOTween 회전")]
    [SerializeField, Tooltip("DOTween을 사용할거면 체크")]
    bool useDOTween;

    [SerializeField, Tooltip("Delay 시간과 Ease 설정만 유효함")]
    DoTweenSet tweenSet;

    [SerializeField, Tooltip("카메라 회전후 기믹 EndAction 사용안함")]
    bool notEndAction;

    [SerializeField, Tooltip("시간정지 안함")]
    bool notTimeStop;

    [SerializeField, Tooltip("캠 회전 스피드\n변동하지 않으려면 -1f")]
    float rotateSpeed = -1f;

    private void Awake()
    {
        if (camReceiver != null)
        {
            eventObject = camReceiver.GetComponent<CamRotate>();
        }

        if (eventObject == null)
        {
            eventObject = GetComponent<CamRotate>();
        }

        // Saved so reset can undo any dirChange flips made during play.
        rememberCamRotationLeft = camRotationLeft;
    }

    public override void action()
    {
        MovePoint.instens.inputLockOn();
        if (useDOTween)
        {
            // Only tweenSet's delay and ease are passed on this path; rotateSpeed is not used.
            FollowCam.instens.camRotatoinTween(eventObject, camRotateCount, camRotationLeft, notEndAction, tweenSet.delayTime, tweenSet.ease, notTimeStop);
        }
        else
        {
            // A rotateSpeed of -1 keeps the camera's current rotation speed.
            FollowCam.instens.camRotatoin(eventObject, camRotateCount, camRotationLeft, notEndAction, rotateSpeed, notTimeStop);
        }
        base.action();
    }

    public override void reset()
    {
        camRotationLeft = rememberCamRotationLeft;
        base.reset();
    }

    public void dirChange()
    {
        camRotationLeft = !camRotationLeft;
    }

    /// <summary>
    /// Hands the new player to the CamRotate found in Awake, so later rotations use it.
    /// </summary>
    public override void playerChange(Transform target)
    {
        eventObject.setPlayer(target);
    }
}
