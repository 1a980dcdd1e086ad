using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using DG.Tweening;

/// <summary>
/// Audio controller for BGM, one main Effect source and layered sub sounds keyed by int layer. The
/// static instens is overwritten by whichever instance runs Awake last.
/// </summary>
public class SoundManagerDummy : GameObjectParent
{
    /// <summary>
    /// 사운드 매니저 인스턴스 
    /// </summary>
    public static SoundManagerDummy instens;
    /// <summary>
    /// 서브사운드 저장 효과음
    /// </summary>
    [System.Serializable]
    class SubEffectSet
    {
        /// <summary>
        /// Not read or written anywhere in this class. Per-layer state is tracked by the dictionary
        /// entry and its source alone.
        /// </summary>
        public bool isChange = false;
        public AudioSource source;

        public SubEffectSet(AudioSource source)
        {
            this.source = source;
        }
    }
    /// <summary>
    /// 사운드 설정
    /// </summary>
    [SerializeField] private bool isMute = false;
    /// <summary>
    /// 배경음악 사운드 
    /// </summary>
    [SerializeField] private AudioClip clipBGM;
    /// <summary>
    /// 배경음악 증감 설정
    /// </summary>
    [SerializeField] private ChangerFloat changeBGM_UP;
    /// <summary>
    /// 배경음악 스피커
    /// </summary>
    [SerializeField] private AudioSource BGM;
    /// <summary>
    /// 효과음 사운드
    /// </summary>
    [SerializeField] private AudioClip clipEffect;
    /// <summary>
    /// 효과음 사운드 변경 설정
    /// </summary>
    [SerializeField] private ChangerFloat changeEffect;
    /// <summary>
    /// 효과음 스피커 
    /// </summary>
    [SerializeField] private AudioSource Effect;
    /// <summary>
    /// 배경, 효과음 사운드 체크 할 음역대
    /// </summary>
    [SerializeField] private List<SoundType> isChange = new List<SoundType>();
    /// <summary>
    /// 서브사운드 저장 할 클래스
    /// </summary>
    private Dictionary<int, SubEffectSet> subSounds = new Dictionary<int, SubEffectSet>();


    void Awake()
    {
        instens = this;

        // With isMute set nothing is created, so BGM and Effect stay null unless assigned in the
        // inspector. Every public method checks isMute first for this reason.
        if (isMute) // 설정에 따른 동작변경을 시행함. editor에서 on/off
        {
            return;
        }

        if (BGM == null)
        {
            BGM = gameObject.AddComponent<AudioSource>();
            BGM.clip = clipBGM;
            BGM.loop = true;
            // Created sources start silent and stopped. Volume only rises through a soundUP fade.
            firstSetting(BGM); // 기본 설정
        }

        if (Effect == null)
        {
            Effect = gameObject.AddComponent<AudioSource>();
            Effect.loop = false;
            firstSetting(Effect); // 기본 설정 
        }
    }
    /// <summary>
    /// 사운드 음역대 기본 설정
    /// </summary>
    /// <param name="source"></param>
    private void firstSetting(AudioSource source)
    {
        if (isMute)
        {
            return;
        }

        source.playOnAwake = false;
        source.volume = 0;
        source.Stop();
    }
    /// <summary>
    /// 배경음악 재생 함수
    /// </summary>
    public void playBGM()
    {
        if (isMute)
        {
            return;
        }
        Debug.Log("배경음악 시작합니다");
        // A second call during the BGM fade-in is ignored. Once the fade finishes, calling again
        // restarts BGM from the beginning.
        if (isChange.IndexOf(SoundType.BGM) == -1)
        {

            isChange.Add(SoundType.BGM);
            BGM.Play();
            StartCoroutine(soundUP(BGM, changeBGM_UP, SoundType.BGM));
        }
    }

    /// <summary>
    /// 이펙트 음악 재생 함수
    /// </summary>
    public void playEffect(AudioClip clip, ChangerFloat changer, bool loop, bool rePlay)
    {
        if (isMute)
        {
            return;
        }
        Debug.Log("이펙트 시작합니다");
        // While Effect is still fading in, a new effect request is dropped, not queued.
        if (isChange.IndexOf(SoundType.Effect) == -1)
        {
            if (rePlay)
            {
                Effect.Stop();
            }
            Effect.clip = clip;
            Effect.loop = loop;
            isChange.Add(SoundType.Effect);
            Effect.Play();
            StartCoroutine(soundUP(Effect, changer, SoundType.Effect));
        }
    }
    /// <summary>
    /// Plays the clips of a multiSet one after another on a single layer, waiting each clip's
    /// length between plays. The first clip creates the layer; the loop ends once the layer has
    /// been removed.
    /// </summary>
    private IEnumerator multiSetRotate(bool random
        , int layer
        , SubEffectMultiCallSet multiSet
        , ChangerFloat changer
        , bool loop
        , bool rePlay
        , bool remove
        , AudioSource audioSource = null)
    {
        int count = 0;
        AudioClip useClip = null;

        if (audioSource != null)
        {
            while (count < multiSet.rotateCount && (count == 0 || subSounds.ContainsKey(layer)))
            {
                if (random)
                {
                    useClip = multiSet.clips[solidTooth.RandomIndex(multiSet.clips.Length)];
                }
                else
                {
                    // Wraps with modulo, as in the branch below.
                    useClip = multiSet.clips[count % multiSet.clips.Length];
                }
                // remove is only passed on from the last clip index onward. Earlier clips keep the
                // layer alive so the next one can reuse it.
                playEffect(layer, useClip, changer, loop, rePlay, count < (multiSet.clips.Length - 1) ? false : remove, audioSource);
                count++;
                yield return new WaitForSeconds(useClip.length);
            }
        }
        else
        {
            while (count < multiSet.rotateCount && (count == 0 || subSounds.ContainsKey(layer)))
            {
                if (random)
                {
                    useClip = multiSet.clips[solidTooth.RandomIndex(multiSet.clips.Length)];
                }
                else
                {
                    // Wraps with modulo. rotateCount 5 over 2 clips plays indices 0,1,0,1,0.
                    useClip = multiSet.clips[(count < multiSet.clips.Length ? count : count % multiSet.clips.Length)];
                }

                playEffect(layer, useClip, changer, loop, rePlay, count < (multiSet.clips.Length - 1) ? false : remove);
                count++;

                yield return new WaitForSeconds(useClip.length);
            }
        }
    }
    /// <summary>
    /// 동시사용 효과음 재생 
    /// </summary>
    /// <param name="layer">레이어</param>
    /// <param name="multiSet">설정</param>
    public void playEffect(int layer, SubEffectMultiCallSet multiSet, ChangerFloat changer, bool loop, bool rePlay, bool remove)
    {
        if (isMute)
        {
            return;
        }
        switch (multiSet.type)
        {
            case multiClipType.None: //None 
                {
                    playEffect(layer, multiSet.clips[0], changer, loop, rePlay, remove);
                }
                break;
            // Each index gets its own layer key, plays its own clip and always auto-removes.
            case multiClipType.All:
                {
                    for (int count = 0; count < multiSet.clips.Length; count++)
                    {
                        playEffect(layer * 100 + count, multiSet.clips[count], changer, loop, rePlay, true);
                    }
                }
                break;
            case multiClipType.Rotate:
                {
                    StartCoroutine(multiSetRotate(false, layer, multiSet, changer, loop, rePlay, remove));
                }
                break;
            case multiClipType.Random:
                {
                    playEffect(layer, multiSet.clips[solidTooth.RandomIndex(multiSet.clips.Length)], changer, loop, rePlay, remove);
                }
                break;
            case multiClipType.RandomRotate:
                {
                    StartCoroutine(multiSetRotate(true, layer, multiSet, changer, loop, rePlay, remove));
                }
                break;
        }
    }
    /// <summary>
    /// 동시사용 효과음 재생 
    /// </summary>
    /// <param name="layer">레이어</param>
    /// <param name="multiSet">설정</param>
    public void playEffect(int layer , SubEffectMultiCallSet multiSet, ChangerFloat changer, bool loop, bool rePlay, bool isStop, AudioSource audioSource)
    {
        if (isMute)
        {
            return;
        }

        switch (multiSet.type)
        {
            case multiClipType.None: //None 
                {
                    playEffect(layer, multiSet.clips[0], changer, loop, rePlay, isStop , audioSource);
                }
                break;
            case multiClipType.All:
                {
                    Debug.Log("오디오소스를 전달하는 방식은 All을 사용할수 없음");
                }
                break;
            case multiClipType.Rotate:
                {
                    StartCoroutine(multiSetRotate(false, layer, multiSet, changer, loop, rePlay, isStop, audioSource));
                }
                break;
            case multiClipType.Random:
                {
                    playEffect(layer, multiSet.clips[solidTooth.RandomIndex(multiSet.clips.Length)], changer, loop, rePlay, isStop , audioSource);
                }
                break;
            case multiClipType.RandomRotate:
                {
                    StartCoroutine(multiSetRotate(true, layer, multiSet, changer, loop, rePlay, isStop, audioSource));
                }
                break;
        }
    }
    /// <summary>
    /// 부가적인 효과음 실행하려고만든 개같은 함수 오디오 3개 멀티로
    /// </summary>
    /// <param name="clip"></param>
    /// <param name="changer"></param>
    /// <param name="loop"></param>
    /// <param name="rePlay">레이어가 겹치는경우 대체로 실행할것인가</param>
    public void playEffect(int layer , AudioClip clip, ChangerFloat changer, bool loop, bool rePlay, bool remove)
    {
        if (isMute)
        {
            return;
        }

        // A new layer gets its own AudioSource on this object. An existing layer is either
        // restarted (rePlay) or the request is rejected.
        if (!subSounds.ContainsKey(layer))
        {
            subSounds.Add(layer, new SubEffectSet(gameObject.AddComponent<AudioSource>()));
            firstSetting(subSounds[layer].source);
        }
        else if (rePlay)
        {
            subSounds[layer].source.Stop();
            // A new entry for the same source, so the last play's removal timer leaves it alone.
            subSounds[layer] = new SubEffectSet(subSounds[layer].source);
        }
        else
        {
            Debug.Log("재상중이던 사운드가 있습니다 이 사운드는 실행할수없습니다.");
            return;
        }
        subSounds[layer].source.loop = loop;
        subSounds[layer].source.clip = clip;
        subSounds[layer].source.Play();
        StartCoroutine(soundUP(subSounds[layer].source, changer, SoundType.SubEffect));

        // Removal waits 0.3 s past the clip length so the tail is not cut off.
        if (remove)
        {
            StartCoroutine(soundRemove(clip.length + 0.3f, layer, subSounds[layer]));
        }
    }

    /// <summary>
    /// 부가적인 효과음 실행하려고만든 개같은 함수 오디오2
    /// </summary>
    /// <param name="clip"></param>
    /// <param name="changer"></param>
    /// <param name="loop"></param>
    /// <param name="rePlay">레이어가 겹치는경우 대체로 실행할것인가</param>
    /// <param name="isStop"> 끝나고 파괴할것인가</param>
    public void playEffect(int layer, AudioClip clip, ChangerFloat changer, bool loop, bool rePlay, bool isStop , AudioSource audioSource)
    {
        if (isMute)
        {
            return;
        }

        // This overload plays on a caller-owned source. If the layer held a different source, one
        // created by this manager is destroyed, and the layer gets a new entry for audioSource.
        if (!subSounds.ContainsKey(layer))
        {
            subSounds.Add(layer, new SubEffectSet(audioSource));
            firstSetting(subSounds[layer].source);
        }
        else
        {
            if(subSounds[layer].source != audioSource)
            {
                if(subSounds[layer].source.gameObject == gameObject)
                {
                    Destroy(subSounds[layer].source);
                }
                subSounds[layer] = new SubEffectSet(audioSource);
            }

            if (rePlay)
            {
                audioSource.Stop();
            }
            else if (audioSource.isPlaying)
            {
                return;
            }
        }

        audioSource.loop = loop;
        audioSource.clip = clip;
        audioSource.Play();
        StartCoroutine(soundUP(audioSource, changer, SoundType.PrivateEffect));

        if (isStop)
        {
            // Caller-owned sources are only stopped, never destroyed or removed from subSounds.
            StartCoroutine(soundRemove(clip.length + 0.3f, audioSource));
        }
    }
    private IEnumerator soundRemove(float time , AudioSource audioSource)
    {
        yield return new WaitForSeconds(time);
        audioSource.Stop();
    }
    /// <summary>
    /// 사운드를 cilp 길이만큼 재생하고 정지
    /// </summary>
    /// <param name="time"></param>
    /// <param name="layer"></param>
    /// <param name="set"></param>
    /// <returns></returns>
    private IEnumerator soundRemove(float time, int layer  ,SubEffectSet set)
    {
        yield return new WaitForSeconds(time);
        // Skips the removal if the layer was replayed or rebound during the wait, so a newer
        // sound on the same layer survives.
        if (subSounds.ContainsKey(layer) && subSounds[layer] == set)
        {
            subSounds.Remove(layer);
            // Only sources created on this GameObject are destroyed. Sources owned by others are
            // left alone.
            if (set.source.gameObject == gameObject)
            {
                Destroy(set.source);
            }
        }
    }
    /// <summary>
    /// 사운드 음량 증감 처리
    /// </summary>
    /// <param name="source"></param>
    /// <param name="changer"></param>
    /// <returns></returns>
    private IEnumerator soundUP(AudioSource source, ChangerFloat changer, SoundType type)
    {
        WaitForEndOfFrame wait = new WaitForEndOfFrame();
        float time = 0;

        while (source != null && source.isActiveAndEnabled && time < changer.time)
        {
            source.volume = changer.changeValue(time);
            time += Time.deltaTime;
            yield return wait;
        }

        if (source)
        {
            source.volume = changer.end;
            if (type != SoundType.SubEffect && type != SoundType.PrivateEffect)
            {
                // Frees the BGM or Effect slot for the next play call. Sub effects never enter
                // isChange.
                isChange.Remove(type); // 해당 음향 변경체크 삭제
            }
        }
    }

    /// <summary>
    /// 플레이 중인 사운드 잠시 정지
    /// </summary>
    public override void timeStop()
    {
        if (isMute)
        {
            return;
        }
        Effect.Pause();
        // Keys are copied first so the loop does not enumerate the dictionary while reading from
        // it.
        int[] keys = new int[subSounds.Keys.Count];
        subSounds.Keys.CopyTo(keys, 0); // 키 값 확인
        for (int i = 0; i < keys.Length; i++)
        {
            subSounds[keys[i]].source.Pause(); // 해당 키값 정지
        }
    }

    /// <summary>
    /// 정지 시킨 사운드 재개
    /// </summary>
    public override void timeStart()
    {
        if (isMute)
        {
            return;
        }
        Effect.UnPause();
        int[] keys = new int[subSounds.Keys.Count];
        subSounds.Keys.CopyTo(keys, 0); // 키 값 확인
        for (int i = 0; i < keys.Length; i++)
        {
            subSounds[keys[i]].source.UnPause(); // 해당 키값 재개
        }
    }
    /// <summary>
    /// 사운드 볼륨 변경 
    /// </summary>
    /// <param name="changer">효과는</param>
    /// <param name="type">어떤 사운드류를 변경할것</param>
    /// <param name="remove">삭제해도 되는데</param>
    /// <param name="layer">though..</param>
    public void soundSizeChanger(ChangerFloat changer, SoundType type, bool remove, int layer = -1)
    {
        if (isMute)
        {
            return;
        }

        switch (type)
        {
            case SoundType.BGM: //배경음악 볼륨
                {
                    StartCoroutine(soundChange(BGM, changer, remove));
                }
                break;
            case SoundType.Effect: // Effect 볼륨
                {
                    StartCoroutine(soundChange(Effect, changer, remove));
                }
                break;
            case SoundType.SubEffect: // SubEffect 볼륨
                {
                    if (subSounds.ContainsKey(layer))
                        StartCoroutine(soundChange(subSounds[layer].source, changer, remove, layer));
                }
                break;
        }
    }

    /// <summary>
    /// 음량 변경 
    /// </summary>
    /// <param name="source"></param>
    /// <param name="changer"></param>
    /// <param name="remove"></param>
    /// <param name="layer">Though..</param>
    /// <returns></returns>
    private IEnumerator soundChange(AudioSource source, ChangerFloat changer, bool remove, int layer = -1)
    {
        float time = 0;
        WaitForEndOfFrame wait = new WaitForEndOfFrame();

        while (time < changer.time)
        {
            source.volume = changer.changeValue(time);
            time += Time.deltaTime;
            yield return wait;
        }
        source.volume = changer.end;

        // Removal needs a real layer. BGM and Effect calls pass -1 and are only faded.
        if (remove && layer != -1 && subSounds.ContainsKey(layer))
        {
            if(subSounds[layer].source.gameObject == gameObject)
            {
                Destroy(source);
            }
            subSounds.Remove(layer);
        }
    }
    /// <summary>
    /// 실행중인 sound 모두 제거
    /// </summary>
    public void soundAllClear()
    {
        if (isMute)
        {
            return;
        }
        Debug.Log("사운드를 전~~~~~~~~~~부 꺼보자");
        // The end value is left at its default, so each source fades over 3 s linearly to whatever
        // ChangerFloat defaults end to.
        ChangerFloat changer = new ChangerFloat();
        changer.start = BGM.volume;
        changer.time = 3;
        changer.useDOTween = true;
        changer.ease = Ease.Linear;

        StartCoroutine(soundChange(BGM, changer, false));

        changer = new ChangerFloat();
        changer.start = Effect.volume;
        changer.time = 3;
        changer.useDOTween = true;
        changer.ease = Ease.Linear;

        StartCoroutine(soundChange(Effect, changer, false));


        int[] keys = new int[subSounds.Keys.Count];
        ChangerFloat[] changers = new ChangerFloat[subSounds.Keys.Count];
        // A source shared by several layers is faded only once. The other layers keep their
        // entries because only the first key gets remove = true.
        List<AudioSource> ignore = new List<AudioSource>(); // 중첩제거 방식이 필요함 
        subSounds.Keys.CopyTo(keys, 0); // 키 값 확인
        for (int i = 0; i < keys.Length; i++)
        {
            if (subSounds[keys[i]].source != null && ignore.Contains(subSounds[keys[i]].source) == false)
            {
                ignore.Add(subSounds[keys[i]].source);
                changers[i] = new ChangerFloat();
                changers[i].start = subSounds[keys[i]].source.volume;
                changers[i].time = 3;
                changers[i].useDOTween = true;
                changers[i].ease = Ease.Linear;

                StartCoroutine(soundChange(subSounds[keys[i]].source, changers[i], true, keys[i])); // 해당 키값 정지
            }
        }
    }
}
