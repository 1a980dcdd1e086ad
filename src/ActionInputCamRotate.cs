/*
 * Turns drag input into yaw rotation of the follow camera and, on release, hands the camera to
 * FollowCam's angle reset, which reports back through endCallBack with an index into angleActions.
 * startPos and ingPos feed viewport-space drag deltas into the camera, the handle animator and a
 * sound parameter, and endPos picks an extra step of -1, 0 or 1 from a quick flick before starting
 * the reset. The flags isFirstInput, isEndRotate and isSelectOff are shared across these calls: a
 * new drag cancels a running reset, and endAction runs only in a callback that follows
 * focusOutAction with no new drag in between.
 */
using SolidLibray;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("ActionSolid/Input/ActionInputCamRotate")]
public class ActionInputCamRotate : ActionEvent, I_BalanceTagDelay
{
    [SerializeField]
    [SolidName("회전 속도")]
    private float rotateSpeed = 1;
    [SerializeField]
    [SolidName("위치 찾아가는 속도")]
    private float endRotateSpeed = 2;
    [SerializeField]
    [Tooltip("드레그하는 방향 (X,Y)")]
    private XYZ dragAixs;
    [SerializeField]
    private List<ActionEvent> angleActions = new List<ActionEvent>();
    private Transform rotateTran;
    [SerializeField]
    private ActionEvent endAction;
    [SerializeField]
    private Animator handleAni;
    [SerializeField]
    private string rotateAniTag = "RotateSpeed";
    [HeaderAttribute("ReadOnly")]
    [SerializeField]
    [TooltipAttribute("처음 입력이 들어와서 셋팅했는지 확인")]
    private bool isFirstInput = false;
    [SerializeField]
    private bool isEndRotate = false;
    [SerializeField]
    private float nowAngle;
    [SerializeField]
    private float nextAngle;

    [SerializeField]
    private ActionFMOD_PlayCall caller;
    [SerializeField]
    private string fSoundTag;
    [SerializeField]
    private Vector2 fSoundRange = Vector2.zero;
    private Vector3 agoPos;
    private int handDir;
    private bool isSelectOff;
    private AnimatorStateInfo rotateStateInfoHandle;

    private void Awake()
    {
        // Pads angleActions to at least four entries so endCallBack can index 0 to 3 without going
        // out of range; padded slots stay null and are skipped.
        for (int i = angleActions.Count; i < 4; i++)
            angleActions.Add((ActionEvent)null);
    }

    public override void action()
    {
        // Ends the drag as a focus loss first, so the camera settle starts and isSelectOff is set
        // before the base action runs.
        focusOutAction();
        base.action();
    }

    private void firstSetting(Vector3 firstPos)
    {
        // isFirstInput marks a drag in progress; endCallBack skips angleActions while it is true,
        // so a settle that reports back during a new drag fires no angle action.
        isFirstInput = true;
        isSelectOff = false;
        rotateTran = FollowCam.instens.transform;
        agoPos = firstPos;

        // A settle still running from the last release is cancelled and isEndRotate cleared before
        // the new drag takes over the camera.
        if (isEndRotate)
        {
            FollowCam.instens.angleResetCancle();
            isEndRotate = false;
        }

        if (handleAni != null)
            handleAni.SetFloat("RotateSpeed", 0);

        if(caller != null && caller.studio != null)
        {
            // The sound starts at the low end of fSoundRange, and ingPos raises it with drag
            // speed.
            caller.studio.SetParameter(fSoundTag, fSoundRange.x);
            caller.studio.Play();
        }
    }

    public override void startPos(Vector3 startPos)
    {
        // Outside the SItem point state, input only starts one settle (guarded by isEndRotate) and
        // is otherwise ignored; the last argument 0 adds no extra step.
        if (MovePoint.instens.getPointState() != PointState.SItem)
        {
            if(!isEndRotate)
            {
                isEndRotate = true;
                isFirstInput = false;
                FollowCam.instens.angleReset(endRotateSpeed, handleAni, endCallBack, 0);
            }

            return;
        }

        // Positions are converted to viewport space, 0 to 1 across the screen, so the flick
        // threshold and rotation speed do not depend on screen resolution.
        startPos = Camera.main.ScreenToViewportPoint(startPos);
        firstPosRemember = startPos;
        ingPosRemember = startPos;
        firstTouch = true;
        firstSetting(startPos);
        // firstTouch stays true for 0.25 seconds of scaled time; a release inside that window
        // counts as a flick in endPos.
        StartCoroutine(firstTouchDeley());
    }

    IEnumerator firstTouchDeley()
    {
        yield return new WaitForSeconds(.25f);
        firstTouch = false;
    }

    public override void ingPos(Vector3 ingPos)
    {
        if (MovePoint.instens.getPointState() != PointState.SItem)
        {
            if (!isEndRotate)
            {
                isEndRotate = true;
                isFirstInput = false;
                FollowCam.instens.angleReset(endRotateSpeed, handleAni, endCallBack, 0);
            }

            return;
        }


        ingPos = Camera.main.ScreenToViewportPoint(ingPos);
        ingPosRemember = ingPos;

        // If startPos was skipped, the first move only records the anchor and produces no
        // rotation.
        if (!isFirstInput)
        {
            firstSetting(ingPos);
            return;
        }

        // The per-frame delta on the drag axis becomes degrees of yaw: a move of 0.01 of the
        // screen in a 0.016 s frame with rotateSpeed 1 gives 0.01 × 0.016 × 5000 = 0.8 degrees.
        var handValue = rotateDirectionVelue(ingPos - agoPos);
        handValue *= Time.unscaledDeltaTime * rotateSpeed * 5000;

        if (handleAni != null)
            handleAni.SetFloat("RotateSpeed", handValue);

        rotateTran.Rotate(Vector3.up * handValue);

        if (caller != null && caller.studio != null)
        {
            // The sound parameter is interpolated across fSoundRange by absFloat of this frame's
            // angle, capped at 1; with a range of 0 to 10 and 0.4 degrees the parameter is 4.
            var percent = handValue.absFloat();

            if (percent > 1)
                percent = 1;
            caller.studio.SetParameter(fSoundTag,fSoundRange.x + ((fSoundRange.y - fSoundRange.x )*percent));
        }
        agoPos = ingPos;
    }

    Vector3 firstPosRemember;
    Vector3 ingPosRemember;
    bool firstTouch;

    public override void endPos(Vector3 endPos)
    {
        if (!isEndRotate)
        {
            isEndRotate = true;
            isFirstInput = false;

            var checkAddAngle = 0f;
            int addAngle = 0;

            if (dragAixs.x)
            {
                // Only a release within the first-touch window measures a flick, from the first to
                // the last recorded position; x is checked before y here, while in
                // rotateDirectionVelue y wins when both axes are set.
                checkAddAngle = firstTouch ? firstPosRemember.x - ingPosRemember.x : 0;
            }
            else if (dragAixs.y)
            {
                checkAddAngle = firstTouch ? firstPosRemember.y - ingPosRemember.y : 0;
            }

            Debug.Log("checkAddAngle"+checkAddAngle);
            // Starting a flick at x 0.50 and releasing at 0.45 gives 0.05, above 0.03, so addAngle
            // is -1; a drag toward larger x gives +1.
            if (checkAddAngle.absFloat() > 0.03)
            {
                addAngle = (checkAddAngle > 0) ? -1 : 1;
                Debug.Log("추가 앵글 방향 조정" +addAngle);
            }

            FollowCam.instens.angleReset(endRotateSpeed, handleAni, endCallBack, addAngle);

            if (handleAni != null)
                handleAni.SetFloat("RotateSpeed", 0);
        }
    }

    // 스탑을 캠 각도 체크후에만 실행되게
    private void endCallBack(int angle)
    {
        // Runs when FollowCam's settle reports an index, which is used directly into angleActions.
        if (!isFirstInput && angleActions[angle] != null)
            angleActions[angle].action();

        if (isSelectOff && endAction != null)
            endAction.action();

        isEndRotate = false;

        if (handleAni != null)
            handleAni.SetFloat("RotateSpeed", 0);
    }

    public override void focusOutAction()
    {
        firstTouch = false;

        // Without an endAction the player is reset here; with one, endAction runs later from
        // endCallBack instead.
        if (endAction == null)
            MovePoint.instens.resetPlayer(1);

        isSelectOff = true;
        // endPos ignores the position; if a settle is already running it does nothing, and only
        // isSelectOff changes.
        endPos(Vector3.zero);
    }

    private float rotateDirectionVelue(Vector3 value)
    {
        var resultFloat = 0f;

        if (dragAixs.x)
        {
            var newDir = value.x.directionFloat();

            handDir = newDir;
            resultFloat = value.x;

        }

        if (dragAixs.y)
        {
            var newDir = value.y.directionFloat();

            handDir = newDir;
            resultFloat = value.y;
        }

        return resultFloat;
    }

    public void setBalanceTagDelay(string tag, float delay)
    {
        // Unknown tags are ignored here, and getValue returns -1 for them.
        switch (tag)
        {
            case "RotateSpeed":
                rotateSpeed = delay;
                break;
            case "EndRotateSpeed":
                endRotateSpeed = delay;
                break;
        }
    }
    public float getValue(string tag)
    {
        switch (tag)
        {
            case "RotateSpeed":
                return rotateSpeed;
            case "EndRotateSpeed":
                return endRotateSpeed;
            default:
                return -1;
        }
    }
}
