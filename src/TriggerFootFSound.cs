/*
 * Plays an FMOD StudioEventEmitter on demand. Start replaces the referenced emitter with the copy
 * that solidTooth.CopyComponent returns for this object and points it at this transform; RunSound
 * or footCall then restart it. In the editor, gizmo drawing keeps studioCONTENT matching the
 * emitter's CONTENT.
 */
using UnityEngine;
using FMODUnity;

public class TriggerFootFSound : MonoBehaviour
{
    [SerializeField]
    StudioEventEmitter studio;

    [SerializeField]
    string studioCONTENT;

    void Start()
    {
        if (studio != null)
        {
            studio = solidTooth.CopyComponent<StudioEventEmitter>(studio, gameObject);
            studio.targetPos = transform;
        }
    }

    public void RunSound()
    {
        footCall();
    }

    public void footCall()
    {
        // Stop then Play restarts the event; the call is skipped when the component is disabled,
        // has no emitter, or the game is not playing.
        if (!this.enabled || studio == null || !Application.isPlaying) return;
        studio.Stop();
        studio.Play();
    }

    private void OnDrawGizmos()
    {
        if (studio != null)
        {
            if (studioCONTENT == null || studioCONTENT.Equals(string.Empty) || !studioCONTENT.Equals(studio.CONTENT))
            {
                studioCONTENT = studio.CONTENT;
            }
        }
    }
}
