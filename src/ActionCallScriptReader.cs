/*
 * Sends a ReaderPack of monologue, intro, dialogue and tutorial codes to the script manager
 * obtained from GameManager when the action fires. For each kind, ReaderPack holds a flag saying
 * whether to output it and the code to output, plus an ActionEvent. ActionCallScriptReader copies
 * the flags and codes into rememberReaderPack at Start and copies them back on reset. readTyep
 * decides whether the pack is sent once or on every call.
 */
using System;
using UnityEngine;

[Serializable]
public class ReaderPack
{
    [Tooltip("독백 출력")]
    public bool callMonologue;
    [Tooltip("독백 코드")]
    public string codeMonologue;

    [Space(15)]
    [Tooltip("인트로 출력")]
    public bool callIntro;
    [Tooltip("인트로 코드")]
    public string codeIntro;

    [Space(15)]
    [Tooltip("대사 출력")]
    public bool callScript;
    [Tooltip("대사 코드")]
    public string codeScript;

    [Space(15)]
    [Tooltip("튜토리얼 설명 출력")]
    public bool callTutorial;
    [Tooltip("튜토리얼 설명 코드")]
    public string codeTutorial;

    [Space(15)]
    [Tooltip("전부 읽고나서 실행할 액션")]
    public ActionEvent action;
}

/* ActionCall 36
 * 스트립트를 읽어낸다
 */

[AddComponentMenu("ActionSolid/ActionCallScriptReader")]
public class ActionCallScriptReader : ActionEvent
{
    private ScriptReaderManagerPrevious scriptManager;
    [SerializeField]
    [Tooltip("읽기 방식")]
    private ScriptReaderType readTyep;

    [SerializeField]
    [Tooltip("읽을것들 묶음")]
    private ReaderPack readerPack;
    [SerializeField]
    [Tooltip("읽을것들을 기억해두기위함")]
    private ReaderPack rememberReaderPack;

    private void Start()
    {
        scriptManager = GameManager.instens.getScriptManager();
        // Only the flags and codes are copied, and the action field of each pack is left as it is.
        reSetting(readerPack, rememberReaderPack);
        base.Start();
    }

    /// <summary>
    /// 초기화
    /// </summary>
    /// <param name="before">before 에서 after 로 값 넣어준다</param>
    /// <param name="after"></param>
    private void reSetting(ReaderPack before, ReaderPack after)
    {
        after.callMonologue = before.callMonologue;
        after.codeMonologue = before.codeMonologue;

        after.callIntro = before.callIntro;
        after.codeIntro = before.codeIntro;

        after.callScript = before.callScript;
        after.codeScript = before.codeScript;

        after.callTutorial = before.callTutorial;
        after.codeTutorial = before.codeTutorial;
    }

    public override void action()
    {
        Debug.Log("대사를 읽어주세요!");

        switch (readTyep)
        {
            case ScriptReaderType.oneReader:
                // reCall is set before sending, so later calls of a oneReader action skip the send
                // while it stays true. The chain continues either way.
                if (!reCall)
                {
                    reCall = true;
                    scriptManager.readerSend(readerPack);
                }
                break;
            case ScriptReaderType.againReader:
                scriptManager.readerSend(readerPack);
                break;
            default:
                Debug.Log("여기들어오면 안돼 들어 올 수 도 없 어");
                break;
        }

        base.action();
    }

    public override void reset()
    {
        // Copies the remembered flags and codes back into readerPack before the base reset runs.
        reSetting(rememberReaderPack, readerPack);
        base.reset();
    }
}
