/*
 * Base for chained gimmick actions: a subclass does its own work in action() and then calls
 * base.action(), which runs the next actions in wn according to nextStyle. none runs the entry at
 * nextNum without moving it, rotation runs it and then steps nextNum with wraparound, recall runs
 * wn[0], all runs each entry in order, and dont runs nothing. reset() restores use state and the
 * index and passes down the whole chain, with isReset stopping repeat visits. The remaining
 * virtual hooks by default return their input unchanged or only log.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class ActionEvent : GameObjectParent, SendVector, MoveRotateGimmick
{
    [SerializeField]
    LogType logType;

    /// <summary>
    /// Next actions to run after this one; null entries are skipped, and a null or empty array runs
    /// nothing.
    /// </summary>
    [SerializeField]
    protected ActionEvent[] wn;

    [SerializeField, Tooltip("다음 액션 실행 방식")]
    protected NextActionStyle nextStyle;

    protected SEventObject baseSObject;

    /// <summary>
    /// This is the index into wn used by the none and rotation styles. Only rotation advances it,
    /// and reset() or a replaced wn sets it back to 0.
    /// </summary>
    [SerializeField, Tooltip("수정 금지\n다음 실행할 NextAction IndexNum")]
    private int nextNum;

    [SerializeField, Tooltip("사용중인지 체크")]
    protected bool isUseCheck;
    [SerializeField]
    protected bool reCall;
    /// <summary>
    /// When set, each run clears reCall and restores isUseCheck, so resetBaseAction keeps taking
    /// its first branch.
    /// </summary>
    [SerializeField]
    protected bool notReCall;
    /// <summary>
    /// Inspector value of isUseCheck captured in Awake, restored by reset and by notReCall runs.
    /// </summary>
    protected bool rememberUseCheck;

    /// <summary>
    /// True until the first run; reset() returns early while it is true, which ends the recursion
    /// in chains that lead back to themselves.
    /// </summary>
    [SerializeField, Tooltip("리셋의 상태 확인")]
    protected bool isReset = true;

    protected void Awake()
    {
        baseSObject = GetComponent<SEventObject>();
        rememberUseCheck = isUseCheck;
    }

    public virtual void actionTarget(Transform target)
    {
        action();
    }

    public virtual void action()
    {
        actionBase();
    }

    public virtual void action<T>(T field, ActionType type)
    {
        action();
    }

    /// <summary>
    /// Runs the chain after the delay through actionBase directly, so a subclass's own action()
    /// work is not repeated.
    /// </summary>
    protected IEnumerator waitAction(float time)
    {
        yield return new WaitForSeconds(time);
        actionBase();
    }

    /// <summary>
    /// 이벤트가 종료되었을때 실행할 액션
    /// 액션 타입 확인하고 실행
    /// </summary>
    private void actionBase()
    {
        // Marks this action as run, so a later reset() is not skipped.
        isReset = false;
        if (notReCall)
        {
            reCall = false;
            isUseCheck = rememberUseCheck;
        }
        if (wn != null && wn.Length > 0)
        {
            switch (nextStyle)
            {
                case NextActionStyle.none:
                    if (wn[nextNum] != null)
                    {
                        wn[nextNum].action();
                    }
                    break;
                case NextActionStyle.rotation:
                    if (wn[nextNum] != null)
                    {
                        wn[nextNum].action();
                    }
                    // A next action can reset this one while it runs, setting isReset and nextNum
                    // 0; skipping the step then keeps the rotation at its first entry.
                    if (!isReset)
                    {
                        // With three entries, successive runs use indexes 0, 1, 2, 0.
                        nextNum++;
                        if (nextNum >= wn.Length)
                        {
                            nextNum = 0;
                        }
                    }
                    break;
                case NextActionStyle.recall:
                    if (wn[0] != null)
                    {
                        wn[0].action();
                    }
                    break;
                case NextActionStyle.all:
                    for (int i = 0; i < wn.Length; i++)
                    {
                        if (wn[i] != null)
                        {
                            wn[i].action();
                        }
                    }
                    break;
                case NextActionStyle.dont:
                    Debug.Log("다음 액션을 사용하지 않습니다");
                    break;
            }
        }
    }

    /// <summary>
    /// Reruns the chain only for rotation and recall styles and does nothing for the others; reCall
    /// is cleared so the next resetBaseAction starts a new cycle.
    /// </summary>
    protected void reCallnextAction()
    {

        isReset = false;
        if (nextStyle == NextActionStyle.rotation || nextStyle == NextActionStyle.recall)
        {
            reCall = false;
            actionBase();
        }
    }

    public virtual void reset()
    {
        // Already reset: returning here keeps chains that loop back from recursing forever.
        if (isReset) { return; }
        isUseCheck = rememberUseCheck;
        isReset = true;
        reCall = false;
        nextNum = 0;
        if (wn != null)
        {
            for (int i = 0; i < wn.Length; i++)
            {
                if (wn[i] != null)
                {
                    wn[i].reset();
                }
            }
        }
    }

    public virtual void targetChange(Transform target)
    {
        Debug.Log("이 액션은 타겟 변동이 없습니다");
    }

    public virtual void playerChange(Transform target)
    {
        Debug.Log("이 액션은 타겟 변동이 없습니다");
    }

    public int getNextActionCount()
    {
        if (wn != null)
        {
            return wn.Length;
        }
        else
        {
            return 0;
        } 
    }

    /// <summary>
    /// Swaps the whole next-action array and restarts rotation at its first entry.
    /// </summary>
    public void changeNextAction(ActionEvent[] changeActions)
    {
        wn = changeActions;
        nextNum = 0;
    }

    /// <summary>
    /// The tag is ignored; the chain becomes the single given action.
    /// </summary>
    public override void changeAction(string tag, ActionEvent action)
    {
        wn = new ActionEvent[1];
        wn[0] = action;
        nextNum = 0;
    }

    /// <summary>
    /// Default leaves the joystick state unchanged.
    /// </summary>
    public virtual JoyState inputJoyBtn(BtnType btn, JoyState nowJoyState, Transform option)
    {
        return nowJoyState;
    }

    public virtual Vector3 setVector3(Vector3 value)
    {
        return value;
    }

    /// <summary>
    /// The position, focus-out and stop hooks only log by default.
    /// </summary>
    public virtual void startPos(Vector3 startPos)
    {
        Debug.Log(CONTENTS + " : 설정되어잇는 액션이없습니다 : " + gameObject.name);
    }

    public virtual void ingPos(Vector3 ingPos)
    {
        Debug.Log(CONTENTS + " : 설정되어잇는 액션이없습니다 : " + gameObject.name);
    }

    public virtual void endPos(Vector3 endPos)
    {
        Debug.Log(CONTENTS + " : 설정되어잇는 액션이없습니다 : " + gameObject.name);
    }

    public virtual void focusOutAction()
    {
        Debug.Log(CONTENTS + " : 설정되어잇는 액션이없습니다 : " + gameObject.name);
    }

    public virtual void actionStop()
    {
        Debug.Log(CONTENTS + " : 설정되어잇는 액션이없습니다 : " + gameObject.name);
    }

    /// <summary>
    /// Alternates on reCall: the first call marks use, sets reCall and runs the chain; the next
    /// clears isUseCheck and, for rotation or recall styles, reruns the chain and clears reCall, so
    /// the cycle repeats. With notReCall set, actionBase clears reCall itself, so each call takes
    /// the first branch.
    /// </summary>
    public void resetBaseAction()
    {
        if (!reCall)
        {
            reCall = true;
            isUseCheck = true;
            actionBase();
        }
        else
        {
            isUseCheck = false;
            reCallnextAction();
        }
    }
}
