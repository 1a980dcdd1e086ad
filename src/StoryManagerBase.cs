/*
 * Runs, resets or replaces nine action slots held in eventActionSet, selected by
 * GimmickActionType, and toggles objects, colliders and renderers for the camera's current
 * rotation index. changeAction writes one slot, actionCall dispatches a type to the matching
 * runner, and resetAction calls reset() on each filled slot. The two camera methods read the
 * static FollowCam.instens.camRoatateNum at call time and pick one of four angle settings from
 * camChangeEnables. For that angle they apply its On list, then its Off list, then the angle's own
 * outAction or inAction.
 */
using UnityEngine;

/// <summary>
/// 스토리 매니저 부모 클래스 
/// </summary>
public class StoryManagerBase : MonoBehaviour
{
    /// <summary>
    /// 대화를 입력
    /// 대사 입력창 
    /// </summary>
    [TextArea(1, 10)]
    public string CONTENTS;
    /// <summary>
    /// 상황 발생에 따른 카메라 변화턴을 활성화 시킬것인가
    /// </summary>
    [SerializeField] protected CamAngle camChangeEnables;
    /// <summary>
    /// 이벤트에 따른 동작 설정
    /// </summary>
    [SerializeField] protected GimmickActionSet eventActionSet;

    /// <summary>
    /// 이펙트 설정 변경 함수
    /// </summary>
    /// <param name="type">행동 종류</param>
    /// <param name="change">바꿀 동작</param>
    public void changeAction(GimmickActionType type, ActionEvent change)
    {
        // Replaces the slot outright, so eventActionSet no longer refers to the previous
        // ActionEvent; passing null empties the slot, and its runner then skips it.
        switch (type)
        {
            // none is not a slot; it only logs and leaves eventActionSet unchanged.
            case GimmickActionType.none:
                Debug.Log("타입을 설정하시오!! ");
                break;
            case GimmickActionType.gimmickActiveOn:
                this.eventActionSet.activeOn = change;
                break;
            case GimmickActionType.gimmickActiveOff:
                this.eventActionSet.activeOff = change;
                break;
            case GimmickActionType.gimmickSelectOn:
                this.eventActionSet.gimmickSelectOn = change;
                break;
            case GimmickActionType.gimmickSelectOff:
                this.eventActionSet.gimmickSelectOff = change;
                break;
            case GimmickActionType.gimmickAction:
                this.eventActionSet.gimmickAction = change;
                break;
            case GimmickActionType.gimmickLookOn:
                this.eventActionSet.gimmickLookOn = change;
                break;
            case GimmickActionType.gimmickReady:
                this.eventActionSet.gimmickReady = change;
                break;
            case GimmickActionType.gimmickEnd:
                this.eventActionSet.gimmickEnd = change;
                break;
            case GimmickActionType.camRotate:
                this.eventActionSet.camRotate = change;
                break;
            // Reached only by an enum value not named in the cases above; nothing is assigned.
            default:
                Debug.Log("여기 들어오면 끝장인거야");
                break;
        }
    }
    /// <summary>
    /// Calls reset() on each non-null slot in a fixed order; empty slots are skipped, so a set with
    /// nothing assigned makes this a no-op.
    /// </summary>
    public void resetAction()
    {
        if (eventActionSet.activeOn != null)
        {
            eventActionSet.activeOn.reset();
        }
        if (eventActionSet.activeOff != null)
        {
            eventActionSet.activeOff.reset();
        }
        if (eventActionSet.gimmickSelectOn != null)
        {
            eventActionSet.gimmickSelectOn.reset();
        }
        if (eventActionSet.gimmickSelectOff != null)
        {
            eventActionSet.gimmickSelectOff.reset();
        }
        if (eventActionSet.gimmickAction != null)
        {
            eventActionSet.gimmickAction.reset();
        }
        if (eventActionSet.gimmickLookOn != null)
        {
            eventActionSet.gimmickLookOn.reset();
        }
        if (eventActionSet.gimmickReady != null)
        {
            eventActionSet.gimmickReady.reset();
        }
        if (eventActionSet.gimmickEnd != null)
        {
            eventActionSet.gimmickEnd.reset();
        }
        if (eventActionSet.camRotate != null)
        {
            eventActionSet.camRotate.reset();
        }
    }
    /// <summary>
    /// 시점 변경에 따른 요소들 끄기
    /// </summary>
    public void enableActiveCamChangeBefore()
    {
        // Index 0, 1, 2 and 3 select camAngle_0, camAngle_90, camAngle_180 and camAngle_270; any
        // other value changes nothing. Because the index is read now, calling this after it has
        // changed applies the new angle's Out lists.
        switch (FollowCam.instens.camRoatateNum)
        {
            // On is applied before Off, so an object named in both Out lists ends up disabled.
            case 0:
                camChangActionsOn(camChangeEnables.camAngle_0.angle_Out_On);
                camChangActionsOff(camChangeEnables.camAngle_0.angle_Out_Off);
                // outAction runs only after both lists have been applied, so it sees the toggled
                // state.
                camChangeEnables.camAngle_0.outAction();
                break;
            case 1:
                camChangActionsOn(camChangeEnables.camAngle_90.angle_Out_On);
                camChangActionsOff(camChangeEnables.camAngle_90.angle_Out_Off);
                camChangeEnables.camAngle_90.outAction();
                break;
            case 2:
                camChangActionsOn(camChangeEnables.camAngle_180.angle_Out_On);
                camChangActionsOff(camChangeEnables.camAngle_180.angle_Out_Off);
                camChangeEnables.camAngle_180.outAction();
                break;
            case 3:
                camChangActionsOn(camChangeEnables.camAngle_270.angle_Out_On);
                camChangActionsOff(camChangeEnables.camAngle_270.angle_Out_Off);
                camChangeEnables.camAngle_270.outAction();
                break;
        }
    }
    /// <summary>
    /// 시점 변경에 따른 요소들 끄기
    /// </summary>
    public void enableActiveCamChangeAfter()
    {
        // Same index-to-angle mapping as the method above, but with the In lists and inAction; any
        // index outside 0 to 3 leaves everything untouched.
        switch (FollowCam.instens.camRoatateNum)
        {
            // As above, an entry in both In lists ends disabled, because Off runs second.
            case 0:
                camChangActionsOn(camChangeEnables.camAngle_0.angle_In_On);
                camChangActionsOff(camChangeEnables.camAngle_0.angle_In_Off);
                camChangeEnables.camAngle_0.inAction();
                break;
            case 1:
                camChangActionsOn(camChangeEnables.camAngle_90.angle_In_On);
                camChangActionsOff(camChangeEnables.camAngle_90.angle_In_Off);
                camChangeEnables.camAngle_90.inAction();
                break;
            case 2:
                camChangActionsOn(camChangeEnables.camAngle_180.angle_In_On);
                camChangActionsOff(camChangeEnables.camAngle_180.angle_In_Off);
                camChangeEnables.camAngle_180.inAction();
                break;
            case 3:
                camChangActionsOn(camChangeEnables.camAngle_270.angle_In_On);
                camChangActionsOff(camChangeEnables.camAngle_270.angle_In_Off);
                camChangeEnables.camAngle_270.inAction();
                break;
        }
    }
    /// <summary>
    /// Enables four groups in turn: activeObj through SetActive(true) on each item's GameObject,
    /// then the enabled flag of each collider, mesh collider and mesh renderer.
    /// </summary>
    private void camChangActionsOn(enableObjects camAngleIn)
    {
        foreach (var item in camAngleIn.activeObj)
        {
            item.gameObject.SetActive(true);
        }
        foreach (var item in camAngleIn.colliderObj)
        {
            item.enabled = (true);
        }
        foreach (var item in camAngleIn.meshColliderObj)
        {
            item.enabled = (true);
        }
        foreach (var item in camAngleIn.meshRendererObj)
        {
            item.enabled = (true);
        }
    }
    /// <summary>
    /// Mirror of camChangActionsOn with false. For colliders and renderers only the component's
    /// enabled flag changes, so their GameObjects stay active and other components on them keep
    /// running.
    /// </summary>
    private void camChangActionsOff(enableObjects camAngleIn)
    {
        foreach (var item in camAngleIn.activeObj)
        {
            item.gameObject.SetActive(false);
        }
        foreach (var item in camAngleIn.colliderObj)
        {
            item.enabled = (false);
        }
        foreach (var item in camAngleIn.meshColliderObj)
        {
            item.enabled = (false);
        }
        foreach (var item in camAngleIn.meshRendererObj)
        {
            item.enabled = (false);
        }
    }
    /// <summary>
    /// 특정 이벤트 호출
    /// </summary>
    /// <param name="kind"></param>
    public void actionCall(GimmickActionType kind)
    {
        // Maps each of the nine slot types to its runner; none only logs. An unlisted value falls
        // through without a log, unlike in changeAction.
        switch (kind)
        {
            case GimmickActionType.gimmickActiveOff:
                gimmickActiveOff();
                break;
            case GimmickActionType.gimmickActiveOn:
                gimmickActiveOn();
                break;
            case GimmickActionType.camRotate:
                camRotate();
                break;
            case GimmickActionType.gimmickAction:
                gimmickAction();
                break;
            case GimmickActionType.gimmickEnd:
                gimmickEnd();
                break;
            case GimmickActionType.gimmickLookOn:
                gimmickLookOn();
                break;
            case GimmickActionType.gimmickReady:
                gimmickReady();
                break;
            case GimmickActionType.gimmickSelectOff:
                gimmickSelectOff();
                break;
            case GimmickActionType.gimmickSelectOn:
                gimmickSelectOn();
                break;
            case GimmickActionType.none:
                Debug.Log("호출할 대상을 선택해야합니다.");
                break;
        }
    }
    /// <summary>
    /// OnAction 실행
    /// </summary>
    public void gimmickActiveOn()
    {
        // Each runner calls action() only when its slot is assigned, so firing an event whose slot
        // was left empty does nothing and logs nothing.
        if (eventActionSet.activeOn != null)
        {
            eventActionSet.activeOn.action();
        }
    }
    /// <summary>
    /// OffAction 실행
    /// </summary>
    public void gimmickActiveOff()
    {
        // Same guard as gimmickActiveOn, for the activeOff slot.
        if (eventActionSet.activeOff != null)
        {
            eventActionSet.activeOff.action();
        }
    }
    /// <summary>
    /// selectOn 실행
    /// </summary>
    public void gimmickSelectOn()
    {
        if (eventActionSet.gimmickSelectOn != null)
        {
            eventActionSet.gimmickSelectOn.action();
        }
    }
    /// <summary>
    /// selectOff 실행
    /// </summary>
    public void gimmickSelectOff()
    {
        if (eventActionSet.gimmickSelectOff != null)
        {
            eventActionSet.gimmickSelectOff.action();
        }
    }
    /// <summary>
    /// Action 실행
    /// </summary>
    public void gimmickAction()
    {
        // Runs the gimmickAction slot; no state in this class changes here, so any effect comes
        // from the ActionEvent itself.
        if (eventActionSet.gimmickAction != null)
        {
            eventActionSet.gimmickAction.action();
        }
    }
    /// <summary>
    /// LookOn 실행
    /// </summary>
    public void gimmickLookOn()
    {
        if (eventActionSet.gimmickLookOn != null)
        {
            eventActionSet.gimmickLookOn.action();
        }
    }
    /// <summary>
    /// Ready 실행
    /// </summary>
    public void gimmickReady()
    {
        if (eventActionSet.gimmickReady != null)
        {
            eventActionSet.gimmickReady.action();
        }
    }
    /// <summary>
    /// End 실행
    /// </summary>
    public void gimmickEnd()
    {
        if (eventActionSet.gimmickEnd != null)
        {
            eventActionSet.gimmickEnd.action();
        }
    }
    /// <summary>
    /// CamRotate 실행
    /// </summary>
    public void camRotate()
    {
        // Runs only the camRotate slot's action; it does not read FollowCam or touch the enable
        // lists, which change only through enableActiveCamChangeBefore and
        // enableActiveCamChangeAfter.
        if (eventActionSet.camRotate != null)
        {
            eventActionSet.camRotate.action();
        }
    }

}
