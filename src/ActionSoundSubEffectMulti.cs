/*
 * SubEffectMultiCallSet groups several clips with a selection type and rotateCount for one layer,
 * and the action passes each whole set to SoundManagerDummy, then runs the chain after waitAciton
 * seconds.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SubEffectMultiCallSet
{
    public int layer;
    public multiClipType type;
    public int rotateCount;
    public AudioClip[] clips;
    public ChangerFloat changer;
    public bool loop;
    public bool rePlay;
    public bool remove;
}

[AddComponentMenu("ActionSolid/ActionSoundSubEffectMulti")]
public class ActionSoundSubEffectMulti : ActionEvent {

    [SerializeField]
    AudioSource source;

    [SerializeField]
    List<SubEffectMultiCallSet> list;

    [SerializeField, Tooltip("사운드가 끝나고 다음 액션 실행")]
    float waitAciton;

    public override void action()
    {
        // A null list logs and returns without running the chain.
        if (list == null)
        {
            Debug.Log("양심적으로 음악 리스트는 작성해서 와야지 켜주고 뭐하고 디제잉하고 레릿고!");
            return;
        }
        // With a source set, each entry plays on that AudioSource; otherwise the overload without
        // a source is used.
        if (source == null)
        {
            for (int i = 0; i < list.Count; i++)
            {
                SoundManagerDummy.instens.playEffect(list[i].layer, list[i], list[i].changer, list[i].loop, list[i].rePlay, list[i].remove);
            }
        }
        else {
            for (int i = 0; i < list.Count; i++)
            {
                SoundManagerDummy.instens.playEffect(list[i].layer, list[i], list[i].changer, list[i].loop, list[i].rePlay, list[i].remove, source);
            }
        }    
        StartCoroutine(waitAction(waitAciton));
    }
}
