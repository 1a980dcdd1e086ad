/*
 * Starts a coroutine per key transform that polls the distance to its entry's target every frame
 * until it is in range, then runs the entry's action. coroutineList keeps at most one running
 * check per key. action skips keys that already have a check, and reset stops every check and
 * clears the list. keyList is copied from the dictionary once, at Start.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("ActionSolid/Check/ActionCheckRange")]
public class ActionCheckRange : ActionEvent {

    [SerializeField]
    ActionEvent loopAction;

    [Header("Debug")]
    [SerializeField]
    [SolidLibray.SolidName("DebugKey","키값을 보기위한 디버그")]
    Transform[] keyList;

    [SerializeField]
    TransformDisCheckActionDictionary checkList = new TransformDisCheckActionDictionary();

    System.Collections.Generic.Dictionary<Transform, Coroutine> coroutineList = new System.Collections.Generic.Dictionary<Transform, Coroutine>();
    void Start()
    {
        keyList = new Transform[checkList.Keys.Count];
        checkList.Keys.CopyTo(keyList, 0);
        base.Start();
    }

    public override void action()
    {
        for (int i = 0; i < keyList.Length; i++)
        {
            if (checkList[keyList[i]].isEnable && !coroutineList.ContainsKey(keyList[i]))
            {
                // The key is reserved before starting, because StartCoroutine runs the body up to
                // its first yield immediately. A target already in range completes and removes its
                // key inside that call, so the ContainsKey check keeps a finished coroutine from
                // being stored.
                coroutineList.Add(keyList[i], null);
                Coroutine started = StartCoroutine(checkRange(keyList[i], checkList[keyList[i]]));
                if (coroutineList.ContainsKey(keyList[i]))
                    coroutineList[keyList[i]] = started;
            }
            else if (checkList[keyList[i]].isEnable)
            {
                Debug.Log("코루틴이 있습니다" + checkList[keyList[i]].tag);
            }
        }
        base.action();
    }

    public void coroutineReset()
    {
        Transform[] list = new Transform[coroutineList.Keys.Count];
        coroutineList.Keys.CopyTo(list, 0);
        for (int i = 0; i < list.Length; i++)
        {
            // Keys still holding null have no coroutine handle to stop.
            if (coroutineList[list[i]] != null)
                StopCoroutine(coroutineList[list[i]]);
        }
        coroutineList.Clear();
    }

    public override void reset()
    {
        coroutineReset();
        base.reset();
    }

    IEnumerator checkRange(Transform target, DisCheckAction disChecker)
    {
        float dis = Vector3.Distance(target.position, disChecker.target.position);
        WaitForEndOfFrame wait = new WaitForEndOfFrame();
        // While out of range, loopAction runs once per frame and the distance is measured again
        // after each end-of-frame wait.
        while (!solidTooth.checkRange(disChecker.checkType,dis, disChecker.range, disChecker.rangeMin) )
        {
            if(loopAction != null)
                loopAction.action();
            yield return wait;
            dis = Vector3.Distance(target.position, disChecker.target.position);
            Debug.Log(disChecker.Content + " CheckRange의 dis 값" + dis);
        }
        // One-shot entries disable themselves here, so later action calls no longer start them.
        disChecker.isEnable = disChecker.isMany;

        disChecker.action.action();
        if (coroutineList.ContainsKey(target))
        {
            coroutineList.Remove(target);
            Debug.Log("코루틴 리스트에서 제거" + disChecker.tag);
        }
        yield return wait;
    }
}
