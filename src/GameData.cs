/*
 * Keeps player progress and settings in a ScriptableObject and moves them to and from ES2 storage
 * under the string keys declared below. loadData fills the fields from storage, writing the
 * current values first when the save file is missing. SaveData writes stage progress, language and
 * the two mute flags. firstSetting resets progress for a new player, and the setters change one
 * field and save just that key at once.
 */
using UnityEngine;
using System;

using SolidLibray;

public class GameData : ScriptableObject
{
    public const string fileName = "saveData";

    // 파일
    public const string loginTag = "saveData?tag=login";
    public const string playSceneTag = "saveData?tag=PlayScene";
    public const string playSaveTag = "saveData?tag=SavePoint";
    public const string isPermissionCheck = "saveData?tag=isPermissionCheck";
    public const string isFirstSetting = "saveData?tag=IsFirstSetting";
	public const string oneStageLockOff = "saveData?tag=oneStageLockOff";
	public const string twoStageLockOff = "saveData?tag=twoStageLockOff";
	public const string sectionTime = "saveData?tag=sectionTime";
    public const string buildNum = "saveData?tag=buildNum";
    public const string isReviewCall = "saveData?tag=isReviewCall";
    public const string languageCode = "saveData?tag=languageCode";

    public const string isMusic = "saveData?tag=isMusic";
    public const string isEffect = "saveData?tag=isEffect";
    
    [SerializeField]
    private bool IsFirstSetting;
	public StageNum OneStageLockOff;

	[Space(20)]
	[Header("보안 관련 체크 사항")]
	public int SectionTime;
    public string BuildNum;
    public bool isAccess = false;

	public bool IsReviewCall;

    public StageNum TwoStageLockOff = StageNum.NONE;

    public bool IsMusicMute;
    public bool IsEffectMute;

    [Space(20)]
	[Header("게임 설정 데이터")]
    public Language LanguageCode = Language.ENG;

    [SerializeField]
	private StageNumStringDictionary stageName = new StageNumStringDictionary();

    public void loadData()
    {
        // When the save file is absent, SaveData first writes the current field values under the
        // keys it handles, so the Load calls below have data to read.
        if (!ES2.Exists(fileName))
        {
            Debug.Log("파일이 없어요");
            SaveData();
        }

        // SaveData never writes this key; only firstSetting does. So it is read only when present,
        // and otherwise the serialized value stays.
        if(ES2.Exists(isFirstSetting))
            IsFirstSetting = ES2.Load<bool>(isFirstSetting);
		OneStageLockOff = ES2.Load<StageNum>(oneStageLockOff);
        TwoStageLockOff = ES2.Load<StageNum>(twoStageLockOff);
        LanguageCode = ES2.Load<Language>(languageCode);

        IsMusicMute = ES2.Load<bool>(isMusic);
        IsEffectMute = ES2.Load<bool>(isEffect);
    }

    /// <summary>
    /// 게임 종료 시 저장하는 함수
    /// </summary>
    public void SaveData()
    {
        ES2.Save<StageNum>(OneStageLockOff, oneStageLockOff);
        ES2.Save<StageNum>(TwoStageLockOff, twoStageLockOff);

        ES2.Save<Language>(LanguageCode, languageCode);

        ES2.Save<bool>(IsMusicMute, isMusic);
        ES2.Save<bool>(IsEffectMute, isEffect);
    }

    /// <summary>
    /// 처음 게임 플레이 시 세팅
    /// </summary>
    public void firstSetting()
    {
        ES2.Save<bool>(true, isFirstSetting);
        OneStageLockOff = StageNum.TEMPLE;
        TwoStageLockOff = StageNum.NONE;
        SaveData();
    }

    /// <summary>
    /// Only ever raises the unlocked stage, comparing enum order, and twoPlay chooses the slot. For
    /// example, with OneStageLockOff at TEMPLE, a lower or equal stage changes nothing, while a
    /// higher one is stored and saved at once.
    /// </summary>
    public void setStageNum(StageNum stageNum, bool twoPlay) {
        if (!twoPlay && stageNum > OneStageLockOff)
        {
			OneStageLockOff = stageNum;
            ES2.Save<StageNum>(OneStageLockOff, oneStageLockOff);
        }
        else if (twoPlay && stageNum > TwoStageLockOff)
        {
			TwoStageLockOff = stageNum;
            ES2.Save<StageNum>(TwoStageLockOff, twoStageLockOff);
        }
    }

    /// <summary>
    /// Relies on loadData having read the isFirstSetting key; without it, the serialized flag
    /// decides whether firstSetting resets progress to TEMPLE and NONE.
    /// </summary>
    public void inGameJoin()
    {
        if (!IsFirstSetting)
        {
            IsFirstSetting = true;
            firstSetting();
        }
    }

    public string getStageName(StageNum stageNumber)
    {
        // Returns null for a stage that has no entry in the serialized dictionary.
        return stageName.ContainsKey(stageNumber) ? stageName[stageNumber] : null;
    }

    public void changeLanguage(Language code)
    {
        LanguageCode = code;
        // The value is saved as a Language, the same type loadData reads it back as.
        ES2.Save<Language>(LanguageCode, languageCode);
        switch (code)
        {
            case Language.KOR:
                break;
            case Language.ENG:
                break;
            case Language.CHI_1:
                break;
            case Language.CHI_2:
                break;
        }
    }

    public void setMusic(bool value)
    {
        IsMusicMute = value;
        // The flag is also written to a static field of StudioEventEmitter, so it applies to every
        // emitter, and is then saved under its key immediately.
        FMODUnity.StudioEventEmitter.isMusic = value;
        ES2.Save<bool>(IsMusicMute, isMusic);
    }

    public void setEffect(bool value)
    {
        IsEffectMute = value;
        FMODUnity.StudioEventEmitter.isEffect = value;
        ES2.Save<bool>(IsEffectMute, isEffect);
    }
}

/// <summary>
/// A plain serializable group of font settings, edited in the inspector inside whatever object
/// holds it.
/// </summary>
[System.Serializable]
public class LanguageSetting
{
    [Tooltip("사용하는 폰트")]
    public Font font;

    [Tooltip("폰트 스타일 옵션")]
    public FontStyle fontStyle;

    [Tooltip("폰트비율/사용하지않을지도 모름")]
    public int size = 1;
}
