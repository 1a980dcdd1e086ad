/*
 * Plays a list of text sets one step at a time. Each set writes its entries into the Text mapped
 * to each entry's ScriptType and applies a per-entry fade. After the fade time plus a delay, a
 * coroutine hides faded-out images, runs the set's action, and may release the reading flag or
 * chain to the next set. textRead gates every step on three flags: isPause, isReading and
 * gameManagerOn. readNum moves forward once per set shown.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pairs a ScriptType with the Text that receives entries of that type.
/// </summary>
[System.Serializable]
class ScriptUISet
{
    public ScriptType type;
    public Text UIObj;
}

[System.Serializable]
class DummyScript
{
    public ScriptType type;

    [TextArea]
    public string content;

    public Image Image;
    public FadeType fadeType;
}

/// <summary>
/// Entries in one set are shown together. nextPause locks reading after the set, and notWait keeps
/// isReading set after the wait. nextCall asks textRead for the following set.
/// </summary>
[System.Serializable]
class DummyScriptSet
{
    public List<DummyScript> list;
    public float delayTime;
    public ActionEvent action;

    [Tooltip("다음텍스트를 읽지 못하게 일시정지")]
    public bool nextPause;

    [Tooltip("현재 텍스트의 페이드가 끝날때 까지 대기")]
    public bool notWait;

    public bool nextCall;
}

public class ScriptReaderDummy : MonoBehaviour
{
    [SerializeField]
    private bool gameManagerOn;

    [SerializeField]
    private List<ScriptUISet> UIList;

    private Dictionary<ScriptType, Text> UIListKey =
        new Dictionary<ScriptType, Text>();

    [SerializeField] private Image tuchLogo;

    private List<GameObject> useUIList =
        new List<GameObject>();

    [SerializeField]
    private List<DummyScriptSet> list =
        new List<DummyScriptSet>();

    /// <summary>
    /// Index of the next set to show; it rises by one per textReader call, and setReadNum can jump
    /// it.
    /// </summary>
    [SerializeField]
    private int readNum;

    [SerializeField]
    private bool isPause;

    [SerializeField]
    private bool isReading;

    public void setReadNum(int num)
    {
        this.readNum = num;
    }

    private void Awake()
    {
        // When two UI entries share a type, only the first gets into the dictionary. The later one
        // is still switched on by the type loop in textReader, but it never receives text.
        for (int i = 0; i < UIList.Count; i++)
        {
            if (!UIListKey.ContainsKey(UIList[i].type))
            {
                UIListKey.Add(UIList[i].type, UIList[i].UIObj);
            }
            else
            {
                Debug.Log("중복되는 키가 있어");
            }
        }

        for (int i = 0; i < UIList.Count; i++)
        {
            UIList[i].UIObj.gameObject.SetActive(false);
        }

        // The logo is activated but made fully transparent, so later fades and color copies
        // control its visibility.
        if (tuchLogo != null && !tuchLogo.gameObject.activeInHierarchy)
        {
            tuchLogo.gameObject.SetActive(true);
            tuchLogo.color = Color.clear;
        }
    }
    public void onGameManager()
    {
        gameManagerOn = true;
    }

    /// <summary>
    /// Clearing both flags is the way out after a set with nextPause or notWait, because textAction
    /// leaves isReading set for those sets.
    /// </summary>
    public void textReReading()
    {
        this.isPause = false;
        this.isReading = false;
        this.textRead();
    }

    //이놈이 실제로 이벤트를 읽어오게 하는 함수
    public void textRead()
    {
        // gameManagerOn stays false until onGameManager is called, so nothing plays before then.
        if (isPause || isReading || !gameManagerOn)
            return;

        if (this.list.Count > readNum)
        {
            isReading = true;
            textReader();
        }
        else
        {
            Debug.Log("너무 많이 호출했어요 그만 저리가요");
        }
    }

    public void textReader()
    {
        // This repeats textRead's bound check because textReader is public and bypasses the flag
        // gates when called directly.
        if (this.readNum >= list.Count)
        {
            Debug.Log("더이상 읽을게 없습니다.");
            return;
        }

        //리스트에 있는 모든 텍스트 UI 끄기
        for (int i = 0; i < UIList.Count; i++)
        {
            UIList[i].UIObj.gameObject.SetActive(false);
        }

        // time stays 0 unless some entry fades. Any fade sets it to 0.5 rather than adding, so two
        // fadeIn entries still give 0.5.
        float time = 0;

        for (int i = 0; i < list[readNum].list.Count; i++)
        {
            // The dictionary indexer throws if an entry's type has no ScriptUISet, so every type
            // used in list needs one.
            UIListKey[list[readNum].list[i].type].text = list[readNum].list[i].content;
            for (int j = 0; j < UIList.Count; j++)
            {
                if (UIList[j].type == list[readNum].list[i].type)
                {
                    UIList[j].UIObj.gameObject.SetActive(true);
                }
            }

            switch (list[readNum].list[i].fadeType)
            {
                // With no fade, text, image and logo all get the text's color at full alpha
                // immediately.
                case FadeType.none:
                    Color cr = UIListKey[list[readNum].list[i].type].color;
                    cr.a = 1;
                    tuchLogo.color = cr;

                    if (list[readNum].list[i].Image != null)
                    {
                        list[readNum].list[i].Image.gameObject.SetActive(true);
                        list[readNum].list[i].Image.color = cr;
                    }

                    UIListKey[list[readNum].list[i].type].color = cr;
                    break;

                // fadeIn starts from alpha 0. Text and image reach full alpha over 0.5 seconds,
                // while the logo takes 1 second, longer than the wait in textAction.
                case FadeType.fadeIn:
                    Color cr2 = UIListKey[list[readNum].list[i].type].color;
                    cr2.a = 0;

                    if (list[readNum].list[i].Image != null)
                    {
                        list[readNum].list[i].Image.gameObject.SetActive(true);
                        list[readNum].list[i].Image.color = cr2;
                        list[readNum].list[i].Image.DOFade(1f, 0.5f);
                    }

                    UIListKey[list[readNum].list[i].type].color = cr2;

                    tuchLogo.color = cr2;
                    UIListKey[list[readNum].list[i].type].DOFade(1f, 0.5f);
                    tuchLogo.DOFade(1f, 1f);
                    time = 0.5f;
                    break;

                // fadeOut starts from full alpha and fades to 0 over 0.5 seconds. The images are
                // deactivated later in textAction.
                case FadeType.fadeOut:
                    Color cr3 = UIListKey[list[readNum].list[i].type].color;
                    cr3.a = 1;

                    if (list[readNum].list[i].Image != null)
                    {
                        list[readNum].list[i].Image.gameObject.SetActive(true);
                        list[readNum].list[i].Image.color = cr3;
                        list[readNum].list[i].Image.DOFade(0f, 0.5f);
                    }

                    UIListKey[list[readNum].list[i].type].color = cr3;

                    tuchLogo.color = cr3;
                    UIListKey[list[readNum].list[i].type].DOFade(0, 0.5f);
                    tuchLogo.DOFade(0f, 0.5f);
                    time = 0.5f;
                    break;
            }
        }

        // The coroutine receives the set itself, so the readNum increment below does not change
        // which set it finishes.
        StartCoroutine(textAction(time, list[readNum]));
        // The lock is set for every set, so a set without nextPause clears a lock left by an
        // earlier one.
        if (list[readNum].nextPause)
        {
            readLockON();
        }
        else readLockOFF();

        readNum++;
    }

    IEnumerator textAction(float time,DummyScriptSet scriptSet)
    {
        // WaitForSeconds uses scaled time; for example a fade time of 0.5 with delayTime 1 waits
        // 1.5 seconds.
        yield return new WaitForSeconds(time + scriptSet.delayTime);

        for(int i = 0; i < scriptSet.list.Count; i++){
            if(scriptSet.list[i].fadeType == FadeType.fadeOut)
            {
                if (scriptSet.list[i].Image != null)
                {
                    scriptSet.list[i].Image.gameObject.SetActive(false);
                }
            }
        }

        if (scriptSet.action != null)
        {
            scriptSet.action.action();
        }

        // When either flag is set, isReading stays true and further textRead calls return until
        // textReReading runs.
        if(!scriptSet.nextPause && !scriptSet.notWait){
            isReading = false;
        }

        // The chained call still passes the gates in textRead. With nextPause set, isPause is
        // already true, so the chain shows nothing.
        if(scriptSet.nextCall){
            textRead();
        }
    }


    public void readLockON()
    {
        isPause = true;
    }

    public void readLockOFF()
    {
        isPause = false;
    }
}
