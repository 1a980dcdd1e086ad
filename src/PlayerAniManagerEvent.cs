/*
 * Plays footsteps through an FMOD StudioEventEmitter. Start replaces footEmitter with the result
 * of solidTooth.CopyComponent on this object and points it at this transform. RunSound restarts it
 * on each call. When the object is selected in the editor, the emitter's CONTENT is mirrored into
 * the tag field.
 */
using UnityEngine;

public class PlayerAniManagerEvent : MonoBehaviour
{
    [SerializeField]
    private bool isDebug = false;

    [SerializeField]
    private string tag;

    [SerializeField]
    FMODUnity.StudioEventEmitter footEmitter;
    // Use this for initialization
    void Start()
    {
        footEmitter = solidTooth.CopyComponent<FMODUnity.StudioEventEmitter>(footEmitter,gameObject);
        footEmitter.targetPos = transform;
    }

    /// <summary>
    /// 발소리 호출
    /// </summary>
    public void RunSound()
    {
        // Does nothing outside play mode or without an emitter.
        if (footEmitter == null || !Application.isPlaying) { return; }
        if (isDebug)
        {
            Debug.Log("발소리 호출");
        }
        // Calling Stop before Play restarts the event from its start on every step.
        footEmitter.Stop();
        footEmitter.Play();
    }

    private void OnDrawGizmosSelected()
    {
      
        if (footEmitter != null)
        {
            if (tag == null || !tag.Equals(footEmitter.CONTENT))
            {
                tag = footEmitter.CONTENT;
            }
        }
    }
}
