/*
 * Starts a Timeline on a PlayableDirector. It disables a previous director, enables and configures
 * the target one, and runs an optional player setup. It then plays either the given TimelineAsset
 * from time zero or the asset the director already holds. In Manual update mode a coroutine
 * advances the director at each end of frame. The chain continues right after playback starts, not
 * when it ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

[AddComponentMenu("ActionSolid/Call/ActionCallTimeLine")]
public class ActionCallTimeLine : ActionEvent
{
    [SerializeField] private PlayableDirector    director;
    [SerializeField] private TimelineAsset       timelineAsset;
    [SerializeField] private DirectorWrapMode    wrapMode;
    [SerializeField] ActionPlayerTimelineSet    playerSet;

    [SerializeField] PlayableDirector             agoDirector;

    [SerializeField] float speed = 1f;
    [SerializeField] private DirectorUpdateMode  updateMethod = DirectorUpdateMode.GameTime;

    public override void action()
    {
        if (agoDirector != null)
        {
            agoDirector.enabled = false;
        }
        if (director != null)
        {
            if (!director.enabled)
            {
                director.enabled = true;
            }

            // A director that already holds an asset is stopped before the new asset is played on
            // it.
            if (timelineAsset != null && director.playableAsset != null)
            {
                director.Stop();
            }

            director.extrapolationMode = wrapMode;
            director.timeUpdateMode = updateMethod;

            if (playerSet != null)
            {
                playerSet.action();
            }

            if (timelineAsset != null)
            {
                // An initialTime of 0 makes the new asset play from its beginning.
                director.initialTime = 0;
                director.Play(timelineAsset);
            }
            else
            {
                director.Play();
            }

            if (updateMethod == DirectorUpdateMode.Manual)
            {
                StartCoroutine(timelineManualPlay());
            }
        }

        base.action();
    }

    IEnumerator timelineManualPlay()
    {
        WaitForEndOfFrame wait = new WaitForEndOfFrame();
        yield return wait;
        // Advances speed seconds of timeline per second of game time. For example, with speed 2
        // and 0.016 s frames, each step adds 0.032 s. The loop ends when the director is disabled
        // or its time passes the asset's duration, and time is then pinned to the duration.
        while (director.enabled && director.time <= timelineAsset.duration)
        {
            director.time += speed * Time.deltaTime;
            director.Evaluate();
            yield return wait;
        }
        director.time = timelineAsset.duration;
    }
}
