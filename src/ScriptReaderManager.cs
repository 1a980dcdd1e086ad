/*
 * Reads dialogue for the shared static language and stage. init maps each TADScriptData's language
 * name to its list index, takes that asset's ScriptDataSet for the stage, and copies the section
 * keys into sectionCode. readClickScript walks the sections in order: sectionReadNum picks the
 * section and scriptReadNum picks an scode in it. readScodeScript then fetches the text and
 * advances those cursors through nextReadSetting, and the changeText coroutine hides the previous
 * UI set and shows the new one. isReading rejects clicks until that coroutine ends, and init (run
 * from Awake) must come first because useScript and sectionCode are built there.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 씬 내부에서 스트립트 읽어주는 친구 
/// </summary>
public class ScriptReaderManager : MonoBehaviour
{
    /// <summary>
    /// Static, so every manager shares the language and stage; their ToString names are the keys
    /// into languageZipNum and stageScriptZip.
    /// </summary>
    public static LanguageKind languageEnum;
    public static StageKind stageEnum;
    //찾기 시간 단축을 위한 
    [SerializeField]
    public StringUISetDictionary uiTag;

    //언어에 따른 스크립트 파일을 성정합니다.
    [SerializeField]
    private List<TADScriptData> languageScriptZip;

    /// <summary>
    /// Maps a section code to its ordered scode list; readClickScript reads entry scriptReadNum of
    /// the list for section sectionReadNum.
    /// </summary>
    [SerializeField]
    private StringLIstStringDictionary sectionScodeRead;

    //읽기 시작할 데이터 
    [SerializeField]
    private ScriptDataSet useScript;

    //초기화 체크
    private bool isInit = false;
    //읽어줄 스트링
    private string scriptContext;
    //읽기 텍스트 진행하는 코루틴
    private Coroutine readCoroutine;

    /// <summary>
    /// The set shown last and the set about to be shown; changeText runs the outro on the first and
    /// the intro on the second, then the second becomes the first.
    /// </summary>
    private ScodeSet beforeScodeSet;
    private ScodeSet afterScodeSet;

    //섹션 관리가 
    [Header("섹션에 따른 대화 진행")]
    [SerializeField]
    private string[] sectionCode;
    [SerializeField]
    public int sectionReadNum = 0;
    //섹션별 출력 갯수
    [SerializeField]
    private int scriptReadNum = 0;
    /// <summary>
    /// Index into a multi-line ScodeSet's scripts; each readScodeScript call shows one entry, and
    /// nextReadSetting resets it to 0 once the last entry has been shown.
    /// </summary>
    [SerializeField]
    private int scriptsCount = 0;

    /// <summary>
    /// 언어가 설정되어서 새 스크립트 파일을 변경한 것인지 체크 섹션별 읽기에서 초기값이 잡히지 않을 경우 대비 
    /// </summary>
    private bool isReading = false;

    //테스트 용 텍스트UI 강제 할당
    public Text testUI;
    public int testNum = 1;


    /// <summary>
    /// Language name to index in languageScriptZip, filled by init.
    /// </summary>
    private Dictionary<string, int> languageZipNum = new Dictionary<string, int>();
    /// <summary>
    /// 스크립트 리더 준비가 되었는지 체크
    /// </summary>
    public void Awake()
    {
        init();
    }

    public void init()
    {
        //스크립트 리스트 값 초기화
        isInit = true;
        if (languageZipNum == null)
        {
            //작은 크기의 초기값 잡기 
            languageZipNum = new Dictionary<string, int>();
        }
        if (languageScriptZip != null && languageScriptZip.Count > 0)
        {
            for (int i = 0; i < languageScriptZip.Count; i++)
            {
                // A null entry ends init at once, leaving useScript and sectionCode unset.
                if (languageScriptZip[i] == null)//스크립터블 오브젝트
                {
                    Debug.Log("스크립테이블이 없습니다 확인해주세요");
                    return;
                }
                // Dictionary.Add throws if two assets carry the same language name.
                languageZipNum.Add(languageScriptZip[i].language, i);
            }
            // Picks the asset for languageEnum, lets it build its stage index, then takes the set
            // for stageEnum; a name missing from either dictionary throws KeyNotFoundException.
            useScript = languageScriptZip[languageZipNum[languageEnum.ToString()]].init().stageScriptZip[ScriptReaderManager.stageEnum.ToString()];
            useScript.init();
            // sectionCode holds the keys in the dictionary's enumeration order, and
            // nextReadSetting and sectionChange(int) treat that order as the section order.
            sectionCode = new string[sectionScodeRead.Keys.Count];
            //ScriptDataSet 순서대로 섹션을 읽어낸다는 가정(해쉬 검색 시간을 줄이기 위해)
            sectionScodeRead.Keys.CopyTo(sectionCode, 0);
        }
        else
        {
            Debug.Log("대사 목록이 없습니다 확인해주세요");
        }
    }
    public void setLanguageKind(LanguageKind kind)
    {
        languageEnum=kind;
        // Before init the value is only stored, and init picks it up later.
        if(isInit)useScriptInit();
    }
    public void setStageKind(StageKind kind)
    {
        stageEnum=kind;
        if(isInit)useScriptInit();
    }
    /// <summary>
    /// 코드에 따른 스크립트 실행 
    /// </summary>
    /// <param name="sCode"></param>
    public void readScodeScript(string sCode)
    {
        // The static stage can be changed without setStageKind, so it is compared again on every
        // read.
        if (ScriptReaderManager.stageEnum.ToString() != useScript.stage) {
            Debug.Log("스테이지가 달라져서 새로운 스크립트집을 초기화합니다");
            useScriptInit();
        }
		//실제 텍스트값 가져오기
        afterScodeSet = useScript.getScriptSet(sCode);
        if (afterScodeSet == null)
        {
            Debug.Log("코드에 맞는 읽을것이 없습니다 " + sCode);
            // An unknown code clears isReading so readClickScript can be called again.
            isReading = false;
            return;
        }
        if (afterScodeSet.isScripts)
        {
            // A multi-line set shows one entry per call and moves the cursors on only after its
            // last entry: with 2 entries, the first call shows [0] and the second shows [1] and
            // then calls nextReadSetting.
            scriptContext = afterScodeSet.scripts[scriptsCount];
            scriptsCount++;
            if (afterScodeSet.scripts.Count <= scriptsCount)
            {
                nextReadSetting();
            }
        }
        else
        {
            scriptContext = afterScodeSet.script;
            nextReadSetting();
        }
        Debug.Log(scriptContext);
        readCoroutine = StartCoroutine(changeText());
    }
    /// <summary>
    /// 텍스트의 변경을 진행 (페이드 기능등을 넣기위해)
    /// </summary>
    /// <returns></returns>
    IEnumerator changeText()
    {
        //이전 SCode 설정이 있을 경우 끄기를 진행
        if (beforeScodeSet != null)
        {
            // Waits as long as the outro reports: 1 second for Fade01, 0 for the other cases.
            yield return new WaitForSeconds(textAction(beforeScodeSet, false));
        }
        if (beforeScodeSet != afterScodeSet)
        {
            Debug.Log("새로운것이 있습니다");
        }
        //다음 SCode 설정을 입력
        yield return new WaitForSeconds(textAction(afterScodeSet,true));
        beforeScodeSet = afterScodeSet;
        // Only from here is another readClickScript accepted.
        isReading = false;
    }
    /// <summary>
    /// Applies the intro or outro to the UI set named by scode.uiTag and returns the seconds the
    /// caller should wait; an unknown tag changes nothing and returns 0.
    /// </summary>
    private float textAction(ScodeSet scode , bool intro)
    {
        if (!uiTag.ContainsKey(scode.uiTag))
        {
            Debug.Log("등록된 UI Tag가 없습니다 : " + scode.uiTag);
            return 0f;
        }
        else
        {
            Debug.Log("텍스트를 변경해줍니다"+uiTag.ContainsKey(scode.uiTag) + "요청 UISet : "+ scode.uiTag);
        }


        UISet useUIset=uiTag[scode.uiTag];
        if (intro)
        {
            // Only the intro writes text, so during the outro the old text stays in place.
            useUIset.textUI.text = scriptContext;
        }
        Color color= useUIset.textUI.color;
        float alpha =color.a;
        switch (intro ? scode.intro : scode.outro) { 
            case TextAction.None:
                color.a = intro?1:0;
                useUIset.textUI.color = color;
                return 0;
            case TextAction.Fade01://투명도 자르면서 옵션 없음
                // Fade01 sets alpha to 0 on the intro, leaves it as it is on the outro, and asks
                // for a 1 second wait.
                color.a = intro ? 0f : alpha;
                useUIset.textUI.color = color;
                return 1f;
            default:
                return 0;
        }
    }
    /// <summary>
    /// Moves to the next scode of the current section and rolls into the next section when the list
    /// runs out: in a 3-code section, when scriptReadNum reaches 3 it goes back to 0 and
    /// sectionReadNum increments.
    /// </summary>
    private void nextReadSetting()
    {
        scriptReadNum++;
        scriptsCount = 0;
        // The length test comes first, so sectionCode[sectionReadNum] is never indexed past the
        // end; past the last section only scriptReadNum moves.
        if (sectionCode.Length <= sectionReadNum || scriptReadNum < sectionScodeRead[sectionCode[sectionReadNum]].Count)
        {
            return;
        }
        else
        {
            scriptReadNum = 0;
            sectionReadNum++;
            return;
        }
    }
    /// <summary>
    /// 섹션에 따른 스테이지 변경(같은 레벨이라도 트리거 교체에에의존적)
    /// </summary>
    /// <param name="sectionNum"></param>
    /// <returns></returns>
    public bool sectionChange(int sectionNum)
    {
        if (sectionNum < sectionCode.Length)
        {
            // scriptReadNum keeps its value, so reading resumes at that position in the new
            // section.
            sectionReadNum = sectionNum;
            return true;
        }
        else
        {
            Debug.Log("요청 섹션 번호는 없습니다 : " + sectionNum);
            return false;
        }

    }
    /// <summary>
    /// 섹션에 따른 스테이지 변경(같은 레벨이라도 트리거 교체에에의존적)
    /// </summary>
    /// <param name="sectionNum"></param>
    /// <returns></returns>
    public bool sectionChange(string sectionCodeName)
    {
        // Linear search over sectionCode; an absent name returns false and changes nothing.
        for (int i = 0; i < sectionCode.Length; i++)
        {
            if (sectionCode[i] == sectionCodeName)
            {
                sectionReadNum = i;
                return true;
            }
        }
        return false;
    }

    public bool sectionChange()
    {
        // Steps to the next section; returns false when already on the last one.
        return sectionChange(sectionReadNum + 1);
    }

    /// <summary>
    /// 설정 된 섹션 코드에 따라
    /// </summary>
    public void readClickScript()
    {
        if (sectionCode.Length <= sectionReadNum)
        {
            Debug.Log("해당 스테이지의 섹션 대화가 더 이상 없습니다" + sectionReadNum);
            return;
        }
        else {
            if (isReading) {
                Debug.Log("텍스트를 읽고있습니다 스킵안돼 돌아가 안읽어줘 돌아가");
                return;
            }
            // Cleared by changeText when it finishes, or by readScodeScript on an unknown code.
            isReading = true;
        }
        string scode = sectionScodeRead[sectionCode[sectionReadNum]][scriptReadNum];
        readScodeScript(scode);
    }

    public void useScriptInit()
    {
        // Same lookup as init; the stage set builds its code index only on its first init.
        useScript = languageScriptZip[languageZipNum[languageEnum.ToString()]].init().stageScriptZip[ScriptReaderManager.stageEnum.ToString()];
        useScript.init();
    }
    public TADScriptData getScriptData()
    {
        return languageScriptZip[languageZipNum[languageEnum.ToString()]].init();
    }
    void testGetScript()
    {
        TADScriptData taddata =getScriptData();
        List<ScodeSet> testStage = taddata.stageScriptZip[stageEnum.ToString()].list;
        for (int i = 0; i < testStage.Count; i++)
        {
            Debug.Log(testStage[i].ToString());
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Debug keys: Space logs the stage's sets, A and S cycle language and stage, D reads
        // successive codes, and X reads the next section line.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            testGetScript();
        }
        if(Input.GetKeyDown(KeyCode.A))
        {
            Debug.Log("언어 변경 전 : " + languageEnum.ToString());
            if (languageEnum != LanguageKind.JAP)
            {
                // Steps to the next enum member and wraps from JAP back to KOR.
                setLanguageKind(languageEnum + 1);
            }
            else { 
                setLanguageKind(LanguageKind.KOR);
            }
            Debug.Log("언어 변경 후 : " + languageEnum.ToString());
        }
        if (Input.GetKeyDown(KeyCode.S))
        {
            Debug.Log("스테이지 변경 전 : " + ScriptReaderManager.stageEnum.ToString());
            if (ScriptReaderManager.stageEnum != StageKind.JUNGLE)
            {
                setStageKind(ScriptReaderManager.stageEnum + 1);
            }
            else
            {
                setStageKind(StageKind.TUTORIAL);
            }
            Debug.Log("스테이지 변경 후 : " + ScriptReaderManager.stageEnum.ToString());
        }
        if (Input.GetKeyDown(KeyCode.D))
        {
            // The code is "T1" + "CA0" + testNum padded to four digits, so testNum 1 gives
            // T1CA00001, the same layout as setValue's section + target + number.
            readScodeScript("T1" + "CA0" + string.Format("{0:D4}", testNum));
            testNum++;
        }
        if (Input.GetKeyDown(KeyCode.X))
        {
            readClickScript();
        }
    }
}
