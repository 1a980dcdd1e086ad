/*
 * ScriptableObject holding one language's dialogue. list keeps the per-stage ScriptDataSets and is
 * serialized, while stageScriptZip is a runtime name index that init rebuilds from it. setValue
 * files one imported row under its stage, creating the stage set when it is new, building the
 * sCode, reading font settings from a [_SETTING] prefix and splitting [_ENTER] marks into several
 * entries.
 */
using System.Collections.Generic;
using UnityEngine;

public class TADScriptData : ScriptableObject
{
    //전체 언어 스크립트 번들에서 가져오는 것이기에 여기서 변경하는게 나아보임 
    [SerializeField]
    public string language;
    [SerializeField]
    public List<ScriptDataSet> list=new List<ScriptDataSet>();

    /// <summary>
    /// Unity does not serialize a Dictionary, so this index exists only at runtime and is filled
    /// from list.
    /// </summary>
    public Dictionary<string,ScriptDataSet> stageScriptZip=new Dictionary<string,ScriptDataSet>();

    private bool isInit = true;
    private void OnEnable()
    {
        init();
        // Clearing the flag makes the next init call scan list again; the ContainsKey check skips
        // stages already indexed.
        isInit = false;
    }
    public TADScriptData init()
    {
        if (isInit && stageScriptZip.Keys.Count > 0)
        {
            return this;
        }
        isInit = true;
        for (int i = 0; i < list.Count; i++)
        {
            // When two sets share a stage name, the first one is kept.
            if (!stageScriptZip.ContainsKey(list[i].stage))
            {
                stageScriptZip.Add(list[i].stage, list[i]);
            }
        }
        return this;
    }
    /// <summary>
    /// 언어 변경 시
    /// </summary>
    /// <param name="lang"></param>
    public void setLanguage(string lang)
    {
        language = lang;
    }
    /// <summary>
    /// 엑셀에서 읽어온 값 정리
    /// </summary>
    /// <param name="stage">레벨 스테이지명</param>
    /// <param name="section">섹션</param>
    /// <param name="target">유아이 태그</param>
    /// <param name="scriptNum">섹션 내 대사 번호</param>
    /// <param name="script">대사 내용 (Setting:Fstyle - NickKaisei,Size-40]TextEvent</param>
    public void setValue(string stage, string section, string target, int scriptNum, string script) {


        if(list==null) list = new List<ScriptDataSet>();

        ScriptDataSet scriptSet = null;
        if (stageScriptZip.ContainsKey(stage))
        {
            scriptSet=stageScriptZip[stage];
        }
        else {
            //새로운 키를 등록해주는 값이 등록되어 있지 않음 ㅇㅅㅇ
            Debug.Log("키로 등록해요" + language + " : " + stage);
            scriptSet = new ScriptDataSet();
            scriptSet.stage = stage;
            stageScriptZip.Add(stage,scriptSet);
            list.Add(scriptSet);
        }


        ScodeSet s=new ScodeSet();
        s.section = section;
        s.uiTag = target;
        s.scriptNum = scriptNum;
        // Section "A", target "B" and number 7 give the code AB0007.
        s.sCode = section+target+string.Format("{0:D4}",scriptNum);

        //스크립트 셋팅이 명시 되어있다
        if (script.Contains("[_SETTING]"))
        {
            string[] Spliter1 = new string[]{"[_SETTING]"};
            Debug.Log("셋팅값이 있습니다.");
            Spliter1 = script.Split(Spliter1, System.StringSplitOptions.RemoveEmptyEntries);
            // The text after the marker becomes the script, and the part before it holds the
            // settings.
            script = Spliter1[1];
            // A prefix such as Fstyle:1,Size:40 splits on commas and colons into alternating name
            // and value tokens, which the loop pairs up.
            Spliter1 =Spliter1[0].Split(new char[]{',',':'});
            Dictionary<string, string> settings = new Dictionary<string, string>();
            if (Spliter1 != null && Spliter1.Length >= 2)
            {
                for (int i = 0; i < Spliter1.Length; i++)
                {
                    settings.Add(Spliter1[i], Spliter1[++i]);
                }
                s.isSetting = true;
                // Both keys must be present with numeric values, or the lookup or int.Parse
                // throws.
                s.fontStyle = int.Parse(settings["Fstyle"]);
                s.fontSize = int.Parse(settings["Size"]);
            }
        }

        if (script.Contains("[_ENTER]"))
        {
            // The longer separators are listed first so the newlines around the marker go with it,
            // and empty pieces are dropped.
            string[] Spliter1 = { "\n[_ENTER]\n","\n[_ENTER]","[_ENTER]\n","[_ENTER]" };
            Spliter1 = script.Split(Spliter1, System.StringSplitOptions.RemoveEmptyEntries);
            Debug.Log("엔터있음 : "+Spliter1.Length);
            s.scripts = new List<string>(Spliter1);
            s.isScripts = true;
        }
        else
        {
            s.script = script;
            s.isScripts = false;
        }

        Debug.Log(s.ToString());

        scriptSet.list.Add(s);
    }
}
