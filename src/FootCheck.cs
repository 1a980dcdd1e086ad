/*
 * Replays the assigned FMOD event emitter every three seconds, logging each call; the first play
 * comes after the first wait, and no emitter means no loop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FootCheck : MonoBehaviour
{
    public FMODUnity.StudioEventEmitter studio;

    private void Start()
    {
        if (studio != null)
            StartCoroutine(test());
    }

    IEnumerator test()
    {
        while(true)
        {
            yield return new WaitForSeconds(3f);
            Debug.Log("사운드 호출함");
            studio.Play();
        }
    }
}
