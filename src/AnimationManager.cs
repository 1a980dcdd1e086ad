/*
 * Routes named tags from outside callers, animation clip events and camera rotation callbacks to
 * the configured ActionAniComponent entries, and drives the Animator, legacy Animation and
 * Renderer found on this object. sendParameter writes one Animator value, and float or speed
 * values can be eased over several frames by coroutines that use the parameter's ChangerFloat.
 * checkAni finds the first action whose tag matches. It can gate that action on Animator parameter
 * values using AND or OR logic, runs it when it is enabled, and disables it afterwards unless it
 * is marked isMany. Awake must run first, because every other method relies on the components it
 * caches.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class AnimationManager : MonoBehaviour, GetPlayerTran, CamRotate {
    private Animator animator = null;
    private Animation animation = null;
    /// <summary>
    /// Assigned in the inspector or, failing that, taken in Awake from the first Renderer in the
    /// children; only the ModelMesh parameter type uses it.
    /// </summary>
    [SerializeField] private Renderer renderer = null;
    [SerializeField][Tooltip("애니메이션을 사용하는 기믹")] private EventObject connectEventObject = null;
    private Transform playerTran = null;
    /// <summary>
    /// checkAni scans this list in order and acts on the first matching tag only, while
    /// changeActionAni rewrites every entry that has that tag.
    /// </summary>
    [SerializeField][Tooltip("현재 도어 애니메이션 액션으로 사용중")] private List<ActionAniComponent> actions = new List<ActionAniComponent>();

    private void Awake() {
        animator = GetComponent<Animator>();
        animation = GetComponent<Animation>();

        if (renderer == null) { renderer = GetComponentInChildren<Renderer>(); }
    }
    public Animator getAnimator() { return animator; }
    /// <summary>
    /// 자신의 오브젝트를 확인후 본인일 때만 애니메이터를 리턴한다.
    /// </summary>
    /// <param name="tran">요청한 트랜스폼</param>
    /// <returns>본인 트랜스폼이 아니면 Null 리턴</returns>
    public Animator getAnimator(Transform tran) {
        // Only a caller that passes this object's own transform gets the Animator back, so a
        // reference to this component alone is not enough.
        if (tran == transform) {
            return animator;
        } else {
            Debug.Log("자신의 정보를 아는 오브젝트만 애니메이터를 리턴해줌");
            return null;
        }
    }
    public void sendAniClip(string aniClipName) {
        // Cross-fades over 0.3 seconds, which needs a legacy Animation component on this object
        // that has a clip with this name.
        animation.CrossFade(aniClipName, 0.3f);
    }

    public void sendParameterFloat(string tag,float value, float dampTime = 1f, float timeScale = 1f) {
        // The damped overload is given timeScale times Time.deltaTime as its time step, so it must
        // be called every frame; at 60 fps with timeScale 2 each step is about 0.033 seconds.
        animator.SetFloat(tag, value, dampTime, timeScale*Time.deltaTime);
    }

    public void sendParameter(AniParameter parameter) {
        
        // With no Animator nothing is applied at all, not even the ModelMesh renderer toggle.
        if(animator == null) { return; }

        AnimatorStateInfo stateinfo = animator.GetCurrentAnimatorStateInfo(0);

        // Before any value is written, a layer 0 state whose normalizedTime is below 0 is
        // re-sought to 0 seconds, and one past its end is pinned to its length, so a
        // normalizedTime of 2.3 on a 3 second state seeks to 3.
        if(stateinfo.normalizedTime < 0) {
            animator.PlayInFixedTime(0, -1, 0f);
        } else if (stateinfo.normalizedTime> 1f) {
            animator.PlayInFixedTime(0, -1, stateinfo.length);
        }

        switch (parameter.type) {
            case ParameterType.Trigger:
                animator.SetTrigger(parameter.name);
                break;
            case ParameterType.Bool:
                animator.SetBool(parameter.name , parameter.valueBool );
                break;
            case ParameterType.Float:
                // A changer with a positive duration eases the value in over time; a zero or
                // negative duration writes valueFloat at once.
                if(parameter.changer.time > 0) {
                    StartCoroutine(setFloatChanger(parameter));
                } else {
                    animator.SetFloat(parameter.name, parameter.valueFloat);
                }
                break;
            case ParameterType.Int:
                animator.SetInteger(parameter.name, parameter.valueInt);
                break;
            case ParameterType.Speed:
                if (parameter.changer.time > 0) {
                    StartCoroutine(setSpeedChanger(parameter));
                } else {
                    animator.speed = parameter.valueFloat;
                }
                break;
            case ParameterType.Time:
                // The seek target is clamped to the current state's length, so a valueFloat of 5
                // on a 3 second state seeks to 3.
                animator.PlayInFixedTime(0,-1,parameter.valueFloat <= stateinfo.length ? parameter.valueFloat : stateinfo.length);
                break;

            case ParameterType.ModelMesh:
                if (renderer) {
                    renderer.enabled = parameter.valueBool;
                }
                break;

            case ParameterType.FloatReversalTime:
                // Stores the reciprocal: a valueFloat of 2 stores 0.5, and 0.25 stores 4.
                animator.SetFloat( parameter.name, 1f / parameter.valueFloat);
                break;
        }
    }
    /// <summary>
    /// Takes the Animator's current value as the start and re-initialises the changer. At the end
    /// of each frame it writes changeValue(time) and then advances time by Time.deltaTime until the
    /// changer's duration has passed.
    /// </summary>
    private IEnumerator setFloatChanger(AniParameter parameter) {
        float time = 0;
        ChangerFloat changer = parameter.changer;
        changer.start = animator.GetFloat(parameter.name);
        changer.reFirstSetting();
        WaitForEndOfFrame wait = new WaitForEndOfFrame();
        while (time < parameter.changer.time) {
            animator.SetFloat(parameter.name, changer.changeValue(time));
            time += Time.deltaTime;
            yield return wait;
        }
        // The last sampled time usually falls short of the duration, so the exact end value is
        // written once the loop finishes.
        animator.SetFloat(parameter.name, changer.end);
        yield break;
    }
    /// <summary>
    /// Unlike the float version, this does not read the current speed into start, so the easing
    /// begins from the changer's configured start value.
    /// </summary>
    private IEnumerator setSpeedChanger(AniParameter parameter) {
        float time = 0;
        ChangerFloat changer = parameter.changer;
        changer.reFirstSetting();
        WaitForEndOfFrame wait = new WaitForEndOfFrame();
        while (time < parameter.changer.time) {
            animator.speed = changer.changeValue(time);
            time += Time.deltaTime;
            yield return wait;
        }
        animator.speed = changer.end;
        yield break;
    }
    public void aniStop() {
        animator.speed = 0;
    }
    /// <summary>
    /// Always restores normal speed 1, no matter what speed was set before aniStop.
    /// </summary>
    public void aniStart() {
        animator.speed = 1;
    }
    public void aniSpeedChange(float speed) {
        animator.speed = speed;
    }

    /// <summary>
    /// 외부에서 해당 매니저를 실행시킬때 사용됨
    /// </summary>
    /// <param name="callName">매니저가 갖고있는 함수중 요청한 함수 태그</param>
    public bool actionCall(string callName) {
        // actionCall and animationStart share the same lookup; they differ only in who calls them.
        return checkAni(callName);
    }

    /// <summary>
    /// 애니메이션 클립에서 Event로 보내진 이벤트태그를 호출한다.
    /// </summary>
    /// <param name="callName">요청한 이벤트태그</param>
    public bool animationStart(string callName) {
        return checkAni(callName);
    }

    /// <summary>
    /// 애니메이션 클립에서 Event로 보내진 이벤트태그를 호출한다.
    /// </summary>
    /// <param name="callName">요청한 이벤트태그</param>
    public bool animationEnd(string callName) {
        Debug.Log("이거 실행돼?"+callName);
        // "MoveLockOff" releases the input lock first and still goes through checkAni, so an
        // action tagged with it also runs.
        switch (callName) {
            case "MoveLockOff":
                MoveLockOff();
                break;
            default:
                break;
        }
        return checkAni(callName);
    }

    public void MoveLockOff() {
        MovePoint.instens.inputLockOff();
    }

    /// <summary>
    /// 애니메이션 클립과 호출을 위한 태그 확인
    /// </summary>
    private bool checkAni(string callName) {

        // Outside play mode, for example while a timeline is previewed in the editor, the call
        // returns false and runs nothing.
        if (!Application.isPlaying) {
            Debug.LogWarning("타임라인 실행중 아님");
            return false;
        }
        // Stays true until a tag matches, and then serves as the "not found" flag in the final
        // check.
        bool checkLoop = true;
        for(int i = 0; i < actions.Count && checkLoop; i++) {
            if (actions[i].tag == callName) {

                checkLoop = false;
                if (actions[i].check) {

                    bool fin = false;
                    // OR mode: the first satisfied parameter runs the action and returns true. If
                    // none is satisfied, or the list is empty, control falls through to the break
                    // and the method still returns true without running anything.
                    if (actions[i].isOr) {
                        fin = false;

                        for (int j = 0; j < actions[i].parameters.Count && !fin; j++) {
                            fin = checkParameter(actions[i].parameters[j]);
                            if (fin) {
                                // isEnable only decides whether the action runs; a disabled entry
                                // that matches still counts as success.
                                if (actions[i].isEnable) {
                                    actions[i].action.action();
                                }
                                if (!actions[i].isMany) {
                                    actions[i].isEnable = false;
                                }
                                return true;
                            }
                        }
                    } else {
                        // AND mode: fin starts true and the loop header evaluates each parameter
                        // after its empty body. With two parameters it checks p0, then p1 only if
                        // p0 passed, and stops at the first failure. An empty list leaves fin
                        // true.
                        fin = true;

                        for (int j = 0; j < actions[i].parameters.Count && fin; fin = checkParameter(actions[i].parameters[j]), j++) {
                            
                        }

                        if (fin) {
                            if (actions[i].isEnable) {
                                actions[i].action.action();
                            }
                            if (!actions[i].isMany) {
                                actions[i].isEnable = false;
                            }
                            return true;
                        } else {
                            Debug.Log("틀린게 나왔어" + callName);
                            return false;
                        }
                    }
                } else {
                    // Without checks, a missing action is logged and the loop is left; the method
                    // still returns true because the tag was found.
                    if (actions[i].action == null) {
                        Debug.Log(gameObject.name + " - 주의 : 애니메이션 매니저의 태그는 있지만 실행할 액션이 없습니다." + callName);
                        break;
                    }
                    if (actions[i].isEnable) {
                        actions[i].action.action();
                    }
                    if (!actions[i].isMany) {
                        actions[i].isEnable = false;
                    }
                }
                break;
            }
        }

        if (checkLoop) {
            Debug.Log(gameObject.name + " - 해당되는 액션이 없어서 실행할수없음 체크바람 : " + callName);
            return false;
        } else {
            return true;
        }
    }

    /// <summary>
    /// Replaces the action on every entry with this tag. changeAction is dereferenced for the log,
    /// so it must not be null.
    /// </summary>
    public void changeActionAni(string callName , ActionEvent changeAction) {

        Debug.Log("액션 체인지하래");
        for (int i = 0; i < actions.Count; i++) {
            if (actions[i].tag == callName) {
                Debug.Log("찾았어 체인지 할께"+changeAction.CONTENTS);
                actions[i].action = changeAction;
            }
        }
    }

    /// <summary>
    /// Floats are compared for exact equality. Trigger reports whether the parameter is
    /// curve-controlled, and any type not listed, such as Speed or Time, fails the check.
    /// </summary>
    private bool checkParameter(AniParameter parameter) {
        switch (parameter.type) {
            case ParameterType.Trigger:
                Debug.Log("트리거는 값 확인을 할수 없습니다" + animator.IsParameterControlledByCurve(parameter.name));
                return animator.IsParameterControlledByCurve(parameter.name);
            case ParameterType.Bool:
                return (animator.GetBool(parameter.name) == parameter.valueBool);
            case ParameterType.Float:
                return (animator.GetFloat(parameter.name) == parameter.valueFloat);
            case ParameterType.Int:
                return (animator.GetInteger(parameter.name) == parameter.valueInt);
        }
        return false;
    }

    /// <summary>
    /// Uses playerTran when it is set; otherwise it asks the connected event object, passing that
    /// object's own transform so its same-caller check passes. Any other caller gets null.
    /// </summary>
    public Transform getPlayerTrans(Transform trans) {

        if (trans == transform) {
            if (playerTran != null) {
                return playerTran.GetComponent<Transform>();
            }
            else if(connectEventObject != null ) {

                return connectEventObject.getPlayerTrans(connectEventObject.transform);
            }
        } else {
            Debug.Log("해당 이벤트 기믹에서 요청한것이 아님");
        }
        return null;
    }

    public void camRotateBefore() {
        checkAni("CamRotateBefore");
    }

    /// <summary>
    /// The "CamRotateAfter" action is skipped when notEndAction is true.
    /// </summary>
    public void camRotateAfter( bool notEndAction) {
        if (!notEndAction) {
            checkAni("CamRotateAfter");
        }
    }

    /// <summary>
    /// The argument is only logged and is not stored in playerTran.
    /// </summary>
    public void setPlayer(Transform playerTran) {
        Debug.Log("얜 플레이어를 알필요가 없어");
    }
}
