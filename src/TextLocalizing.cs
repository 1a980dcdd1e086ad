/*
 * Keeps a UI Text's font, size and string in step with the game's current language. fontChange
 * reads the language code from UISceneManager and, when it differs from the cached one, swaps in
 * that language's font and optional per-language size. Each setText overload calls fontChange
 * first, then picks the matching language field from a data record. The last applied language is
 * static and shared by all instances, while each instance keeps its own thisFontStyle. init must
 * have run before any other call, because every method uses myText.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextLocalizing : MonoBehaviour, I_Init
{
    /// <summary>
    /// Used only when no per-language sizes are set and the value is positive; the default -1 keeps
    /// the Text's own size.
    /// </summary>
    [SerializeField] private int defualtSize = -1;
    [SerializeField] private LanguageFontSizeDictionary fontSize = new LanguageFontSizeDictionary();
    /// <summary>
    /// Starts as None, so the first fontChange on each instance applies fonts even when another
    /// instance has already updated the shared language.
    /// </summary>
    private Language thisFontStyle = Language.None;
    /// <summary>
    /// Static, so one instance's update is seen by every other TextLocalizing.
    /// </summary>
    private static Language rememberLanguage = Language.None;

    public Color color
    {
        get { return myText.color; }
        set { myText.color = value; }
    }

    [Space(10.0f), Header("Debug")]
    [SerializeField] private Text myText = null;
    public Text Text
    {
        get { return myText; }
    }


    bool isInit = false;
    void Awake()
    {
        init();
    }

    /// <summary>
    /// The isInit guard lets init run once, whether it comes from Awake or from an earlier caller
    /// through I_Init.
    /// </summary>
    public void init()
    {
        if (!isInit)
        {
            isInit = true;
            myText = GetComponent<Text>();
            if (myText == null)
            {
                Debug.LogError("텍스트 컴포넌트가 없습니다");
            }
        }
    }

    private void OnEnable()
    {
        // Refreshing on enable makes a language change made while the object was hidden apply when
        // it is shown again.
        fontChange();
    }

    private void fontChange()
    {
        if (fontSize == null || fontSize.Keys.Count == 0)
        {
            // This step does not return, so the language check below still runs; with an empty
            // dictionary it changes only the font.
            myText.fontSize = defualtSize <= 0 ? myText.fontSize : defualtSize;
        }

        // Example: instance A switches the shared language from KOR to ENG. Instance B still has
        // thisFontStyle KOR, so the second test still sends it through this block, even though the
        // shared value already matches the game. An instance already on ENG skips the font work
        // entirely.
        if (rememberLanguage != UISceneManager.instens.GameDataManager().LanguageCode || thisFontStyle != rememberLanguage)
        {
            rememberLanguage = UISceneManager.instens.GameDataManager().LanguageCode;
            thisFontStyle = rememberLanguage;
            switch (rememberLanguage)
            {
                case Language.KOR:
                    myText.font = UISceneManager.instens.fonts[Language.KOR];
                    if (fontSize.ContainsKey(Language.KOR))
                    {
                        myText.fontSize = fontSize[Language.KOR];
                    }
                    break;

                case Language.ENG:
                    myText.font = UISceneManager.instens.fonts[Language.ENG];
                    if (fontSize.ContainsKey(Language.ENG))
                    {
                        myText.fontSize = fontSize[Language.ENG];
                    }
                    break;

                case Language.CHI_1:
                    myText.font = UISceneManager.instens.fonts[Language.CHI_1];
                    if (fontSize.ContainsKey(Language.CHI_1))
                    {
                        myText.fontSize = fontSize[Language.CHI_1];
                    }
                    break;

                case Language.CHI_2:
                    myText.font = UISceneManager.instens.fonts[Language.CHI_2];
                    if (fontSize.ContainsKey(Language.CHI_2))
                    {
                        myText.fontSize = fontSize[Language.CHI_2];
                    }
                    break;

                case Language.JPN:
                    myText.font = UISceneManager.instens.fonts[Language.JPN];
                    if (fontSize.ContainsKey(Language.JPN))
                    {
                        myText.fontSize = fontSize[Language.JPN];
                    }
                    break;

                // Any language not listed, including None, gets the English font and English size.
                // The shared and per-instance values, however, keep the unlisted language.
                default:
                    goto case Language.ENG;
            }
        }
    }

    /// <summary>
    /// Applies an explicit font and size, then resets the shared language to None. As a result, the
    /// next fontChange on any instance reapplies the language fonts.
    /// </summary>
    public void setText(string data, Font font, int fontSize)
    {
        myText.font = font;
        myText.fontSize = fontSize;
        myText.text = data;

        rememberLanguage = Language.None;
    }

    /// <summary>
    /// Every case assigns the same string, so this overload only refreshes the font before showing
    /// raw text.
    /// </summary>
    public void setText(string data)
    {
        fontChange();
        switch (rememberLanguage)
        {
            case Language.KOR:
                myText.text = data;
                break;

            case Language.ENG:
                myText.text = data;
                break;

            case Language.CHI_1:
                myText.text = data;
                break;

            case Language.CHI_2:
                myText.text = data;
                break;

            case Language.JPN:
                myText.text = data;
                break;

            default:
                // Unlisted languages fall back to the English branch; the other overloads do the
                // same and so pick the English field.
                goto case Language.ENG;
        }

    }


    public void setText(GameStartUIData data)
    {
        fontChange();
        switch (rememberLanguage)
        {
            case Language.KOR:
                myText.text = data.Kor;
                break;

            case Language.ENG:
                myText.text = data.Eng;
                break;

            case Language.CHI_1:
                myText.text = data.Chi1;
                break;

            case Language.CHI_2:
                myText.text = data.Chi2;
                break;

            case Language.JPN:
                myText.text = data.Jpn;
                break;

            default:
                goto case Language.ENG;
        }

    }


    public void setText(InGameDialogueData data)
    {
        fontChange();
        switch (rememberLanguage)
        {
            case Language.KOR:
                myText.text = data.Kor;
                break;

            case Language.ENG:
                myText.text = data.Eng;
                break;

            case Language.CHI_1:
                myText.text = data.Chi1;
                break;

            case Language.CHI_2:
                myText.text = data.Chi2;
                break;

            case Language.JPN:
                myText.text = data.Jpn;
                break;

            default:
                goto case Language.ENG;
        }

    }
    /// <summary>
    /// Same language choice as the dialogue overload, but it shows the speaker-name fields instead
    /// of the line itself.
    /// </summary>
    public void setTextDialogueName(InGameDialogueData data)
    {
        fontChange();
        switch (rememberLanguage)
        {
            case Language.KOR:
                myText.text = data.Kor_speaker;
                break;

            case Language.ENG:
                myText.text = data.Eng_speaker;
                break;

            case Language.CHI_1:
                myText.text = data.Chi1_speaker;
                break;

            case Language.CHI_2:
                myText.text = data.Chi2_speaker;
                break;

            case Language.JPN:
                myText.text = data.Jpn_speaker;
                break;

            default:
                goto case Language.ENG;
        }

    }

    public void setText(ArchievementData data)
    {
        fontChange();
        switch (rememberLanguage)
        {
            case Language.KOR:
                myText.text = data.Kor;
                break;

            case Language.ENG:
                myText.text = data.Eng;
                break;

            case Language.CHI_1:
                myText.text = data.Chi1;
                break;

            case Language.CHI_2:
                myText.text = data.Chi2;
                break;

            case Language.JPN:
                myText.text = data.Jpn;
                break;

            default:
                goto case Language.ENG;
        }
    }

    public void setText(InGameUIData data)
    {
        fontChange();
        switch (rememberLanguage)
        {
            case Language.KOR:
                myText.text = data.Kor;
                break;

            case Language.ENG:
                myText.text = data.Eng;
                break;

            case Language.CHI_1:
                myText.text = data.Chi1;
                break;

            case Language.CHI_2:
                myText.text = data.Chi2;
                break;

            case Language.JPN:
                myText.text = data.Jpn;
                break;

            default:
                goto case Language.ENG;
        }

    }

    /// <summary>
    /// Does not call fontChange, so it uses the shared language as last set by any instance. After
    /// the explicit-font setText resets it to None, this returns the English text.
    /// </summary>
    public static string getText(InGameUIData data)
    {
        switch (rememberLanguage)
        {
            case Language.KOR:
                return data.Kor;

            case Language.ENG:
                return data.Eng;

            case Language.CHI_1:
                return data.Chi1;

            case Language.CHI_2:
                return data.Chi2;

            case Language.JPN:
                return data.Jpn;

            default:
                goto case Language.ENG;
        }
    }

    public void setText(TipData data)
    {
        fontChange();
        switch (rememberLanguage)
        {
            case Language.KOR:
                myText.text = data.Kor;
                break;

            case Language.ENG:
                myText.text = data.Eng;
                break;

            case Language.CHI_1:
                myText.text = data.Chi1;
                break;

            case Language.CHI_2:
                myText.text = data.Chi2;
                break;

            case Language.JPN:
                myText.text = data.Jpn;
                break;

            default:
                goto case Language.ENG;
        }

    }

    /// <summary>
    /// isTitle chooses between the title and contents fields of the chosen language.
    /// </summary>
    public void setText(GimmickData data, bool isTitle)
    {
        fontChange();
        switch (rememberLanguage)
        {
            case Language.KOR:
                myText.text = isTitle ? data.Kor_title : data.Kor_contents;
                break;

            case Language.ENG:
                myText.text = isTitle ? data.Eng_title : data.Eng_contents;
                break;

            case Language.CHI_1:
                myText.text = isTitle ? data.Chi1_title : data.Chi1_contents;
                break;

            case Language.CHI_2:
                myText.text = isTitle ? data.Chi2_title : data.Chi2_contents;
                break;

            case Language.JPN:
                myText.text = isTitle ? data.Jpn_title : data.Jpn_contents;
                break;

            default:
                goto case Language.ENG;
        }
    }

    public void setText(StageSelectData data)
    {
        fontChange();
        switch (rememberLanguage)
        {
            case Language.KOR:
                myText.text = data.Kor;
                break;

            case Language.ENG:
                myText.text = data.Eng;
                break;

            case Language.CHI_1:
                myText.text = data.Chi1;
                break;

            case Language.CHI_2:
                myText.text = data.Chi2;
                break;

            case Language.JPN:
                myText.text = data.Jpn;
                break;

            default:
                goto case Language.ENG;
        }
    }

    public void setText(TutorialData data)
    {
        fontChange();
        switch (rememberLanguage)
        {
            case Language.KOR:
                myText.text = data.Kor;
                break;

            case Language.ENG:
                myText.text = data.Eng;
                break;

            case Language.CHI_1:
                myText.text = data.Chi1;
                break;

            case Language.CHI_2:
                myText.text = data.Chi2;
                break;

            case Language.JPN:
                myText.text = data.Jpn;
                break;

            default:
                goto case Language.ENG;
        }

    }

    public void setText(NarrationData data)
    {
        fontChange();
        switch (rememberLanguage)
        {
            case Language.KOR:
                myText.text = data.Kor;
                break;

            case Language.ENG:
                myText.text = data.Eng;
                break;

            case Language.CHI_1:
                myText.text = data.Chi1;
                break;

            case Language.CHI_2:
                myText.text = data.Chi2;
                break;

            case Language.JPN:
                myText.text = data.Jpn;
                break;

            default:
                goto case Language.ENG;
        }

    }
    public void setText(StatusMessageData data)
    {
        fontChange();
        switch (rememberLanguage)
        {
            case Language.KOR:
                myText.text = data.Kor;
                break;

            case Language.ENG:
                myText.text = data.Eng;
                break;

            case Language.CHI_1:
                myText.text = data.Chi1;
                break;

            case Language.CHI_2:
                myText.text = data.Chi2;
                break;

            case Language.JPN:
                myText.text = data.Jpn;
                break;

            default:
                goto case Language.ENG;
        }

    }

}
