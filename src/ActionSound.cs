/*
 * Plays an effect clip through SoundManagerDummy when that instance exists and runs the chain
 * either at once or after the clip's length.
 */
using UnityEngine;

[AddComponentMenu("ActionSolid/ActionSound")]
public class ActionSound : ActionEvent
{
    [SerializeField]
    AudioClip clip;

    [SerializeField]
    ChangerFloat changer;

    [SerializeField]
    bool loop;
    
    [SerializeField]
    bool rePlay;

    [SerializeField, Tooltip("사운드가 끝나고 다음 액션 실행")]
    bool waitAciton;

    private void Start()
    {
        base.Start();
    }

    public override void action()
    {
        if (SoundManagerDummy.instens != null)
        {
            SoundManagerDummy.instens.playEffect(clip, changer, loop, rePlay);
        }
        if (waitAciton)
        {
            // Reads clip.length even when no sound manager exists, so waitAciton needs a clip set.
            StartCoroutine(waitAction(clip.length));
        }
        else {
            base.action();
        }
    }
}
