/*
 * Plays each listed effect clip on its layer through SoundManagerDummy, on the given AudioSource
 * when one is set, then runs the chain after waitAciton seconds. A mute flag, loaded from ES2 save
 * data by the first instance to wake and shared by all instances, makes each run skip playback and
 * run the chain at once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("ActionSolid/ActionSoundSubEffect")]
public class ActionSoundSubEffect : ActionEvent {

    [System.Serializable]
    class SubEffectCallSet
    {
        public int layer;
        public AudioClip clip;
        public ChangerFloat changer;
        public bool loop;
        public bool rePlay;
        public bool remove;
    }

    [SerializeField]
    AudioSource source;

    [SerializeField]
    List<SubEffectCallSet> list;

    [SerializeField, Tooltip("사운드가 끝나고 다음 액션 실행")]
    float waitAciton;
    
    /// <summary>
    /// Static and loaded only once, so a later change to the saved setting is not seen by these
    /// instances.
    /// </summary>
    static bool isEffectMute = false;

    static bool isFirstSetting;

    private void Awake()
    {
        firstSetting();
    }

    void firstSetting()
    {
        if (!isFirstSetting)
        {
            isFirstSetting = true;
            isEffectMute = ES2.Load<bool>("saveData?tag=isEffect");
        }
    }

    public override void action()
    {
        if (isEffectMute)
        {
            base.action();
            return;
        }
        // Unlike the mute path, a null list returns without running the chain.
        if (list == null)
        {
            Debug.Log("양심적으로 음악 리스트는 작성해서 와야지 켜주고 뭐하고 디제잉하고 레릿고!");
            return;
        }
        // With no sound manager nothing plays, but the chain still runs after the delay.
        if (SoundManagerDummy.instens != null)
        {
            if (source == null)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    SoundManagerDummy.instens.playEffect(list[i].layer, list[i].clip, list[i].changer, list[i].loop, list[i].rePlay, list[i].remove);
                }
            }
            else {
                for (int i = 0; i < list.Count; i++)
                {
                    SoundManagerDummy.instens.playEffect(list[i].layer, list[i].clip, list[i].changer, list[i].loop, list[i].rePlay, list[i].remove, source);
                }
            }
        }
        StartCoroutine(waitAction(waitAciton));
    }
}
