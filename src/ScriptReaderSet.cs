using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
/// <summary>
/// 읽어들인 스크립트들의 모음
/// </summary>
public class ScriptDataSet
{
    /// <summary>
    /// Must equal a StageKind name, because readScodeScript compares it with stageEnum.ToString().
    /// </summary>
    public string stage;
    private bool isInit=false;

    public List<ScodeSet> list=new List<ScodeSet>();

    /// <summary>
    /// sCode to index in list. It is built by init and not serialized by Unity, so it is empty
    /// until init runs.
    /// </summary>
    private Dictionary<string,int> scodeDic=new Dictionary<string,int>();

    /// <summary>
    /// Runs once after the index has entries. A duplicate sCode in list makes Add throw.
    /// </summary>
    public void init()
    {
        if (isInit && scodeDic.Keys.Count > 0)
        {
            Debug.Log("여기 오니?");
            return;
        }
        //이상하면 초기화
        if (list != null && list.Count > 0)
        {
            for (int i = 0; i < list.Count; i++)
            {
                scodeDic.Add(list[i].sCode, i);
            }
        }
        isInit = true;
    }
    /// <summary>
    /// Returns null for an unknown code and before init.
    /// </summary>
    public ScodeSet getScriptSet(string sCode)
    {
        if (!scodeDic.ContainsKey(sCode)) {
            return null;
        }
        return list[scodeDic[sCode]];
    }

}
[System.Serializable]
/// <summary>
/// 읽어들인 스크립트 데이터 값
/// </summary>
public class ScodeSet
{
    [HideInInspector]
    public string sCode;
    /// <summary>
    /// 섹션 (작가 기능 요청 = 여기서 한눈에 본다.)
    /// </summary>
    public string section;
    /// <summary>
    /// 몬스터 , 액션 영웅 McEsther...
    /// </summary>
    public string uiTag;
    [Range(0, 9999)]
    /// <summary>
    /// script의 갯수
    /// </summary>
    public int scriptNum;
    /// <summary>
    /// Chooses between scripts and script. setValue sets it when the row contained [_ENTER].
    /// </summary>
    [HideInInspector]
    /// <summary>
    /// 값이 2개 이상일 경우 참
    /// </summary>
    public bool isScripts;//스크립트 값이 1개냐 3개냐에 따라서 값이 바뀜
    //스크립트직접 입력
    [TextArea(1, 10)]
    public string script;
    //스크립트직접 입력
    [TextArea(1, 10)]
    public List<string> scripts;

    /// <summary>
    /// True only when a [_SETTING] prefix was parsed. Otherwise fontStyle and fontSize stay -1.
    /// </summary>
    public bool isSetting;
    /// <summary>
    /// 읽어들이기 시작했을때 
    /// </summary>
    public TextAction intro;
    /// <summary>
    /// 읽어줄 텍스트가 없어질 때
    /// </summary>
    public TextAction outro;

    //폰트 스타일
    public int fontStyle=-1;
    //폰트 크기
    public int fontSize=-1;

    /// <summary>
    /// Rejoins lines with the same [_ENTER] marker that setValue splits on.
    /// </summary>
    public override string ToString()
    {
        string str = script;
        {
            if (isScripts)
            {
                str = scripts[0];
                for (int i = 1; i < scripts.Count; i++)
                {
                    str += "\n[_ENTER]\n" + scripts[i];
                }
            }
        }
        return string.Format("{0} : {2}\n{1}", sCode, str, string.Format("Fstyle : {0} , Size : {1}", fontStyle, fontSize));
    }

    public ScodeSet()
    {

    }
}
