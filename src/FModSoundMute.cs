/*
 * Gathers FMOD StudioEventEmitter components from the objects in targetList and mutes or unmutes
 * them by sound type. init, through firstSetting, rebuilds fmodEmitterList. Each mute method only
 * walks that list, so an emitter is affected only after firstSetting has collected it.
 */
using FMODUnity;
using System.Collections.Generic;
using UnityEngine;

public class FModSoundMute : MonoBehaviour, I_Init
{
    [SerializeField] bool isFirstSetting;

                                         
    [SerializeField] List<Transform> targetList = new List<Transform>();    //사운드들이 붙어있는 오브젝트 모아두는 곳
    [SerializeField] List<StudioEventEmitter> fmodEmitterList = new List<StudioEventEmitter>();


    public void init()
    {
        firstSetting();
    }

    public void firstSetting() 
    {
        isFirstSetting = true;

        // Cleared first so that repeated calls do not append the same emitters twice.
        fmodEmitterList.Clear();
    

        for(int i = 0; i < targetList.Count; i++)
        {
            solidTooth.getChildsComponent<StudioEventEmitter>(targetList[i], fmodEmitterList);
        }


        
    }

    public void EffectMuteOn()
    {
        for (int i = 0; i < fmodEmitterList.Count; i++)
        {
            if(fmodEmitterList[i].soundType == FMODSoundType.Effect)
            {
                 fmodEmitterList[i].isMute = true;     
                 fmodEmitterList[i].Stop();
            }
        }
    }

    public void EffectMuteOff()
    {
        for (int i = 0; i < fmodEmitterList.Count; i++)
        {
            if (fmodEmitterList[i].soundType == FMODSoundType.Effect)
            {               
                // Unmuting restores the shared StudioEventEmitter.isEffect flag instead of forcing
                // false, and the emitter is stopped; effect emitters are not restarted here.
                fmodEmitterList[i].isMute = StudioEventEmitter.isEffect;
                fmodEmitterList[i].Stop();
            }
        }
    }

    public void BGMMuteOn()
    {
        for (int i = 0; i < fmodEmitterList.Count; i++)
        {
            if (fmodEmitterList[i].soundType == FMODSoundType.BGM)
            {
                fmodEmitterList[i].isMute = true;
                fmodEmitterList[i].Stop();

            }
        }
    }

    public void BGMMuteOff()
    {
        for (int i = 0; i < fmodEmitterList.Count; i++)
        {
            if (fmodEmitterList[i].soundType == FMODSoundType.BGM)
            {                
                fmodEmitterList[i].isMute = StudioEventEmitter.isMusic;
                // Unlike effects, background music is restarted with Play after its mute flag is
                // restored from StudioEventEmitter.isMusic.
                fmodEmitterList[i].Play();
            }
        }
    }
}
