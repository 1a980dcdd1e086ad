/*
 * Runs a list of ActionEvents, each after its own delay, either when action() is called or
 * automatically at the lifecycle point chosen by checkFun. action() starts one coroutine per
 * entry, each counting scaled or unscaled time. It then calls base.action() immediately, without
 * waiting for the delays. setBalanceDelay, getListCount and gatListValue read and change the
 * delays by index. The disable trigger calls every entry at once with no delay, and it is skipped
 * while the application quits.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using System;

[AddComponentMenu("ActionSolid/ActionAutoCall")]
public class ActionAutoCall : ActionEvent , BalaceListDelay
{
    [SerializeField] private List<ActionDelayCallSet> actionList;
    [SerializeField] private bool isRealTime;
    [SerializeField] private CheckFun checkFun;
    [Serializable]
    public class ActionDelayCallSet
    {
        public ActionEvent action;
        public float delayTime;
    }
    /// <summary>
    /// Set in OnApplicationQuit, so the OnDisable calls that happen during shutdown do not fire the
    /// list.
    /// </summary>
    bool isQuit = false;

    void Awake()
    {
        if (Application.isPlaying)
        {
            if (checkFun == CheckFun.awake)
            {
                action();
            }
        }
    }

    void Start()
    {
        if (Application.isPlaying)
        {
            if (checkFun == CheckFun.start)
            {
                action();
            }
        }
    }
    private void OnEnable()
    {
        if (Application.isPlaying)
        {
            if (checkFun == CheckFun.enable)
            {
                action();
            }
        }
    }
    void OnApplicationQuit()
    {
        isQuit = true;
    }


    private void OnDisable()
    {
        if (Application.isPlaying)
        {
            if (checkFun == CheckFun.disable && !isQuit)
            {
                // On this path the delays are ignored and base.action() is not called.
                for (int i = 0; i < actionList.Count; i++)
                {
                    actionList[i].action.action();
                }
            }
        }
    }

    private void OnDestroy()
    {
        if (Application.isPlaying)
        {
            if (checkFun == CheckFun.destroy)
            {

            }
        }
    }

    public override void action()
    {
        for (int i = 0; i < actionList.Count; i++)
        {
            // All coroutines start in the same frame, so each delay is measured from this call,
            // not from the previous entry. For example, delays of 1 and 2 fire at about 1 s and 2
            // s, not at 3 s.
            StartCoroutine(actionAutoCall(actionList[i].delayTime, actionList[i].action)); 
        }
        base.action();
    }

    IEnumerator actionAutoCall(float delayTime, ActionEvent action)
    {
        float timeTemp = 0;
        bool isAction = true;
 
        while (isAction)
        {
            // One frame passes before any time is added, and the comparison is strict. So even a
            // delay of 0 fires only after at least one frame.
            yield return solidTooth.WaitFrame;

            // Unscaled time keeps counting while Time.timeScale is 0.
            timeTemp += isRealTime ? Time.unscaledDeltaTime : Time.deltaTime;

            if (timeTemp > delayTime)
            {
                action.action();
                isAction = false;
                break;
            }
        }
    }

    public void setBalanceDelay(int index, float delay)
    {
        // A negative index or delay is rejected with a log message; an index past the end is
        // ignored silently.
        if (index<0 || delay <0)
        {
            Debug.LogFormat(" 인덱스 {0}  시간 {1}   확인하세요", index, delay);
            return;
        }

        if (actionList != null && actionList.Count > index && actionList[index] != null)
        {
            actionList[index].delayTime = delay;
        }
    }
    public int getListCount()
    {
        return actionList != null ? actionList.Count : 0;
    }
    /// <summary>
    /// The index must lie between 0 and getListCount() - 1.
    /// </summary>
    public float gatListValue(int index)
    {
        return actionList[index].delayTime;
    }
}
