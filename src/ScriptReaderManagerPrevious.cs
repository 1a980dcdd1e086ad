/*
 * Displays lines from TextBase tables in four categories (monologue, intro, script and tutorial
 * UI), each with its own read position. readerSend stores a ReaderPack, and readingCheck consumes
 * its call flags one at a time to choose the table, target Text and position. textClick shows the
 * next line through scriptTextReading. When a line is not shown, it moves to the next flagged
 * category, or runs the pack's action once no flags remain. Start loads testTextBase as the
 * monologue table for testGUI.
 */
using UnityEngine;
using UnityEngine.UI;


public class ScriptReaderManagerPrevious : MonoBehaviour
{
    //독백
    #region Monologue
    [SerializeField]
    [Tooltip("국가 코드")]
    LenguageCodeDummy lenguage;

    [Space(20)]
    [SerializeField]
    [Tooltip("독백 텍스트")]
    TextBase monologueText;

    [SerializeField]
    [Tooltip("독백 텍스트 UIText")]
    Text monologueUIText;
    /// <summary>
    /// Each category keeps its own counter across switches; readNum holds a copy of the active
    /// category's counter.
    /// </summary>
    int readMonologueNum;
    #endregion

    //인트로 텍스트
    #region Intro
    [Space(20)]
    [SerializeField]
    [Tooltip("인트로 텍스트")]
    TextBase introText;

    [SerializeField]
    [Tooltip("인트로 텍스트 UIText")]
    Text introUIText;
    int readIntroNum;
    #endregion

    //이벤트 텍스트(대사)
    #region Script
    [Space(20)]
    [SerializeField]
    [Tooltip("대사 텍스트")]
    TextBase scriptText;
    
    [SerializeField]
    [Tooltip("대사 텍스트 UIText")]
    Text scriptUIText;
    int readScriptNum;
    #endregion

    #region UIText
    [Space(20)]
    [SerializeField]
    [Tooltip("UI 텍스트")]
    TextBase UIText;

    [SerializeField]
    [Tooltip("Tutorial 텍스트 UIText\n튜토리얼 전용")]
    Text tutorialUIText;
    int readTutorialNum;
    #endregion

    [Space(20)]
    [SerializeField]
    [Tooltip("대사를 표시할 TextUI")]
    Text textView;

    [SerializeField]
    [Tooltip("대사 배경 ImageUI")]
    Image imageView;

    [Space(20)]
    [SerializeField]
    [Tooltip("현재 읽을 Text")]
    TextBase readText;

    [SerializeField]
    [Tooltip("현재 텍스트 종류")]
    TextTypeDummy readType;

    /// <summary>
    /// readingCheck clears this pack's flags as it consumes them, so the pack object itself is
    /// changed.
    /// </summary>
    [SerializeField]
    [Tooltip("읽기 묶음")]
    ReaderPack readerPack;

    [SerializeField]
    [Tooltip("note\n대사 넘버")]
    int readNum;

    /// <summary>
    /// Holds the pack's code for the chosen category only when that code is non-null, non-empty and
    /// not the literal text "null".
    /// </summary>
    [SerializeField]
    [Tooltip("note\n대사 코드")]
    string textCode;

    public void setTutorialUIText(Text tutorialUIText){
        this.tutorialUIText = tutorialUIText;
    }

    /// <summary>
    /// Only the category is chosen here; no line is displayed until the next textClick.
    /// </summary>
    public void readerSend(ReaderPack readerPack){
        this.readerPack = readerPack;

        if(!readingCheck()){
            Debug.Log("읽을 대사가 없어");
        }
    }

    /// <summary>
    /// Flags are checked in the order monologue, intro, script, tutorial, and at most one is
    /// consumed per call. Every branch returns true whether or not a code is present. For example,
    /// a pack with callIntro and callScript selects intro first, and script on a later call.
    /// </summary>
    bool readingCheck(){

        if(readerPack.callMonologue){
            readerPack.callMonologue = false;
            textViewSetting(TextTypeDummy.Monologue);
            this.readText = this.monologueText; 

            if(readerPack.codeMonologue != null && !readerPack.codeMonologue.Equals(string.Empty) 
                && !readerPack.codeMonologue.Equals("null")){
                    textCode = readerPack.codeMonologue;
                    Debug.Log("코드대로 대사 출력할거야");
                    return true;
                }
            
            return true;
        }
        if(readerPack.callIntro){
            readerPack.callIntro = false;
            textViewSetting(TextTypeDummy.Intro);
            this.readText = this.introText;

            if(readerPack.codeIntro != null && !readerPack.codeIntro.Equals(string.Empty)
                && !readerPack.codeIntro.Equals("null")){
                    textCode = readerPack.codeIntro;
                    Debug.Log("코드대로 대사 출력할거야");
                    return true;

                }
            
            return true;
        }
        if(readerPack.callScript){
            readerPack.callScript = false;
            textViewSetting(TextTypeDummy.Script);
            this.readText = this.scriptText;

            if(readerPack.codeScript != null && !readerPack.codeScript.Equals(string.Empty) 
                && !readerPack.codeScript.Equals("null")){
                    textCode = readerPack.codeScript;
                    Debug.Log("코드대로 대사 출력할거야");
                    return true;
                }
            
            
            return true;
        }
        if(readerPack.callTutorial){
            readerPack.callTutorial = false;
            textViewSetting(TextTypeDummy.UI);
            this.readText = this.UIText;
            if(readerPack.codeTutorial != null && !readerPack.codeTutorial.Equals(string.Empty)
                && !readerPack.codeTutorial.Equals("null")){
                    textCode = readerPack.codeTutorial;
                    Debug.Log("코드대로 대사 출력할거야");
                    return true;
            }

            // A tutorial call without a code only logs and still selects the tutorial table.
            Debug.Log("Tutoral Text에선 codeNum이 반드시 필요합니다");
            return true;
        }
        
        

        return false;
    }

    public void textViewSetting(TextTypeDummy type){
        readType = type;
        Debug.Log("해당 부분에 텍스트UI 특정 UI만 켜도록 다른 TextUI 끄는 로직이 필요함");

        // Switching restores that category's saved counter. Any other value leaves textView and
        // readNum as they were.
        switch(readType){
            case TextTypeDummy.Monologue :
            textView = monologueUIText;
            readNum = readMonologueNum;
            break;

            case TextTypeDummy.Intro :
            textView = introUIText;
            readNum = readIntroNum;
            break;

            case TextTypeDummy.Script :
            textView = scriptUIText;
            readNum = readScriptNum;
            break;

            case TextTypeDummy.UI :
            textView = tutorialUIText;
            readNum = readTutorialNum;
            break;

            default:
            Debug.Log("여기 들어오면 이상해");
            break;

        }

    }

    /// <summary>
    /// A tap first tries to show a line and stops there if one was shown. Otherwise, if a pack is
    /// held, it selects the next flagged category without showing its line. If no flag remains, it
    /// runs the pack action and drops the pack, so later taps only try scriptTextReading.
    /// </summary>
    public void textClick(){
        if(!scriptTextReading() && readerPack != null){
            if(!readingCheck()){
                if(readerPack.action != null){
                    readerPack.action.action();
                }
                // After this, a further tap skips the pack handling.
                readerPack = null;
            }
        }
    }


    public void setLenguage(LenguageCodeDummy lenguage){
        this.lenguage = lenguage;

    }

    /// <summary>
    /// Raising the active counter and copying it into readNum keeps the two in step.
    /// </summary>
    void readNumUP(){
        switch(readType){
            case TextTypeDummy.Monologue :
            readMonologueNum++;
            readNum = readMonologueNum;
            break;

            case TextTypeDummy.Intro :
            readIntroNum++;
            readNum = readIntroNum;
            break;

            case TextTypeDummy.Script :
            readScriptNum++;
            readNum = readScriptNum;
            break;

            case TextTypeDummy.UI :
            readTutorialNum++;
            readNum = readTutorialNum;
            break;

            default:
            Debug.Log("제발 이런곳에 들어오지 마라");
            break;
        }
    }



    public bool scriptTextReading(){

        // Past the end nothing is incremented, so every later call keeps returning false for this
        // table.
        if(readNum >= readText.dataArray.Length){
            Debug.Log("더이상 출력할 대사가 없음");
            this.imageView.gameObject.SetActive(false);
            return false;
        }

        // A row keyed -1 ends a turn. Stepping past it means the next call starts the following
        // turn; for rows A, B and a -1 row, three calls show A, show B, then return false.
        if(readText.dataArray[readNum].Key == -1){
            Debug.Log("한턴의 대사가 끝남 다음 동작");
            this.imageView.gameObject.SetActive(false);
            readNumUP();
            return false;
        }

        // The background image is shown on the first line of each turn, since turn ends hide it.
        if(!imageView.gameObject.active){
            imageView.gameObject.SetActive(true);
        }

        string[] text = null;
        //데이터에 맞춰서 읽어옴
        switch(lenguage){
            case LenguageCodeDummy.KOR :
            text = readText.dataArray[readNum].KOR;
            break;
            
            case LenguageCodeDummy.USA :
            text = readText.dataArray[readNum].USA;
            break;
            
            case LenguageCodeDummy.CHN :
            text = readText.dataArray[readNum].CHN;
            break;

            default :
            Debug.Log("여기 들어오면안돼요!!! 너 외계인이니??");
            break;
        }

        string textAdd = string.Empty;
        //UI에 출력하기 위해 두줄로 텍스트 변환
        for(int i = 0; i < text.Length; i++){
            textAdd += text[i];

            if(i != text.Length -1){
                textAdd += "\n";
            }
        }
        textView.text = textAdd;

        // Advancing after display makes the next call show the following row.
        this.readNumUP();

        return true;
    }

    public TextBase testTextBase;
    #region TEST
    private void Start() {
        readText = testTextBase;
        readType = TextTypeDummy.Monologue;
    }

    /// <summary>
    /// GUILayout only draws when this runs inside an OnGUI pass; each press logs whether a line was
    /// shown.
    /// </summary>
    public void testGUI(){
        if(GUILayout.Button("대사 출력")){
            Debug.Log(scriptTextReading());
        }
    }
    #endregion
}
