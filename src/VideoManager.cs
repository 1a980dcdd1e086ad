/*
 * Plays the assigned VideoPlayer after startDelayTime, then fires actionEnd once the clip length
 * plus endDelayTime has passed; e.g. a 1 s delay, 10 s clip and 2 s end delay fire it at about 13
 * s.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Video;

public class VideoManager : MonoBehaviour
{
    [SerializeField] private VideoPlayer video;

    [SerializeField] private float startDelayTime;
    [SerializeField] private float endDelayTime;

    [SerializeField] private ActionEvent actionEnd;

    private void Start()
    {
        StartCoroutine(videoPlayerAction());
    }

    private IEnumerator videoPlayerAction()
    {
        yield return new WaitForSeconds(startDelayTime);

        video.Play();

        yield return new WaitForSeconds((float)video.clip.length + endDelayTime);
        if (actionEnd)
            actionEnd.action();
    }
}
