/*
 * Counts overlapping entries for each GameObject. enterAction runs when an object's count goes
 * from 0 to 1, and exitAction when it returns to 0. The player can also be admitted on its first
 * entry when isPlayerTarget is set.
 */
using System.Collections.Generic;
using UnityEngine;

public class EventTriggerMulti : MonoBehaviour
{
    [SerializeField] private GameObject[] targets;
    [SerializeField] private bool isPlayerTarget; //Enter 플레이어일때만
    [SerializeField] private ActionEvent enterAction;
    [SerializeField] private ActionEvent exitAction;
    Dictionary<GameObject, int> checkCount = new Dictionary<GameObject, int>();


    private void Awake()
    {
        for(int a = 0; a < targets.Length; a++)
        {
            // Dictionary.Add throws on a repeated GameObject, so each object may appear in targets
            // only once.
            checkCount.Add(targets[a], 0);
        }
    }

    public void OnTriggerEnter(Collider other)
    {
        GameObject o = other.gameObject;

        if(checkCount.ContainsKey(o))
        {
            // Example: two enters bring the count to 2 and fire once; the first exit drops it to
            // 1, and the second drops it to 0 and fires exitAction.
            checkCount[o] += 1;
            if(checkCount[o] == 1)
            {
                enterAction.actionTarget(other.transform);
            }
        }
        else if(isPlayerTarget && other.transform == GameManager.instens.getPlayerTran())
        {
            // The player is registered on its first entry and runs the enter action like a listed
            // target; its later exits and re-entries run actions too.
            checkCount.Add(o, 1);
            enterAction.actionTarget(other.transform);
        }
    }

    public void OnTriggerExit(Collider other)
    {
        GameObject o = other.gameObject;

        if (checkCount.ContainsKey(o))
        {
            // This guard keeps a count from going below zero when an exit arrives without a
            // counted enter.
            if(checkCount[o] > 0)
            {
                checkCount[o] -= 1;

                if (checkCount[o] == 0)
                {
                    exitAction.actionTarget(other.transform);
                }
            }
        }
    }
}
