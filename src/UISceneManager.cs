/*
 * Persistent singleton that owns the game's UI panels, scene transitions, hint timer and login
 * flow. Awake keeps the first instance across scene loads, destroys later duplicates, loads save
 * data and calls init on the I_Init components it gathers. Scene-bound helpers such as the pause
 * menu, dialogue, narration, tutorial, fade, collection and gimmick viewers register through the
 * set… methods, after which the set…Num and on/off calls forward to them and toggle the matching
 * panel GameObject. Scene changes pass through an intermediate loader scene and hold there until
 * uiActive receives UIKind.NextScene. Static Data… properties lazily load text assets from
 * Resources through the singleton.
 */
using Rewired;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UISceneManager : MonoBehaviour
{
    /// <summary>
    /// Written every frame by Update with Time.timeScale; because it is serialized, the current
    /// time scale can be watched in the Inspector.
    /// </summary>
    [SerializeField] private float timeCheck;

    /// <summary>
    /// Set by the first Awake; every static Data… getter dereferences it, so reading one before any
    /// instance has run Awake throws a NullReferenceException.
    /// </summary>
    public static UISceneManager instens;

    [SerializeField] private ActionFMOD_PlayCall btnSound;
    /// <summary>
    /// Optional: collectionSoundCall checks it for null, while btnSoundCall calls btnSound without
    /// a check, so btnSound must be assigned.
    /// </summary>
    [SerializeField] private ActionFMOD_PlayCall collectionSound;
    [SerializeField] private bool isDebug;

    /// <summary>
    /// Text data assets; each may be assigned in the Inspector, otherwise its Data… property loads
    /// it from Resources on first read and caches it here.
    /// </summary>
    [SerializeField] private Archievement dataArchievement;
    [SerializeField] private GameStartUI dataGameStartUI;
    [SerializeField] private Gimmick dataGimmick;
    [SerializeField] private InGameDialogue dataInGameDialogue;
    [SerializeField] private InGameUI dataInGameUI;
    [SerializeField] private Narration dataNarration;
    [SerializeField] private StageSelect dataStageSelect;
    [SerializeField] private StatusMessage dataStatusMessage;
    [SerializeField] private Tip dataTip;
    [SerializeField] private Tutorial dataTutorial;

    private void Update()
    {
        timeCheck = Time.timeScale;
    }

    public void btnSoundCall()
    {
        btnSound.action();
    }

    public void collectionSoundCall()
    {
        if (collectionSound != null)
            collectionSound.action();
    }

    public static Archievement DataArchievement
    {
        get
        {
            // All ten Data… getters follow this pattern: a null field triggers Resources.Load from
            // DiscriptionFolder/<TypeName>; if the asset is missing the load returns null and is
            // retried on the next read.
            if (instens.dataArchievement == null)
            {
                instens.dataArchievement = Resources.Load<Archievement>("DiscriptionFolder/Archievement");
            }
            return instens.dataArchievement;
        }
    }
    public static GameStartUI DataGameStartUI
    {
        get
        {
            if (instens.dataGameStartUI == null)
            {
                instens.dataGameStartUI = Resources.Load<GameStartUI>("DiscriptionFolder/GameStartUI");
            }
            return instens.dataGameStartUI;
        }
    }
    public static Gimmick DataGimmick
    {
        get
        {
            if (instens.dataGimmick == null)
            {
                instens.dataGimmick = Resources.Load<Gimmick>("DiscriptionFolder/Gimmick");
            }
            return instens.dataGimmick;
        }
    }
    public static InGameDialogue DataInGameDialogue
    {
        get
        {
            if (instens.dataInGameDialogue == null)
            {
                instens.dataInGameDialogue = Resources.Load<InGameDialogue>("DiscriptionFolder/InGameDialogue");
            }
            return instens.dataInGameDialogue;
        }
    }
    public static InGameUI DataInGameUI
    {
        get
        {
            if (instens.dataInGameUI == null)
            {
                instens.dataInGameUI = Resources.Load<InGameUI>("DiscriptionFolder/InGameUI");
            }
            return instens.dataInGameUI;
        }
    }
    public static Narration DataNarration
    {
        get
        {
            if (instens.dataNarration == null)
            {
                instens.dataNarration = Resources.Load<Narration>("DiscriptionFolder/Narration");
            }
            return instens.dataNarration;
        }
    }
    public static StageSelect DataStageSelect
    {
        get
        {
            if (instens.dataStageSelect == null)
            {
                instens.dataStageSelect = Resources.Load<StageSelect>("DiscriptionFolder/StageSelect");
            }
            return instens.dataStageSelect;
        }
    }
    public static StatusMessage DataStatusMessage
    {
        get
        {
            if (instens.dataStatusMessage == null)
            {
                instens.dataStatusMessage = Resources.Load<StatusMessage>("DiscriptionFolder/StatusMessage");
            }
            return instens.dataStatusMessage;
        }
    }
    public static Tip DataTip
    {
        get
        {
            if (instens.dataTip == null)
            {
                instens.dataTip = Resources.Load<Tip>("DiscriptionFolder/Tip");
            }
            return instens.dataTip;
        }
    }
    public static Tutorial DataTutorial
    {
        get
        {
            if (instens.dataTutorial == null)
            {
                instens.dataTutorial = Resources.Load<Tutorial>("DiscriptionFolder/Tutorial");
            }
            return instens.dataTutorial;
        }
    }

    private void Awake()
    {
        // A second manager, for example one created when a scene is loaded again, finds instens
        // already set, destroys its own GameObject and returns before it can overwrite the
        // singleton or run loginInit again.
        if (instens)
        {
            Destroy(this.gameObject);
            return;
        }
        instens = this;
        // Keeps this object and its loader coroutines alive while SceneLoad and SceneLoadAsync
        // replace the active scene.
        DontDestroyOnLoad(this.gameObject);

        // Only the two landscape orientations are allowed for auto-rotation.
        Screen.orientation = ScreenOrientation.AutoRotation;
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = true;
        Screen.autorotateToPortrait = false;
        Screen.autorotateToPortraitUpsideDown = false;
        // Lets background scene loading take more time per frame, shortening loader transitions at
        // some cost to frame rate.
        Application.backgroundLoadingPriority = ThreadPriority.High;

        loginInit();
    }

    [SerializeField] public LanguageFontDictionary fonts = new LanguageFontDictionary();

    //현재 스테이지 넘버
    [SerializeField] private StageNum thisStage;

    //게임 매니저 세팅
    private void loginInit() {
        // Save data is loaded before the I_Init components run and before the mute flags below are
        // copied from it.
        gameData.loadData();

        // Collects I_Init components on this GameObject plus those solidTooth.getChildsComponent
        // adds from the transform, then calls init on each in list order.
        var components = new List<I_Init>(GetComponents<I_Init>());
        solidTooth.getChildsComponent(transform, components);
        for (int i = 0; i < components.Count; i++)
        {
            components[i].init();
        }

        // Copies the saved mute settings into the FMOD emitter statics once at startup.
        FMODUnity.StudioEventEmitter.isEffect = gameData.IsEffectMute;
        FMODUnity.StudioEventEmitter.isMusic = gameData.IsMusicMute;
    }

    //플랫폼 로그인 강제 콜백
    public void loginRecall()
    {
        // Login is attempted when no preference is saved or the saved flag is true;
        // loginCallBackFun and logoutCallBackFun write that flag, so a logout suppresses later
        // automatic logins.
        if (!ES2.Exists("saveData?tag=login") || ES2.Load<bool>("saveData?tag=login"))
            platformManager.Login();
    }

    //로그인
    public void loginCall()
    {
        if (!ES2.Exists("saveData?tag=login") || ES2.Load<bool>("saveData?tag=login"))
            platformManager.Login();
        // OneStageLockOff equal to NONE is treated as a first run: the language is set from the
        // system language, inGameJoin runs and TEMPLE loads through SceneLoadAsync; otherwise that
        // stage becomes thisStage and the stage select is shown.
        if (gameData.OneStageLockOff == StageNum.NONE)
        {
            solidTooth.ToCountryCodeSetLanguage(Application.systemLanguage);
            gameData.inGameJoin();
            changeSceneLoad(StageNum.TEMPLE, true);
        }
        else
        {
            thisStage = gameData.OneStageLockOff;
            onStageselect();
        }
    }

    private void checkAchievement()
    {
    }

    public void loginCallBackFun()
    {
        // Stores the login preference before invoking loginCallBack, which must be assigned or the
        // call throws.
        ES2.Save(true, "saveData?tag=login");
        loginCallBack();
    }
    public void logoutCallBackFun()
    {
        ES2.Save(false, "saveData?tag=login");
        loginCallBack();
    }

    public void SocialLogin()
    {
        platformManager.Login();
    }
    public void SocialLogout()
    {
        platformManager.SignOut();
    }

    // platform Manager
    public static GameServicesSolid platformManager;
    public LoginCallBack loginCallBack;

    [SerializeField] bool isTwoPlay;
    [SerializeField] GameData gameData;

    public void setTwoPlay(bool value)
    {
        isTwoPlay = value;
    }

    private Hint_Confirm hintManager;

    //힌트 시간
    private float nexthintTime;
    private Coroutine hintTimer;
    /// <summary>
    /// Unscaled seconds elapsed in the current hint countdown; maxTime is that countdown's length.
    /// </summary>
    private float hintTime;
    private float maxTime;

    public void setHitnManager(Hint_Confirm manager)
    {
        hintManager = manager;
    }

    public string HintTime { get { 
            // Remaining time as mm:ss, e.g. maxTime 90 and hintTime 15 leave 75 and give "01:15";
            // at zero or below it returns null.
            var time = maxTime - hintTime;
            if (time > 0)
                return string.Format("{0:d2}:{1:d2}", (int)(time / 60), (int)(time % 60));
            else
                return null;
        } }

    //힌트 버튼 꺼주기
    public void hintOff()
    {
        Debug.Log("힌트 꺼집니다");
        inGameMenuManager.hintBtnOff();
    }

    //힌트 버튼 켜주기
    public void hintOn()
    {
        Debug.Log("힌트 켜집니다");
        inGameMenuManager.hintBtnOn();
    }


    //힌트 타이머 시작
    public void setHintNum(int callNum, bool resetTime, float nextHintTime)
    {
        // setTipNum's return is the default wait; a positive nextHintTime overrides it and -1
        // leaves the staged value untouched. Example: setTipNum returns 60 with nextHintTime 0
        // stages 60, nextHintTime 30 stages 30, nextHintTime -1 stages nothing.
        var time = hintManager.setTipNum(callNum);
        if (nextHintTime > 0)
            time = nextHintTime;

        if (time > 0 && nextHintTime != -1)
        {
            Debug.Log("힌트 시간 변경합니다 : " + time);
            this.nexthintTime = time;
        }

        // The staged time only takes effect when resetHintTime restarts the countdown.
        if (resetTime)
            hintManager.hintChange();
    }

    public void resetHintTime()
    {
        // Stopping first zeroes hintTime and ends any running coroutine, so the new countdown
        // starts from zero with maxTime set to the staged value.
        stopHintTime();
        this.maxTime = nexthintTime;
        startHintTime();
    }
    public void startHintTime()
    {
        // Continues from the current hintTime; only stopHintTime and resetHintTime zero it.
        hintTimer = StartCoroutine(hintTimerCor());
    }

    private void stopHintTime()
    {
        hintTime = 0;
        if (hintTimer != null)
            StopCoroutine(hintTimer);
        hintTimer = null;
    }

    private IEnumerator hintTimerCor()
    {
        // timeAbs is the elapsed time after which the button text is next refreshed, limiting
        // setButtonText to about once per second: on the first frame hintTime 0.016 exceeds 0,
        // timeAbs becomes 1.016, and the next refresh waits until hintTime passes that.
        float timeAbs = 0;
        var wait = new WaitForEndOfFrame();
        while (hintTime <= maxTime)
        {
            // Unscaled time keeps the countdown running while Time.timeScale is 0.
            hintTime += Time.unscaledDeltaTime;
            if (timeAbs < hintTime)
            {
                timeAbs = hintTime + 1;
                hintManager.setButtonText();
            }
            yield return wait;
        }
        // Clamps the last frame's overshoot so HintTime reaches zero and returns null for the
        // final text update.
        hintTime = maxTime;
        hintManager.setButtonText();
    }

    public StageNum ThisStage
    {
        get { return thisStage; }
    }
    //게임 매니저 얻기
    public GameData GameDataManager()
    {
        return gameData;
    }

    //스테이지 번호 변경
    public void setNextStage(StageNum stageNum)
    {
        thisStage = stageNum;
        gameData.setStageNum(stageNum, isTwoPlay);
    }

    [Space(20)] [SerializeField] GameObject inGameMenu;
    private PauseMenu inGameMenuManager;

    //인겜 메뉴 세팅
    public void setIngameMenuManager(PauseMenu manager)
    {
        inGameMenuManager = manager;
    }

    //인겜 메뉴 보여주기
    public void onInGameMenu()
    {
        inGameMenu.SetActive(true);
    }

    //인겜 메뉴 안보여주기
    public void offInGameMenu()
    {
        inGameMenu.SetActive(false);
    }

    [SerializeField] GameObject CallReview;

    //리뷰 부르기
    public void onCallReview()
    {
        offInGameMenu();
        // The in-game menu is hidden either way; the review prompt appears only while
        // gameData.IsReviewCall is false.
        if (!gameData.IsReviewCall)
            CallReview.SetActive(true);
    }

    //게임 밖 메세지 끄기
    public void offCallReview()
    {
        CallReview.SetActive(false);
    }

    [SerializeField] GameObject dialogue;

    private DialogueMessage dialogueMessage;
    //멘트 세팅
    public void setDialogueMessage(DialogueMessage dialogue)
    {
        dialogueMessage = dialogue;
    }

    //멘트 번호 호출
    public void setDialogueNum(ScriptData scriptData)
    {
        // Requires setDialogueMessage to have registered a DialogueMessage; the script is set
        // before the panel is activated.
        dialogueMessage.setDialogueNum(scriptData);
        onDialogue();
    }

    //멘트 넘기기
    public void callDialogueNext()
    {
        dialogueMessage.nextText();
    }

    //멘트 보여주기
    public void onDialogue()
    {
        // Hides the in-game menu and stage select so the dialogue is not shown over them.
        offInGameMenu();
        offStageselect();
        dialogue.SetActive(true);
    }

    //멘트 안보여주기
    public void offDialogue()
    {

        dialogue.SetActive(false);
    }

    [SerializeField] GameObject narration;

    private NarrationMessage narrationManager;

    //나레이션 세팅
    public void setNarraction(NarrationMessage narration)
    {
        this.narrationManager = narration;
    }

    public void setNarractionNum(int callNum, ActionEvent cbFadeInStart, ActionEvent cbFadeInEnd, ActionEvent cbFadeOutStart, ActionEvent cbFadeOutEnd)
    {
        // Requires setNarraction first; the message and its four fade callbacks are set before the
        // panel is shown.
        narrationManager.setMessageNumber(callNum, cbFadeInStart, cbFadeInEnd, cbFadeOutStart, cbFadeOutEnd);
        onNarration();
    }
    //나레이션 보여주기
    public void onNarration()
    {
        offInGameMenu();
        narration.SetActive(true);
    }

    //나레이션 안보여주기
    public void offNarration()
    {

        narration.SetActive(false);
    }

    [SerializeField] GameObject stageStart;
    StageName stageStartCtrl;
    public void setStageStart(StageName stage)
    {
        stageStartCtrl = stage;
    }

    public void setStageStartNum(StageNum callNum, ActionEvent cbFadeInStart, ActionEvent cbFadeInEnd, ActionEvent cbFadeOutStart, ActionEvent cbFadeOutEnd)
    {
        // Forwards the stage number and four fade callbacks to the registered StageName, then
        // shows the panel.
        stageStartCtrl.setStage(callNum, cbFadeInStart, cbFadeInEnd, cbFadeOutStart, cbFadeOutEnd);
        onStageStart();
    }

    //스테이지 시작 UI 보여주기
    public void onStageStart()
    {
        offInGameMenu();
        stageStart.SetActive(true);
    }
    //스테이지 시작 UI 안보여주기
    public void offStageStart()
    {

        stageStart.SetActive(false);
    }

    [SerializeField] GameObject tutorial;
    private TutorialControl tutorialManager;

    public void setTutorial(TutorialControl manager)
    {
        tutorialManager = manager;
    }

    public void setTutorialNum(int callNum, Action inStart, Action inEnd, Action outStart, Action outEnd)
    {
        // The tutorial takes plain Action callbacks rather than ActionEvent components.
        tutorialManager.setTutorialNum(callNum, inStart, inEnd, outStart, outEnd);
        onTutorial();
    }
    //튜토리얼 UI 보여주기
    public void onTutorial()
    {
        offInGameMenu();
        tutorial.SetActive(true);
    }
    //튜토리얼 UI 안보여주기
    public void offTutorial()
    {
        tutorial.SetActive(false);
    }

    [SerializeField] GameObject loading;
    //로딩창 보여주기
    public void onLoading()
    {
        offInGameMenu();
        offStageselect();
        loading.SetActive(true);
    }

    //로딩창 안보여주기
    public void offLoading()
    {
        loading.SetActive(false);
    }

    [SerializeField] GameObject stageselect;
    //스테이지 셀렉트 온
    public void onStageselect()
    {
        // Clears GameManager.sectionTag, stops sounds still listed by FMOD and cancels the hint
        // timer, then hides the listed overlays and the main menu before the stage select is
        // activated.
        GameManager.sectionTag = null;
        if (FMODUnity.RuntimeManager.FSoundList.Count > 0)
        {
            FMODUnity.RuntimeManager.FSoundStop();
        }

        stopHintTime();
        offInGameMenu();
        offCallReview();
        offDialogue();
        offNarration();
        offStageStart();
        offTutorial();
        offLoading();
        offMainMenu();
        stageselect.SetActive(true);
    }

    //스테이지 셀렉트 오프
    public void offStageselect()
    {

        stageselect.SetActive(false);
    }

    [SerializeField] GameObject mainMenu;
    //메인 메뉴 온
    public void onMainMenu()
    {
        mainMenu.SetActive(true);
    }
    //메인 메뉴 오프
    public void offMainMenu()
    {

        mainMenu.SetActive(false);
    }

    [SerializeField] GameObject getGimmick;
    private GimmickGetViewer getGimmickManager;

    ///기믹 얻을 때 관리자
    public void setGetGimmickManager(GimmickGetViewer manager)
    {
        getGimmickManager = manager;
    }
    public void setGimmickNum(int gimmickNum, ActionEvent endAction)
    {
        getGimmickManager.setGimmickNum(gimmickNum, endAction);
        onGetGimmick();
    }

    public void onGetGimmick()
    {
        getGimmick.SetActive(true);
    }
    public void offGetGimmick()
    {
        getGimmick.SetActive(false);
    }

    [SerializeField] GameObject collection;
    public CollectionGet collectionManager;
    ///컬렉션 얻을떄 관리자
    public void setCollectionManager(CollectionGet manager)
    {
        collectionManager = manager;
    }
    public void setCollectionNum(string photoTag, int pieceNum)
    {
        collectionManager.setPhotoNum(photoTag, pieceNum);
    }

    public void onCollection()
    {   //콜렉션을 끄고 다시 켜는 이유는 일이 일어난 후 업적에 의해 다시 타이머를 시작함으로 콜렉션이 실행되면 일시정지
        offInGameMenu();
        collection.SetActive(true);
    }
    public void offCollection()
    {
        // With a GameManager present its time restarts and the in-game menu returns; without one
        // the stage select is shown. The collection panel is deactivated last in both cases.
        if(GameManager.instens != null)
        {
            GameManager.instens.startTime();
            onInGameMenu();
        }
        else
        {
            onStageselect();
        }
        collection.SetActive(false);
    }

    [SerializeField] GameObject exitPupup;
    public void onExitGame()
    {
        exitPupup.SetActive(true);
    }
    public void offExitGame()
    {
        exitPupup.SetActive(false);
    }

    [SerializeField] GameObject fadeImage;
    private FadeManager fadeManager;

    public void setFadeManager(FadeManager fade)
    {
        fadeManager = fade;
    }
    //검은 호화면에 사용
    public void setFadeOption(Color color, float time, float alpha, ActionEvent fadeInStart, ActionEvent fadeInEnd, ActionEvent fadeOutStart, ActionEvent fadeOutEnd)
    {
        // ActionEvent overload; the Action overload below accepts delegates such as lambdas. Both
        // configure the fade before fadeImage is activated.
        fadeManager.setFadeAction(color, time, alpha, fadeInStart, fadeInEnd, fadeOutStart, fadeOutEnd);
        onFade();
    }

    public void setFadeOption(Color color, float time, float alpha, Action fadeInStart, Action fadeInEnd, Action fadeOutStart, Action fadeOutEnd)
    {
        fadeManager.setFadeAction(color, time, alpha, fadeInStart, fadeInEnd, fadeOutStart, fadeOutEnd);
        onFade();
    }

    //페이드 아웃
    public void setFadeOut(float time)
    {
        // Hands the fade-out to FadeManager; fadeImage itself stays active until offFade or
        // uiActive hides it.
        fadeManager.offFadeOut(time);
    }

    //blackImageOn
    public void onFade()
    {
        fadeImage.SetActive(true);
    }
    //blackImageOff
    public void offFade()
    {
        fadeImage.SetActive(false);
    }

    //죽었을 때 콜
    public void deathReStart()
    {
        // deathFadeAction is serialized and must be assigned in the Inspector.
        deathFadeAction.action();
    }

    [SerializeField] ActionEvent deathFadeAction;

    //씬 이동 확인
    private bool isSceneChange;
    public bool getIsSceneChange { get { return isSceneChange; } }

    //현재 씬 언로드(백그라운드에서 진행) 메뉴이동에서 사용
    public void unloadThisScene()
    {
        // Unloads the scene named for thisStage in the background without loading a replacement.
        StartCoroutine(SceneUnLoadAsync(gameData.getStageName(ThisStage)));
    }
    public IEnumerator SceneUnLoadAsync(string stageName)
    {
        AsyncOperation asy = SceneManager.UnloadSceneAsync(stageName);
        // With activation held, async progress stops at 0.9; the loop releases it at that point
        // and waits for isDone.
        asy.allowSceneActivation = false;
        while (!asy.isDone)
        {
            if (asy.progress >= 0.9f)
            {
                asy.allowSceneActivation = true;
            }

            yield return null;
        }
    }

    /// <summary>
    /// Holds a scene transition inside the loader scene; changeSceneLoad sets it and uiActive with
    /// UIKind.NextScene clears it.
    /// </summary>
    [SerializeField] bool isWaitNextScene;
    //씬 이동 스테이지넘버로
    public void changeSceneLoad(StageNum stageNumber, bool sync)
    {
        string sceneName = gameData.getStageName(stageNumber);
        // A null scene name or a transition already in progress makes the call a no-op, so
        // repeated requests cannot start overlapping loads.
        if (sceneName != null && !isSceneChange)
        {
            isWaitNextScene = true;
            isSceneChange = true;
            onLoading();
            offInGameMenu();
            thisStage = stageNumber;
            if (GameManager.instens)
            {
                GameManager.instens.startTime();
            }

            // sync true uses SceneLoadAsync, which holds the stage scene's activation until
            // progress reaches 0.9; false uses SceneLoad, which lets each load activate on its
            // own.
            if (sync)
            {
                StartCoroutine(SceneLoadAsync(sceneName));
            }
            else
            {
                StartCoroutine(SceneLoad(sceneName));
            }
        }
    }

    public IEnumerator SceneLoadAsync(string stageName) {

        Debug.Log("중간씬 시작");
        // Loads the SceneLoderNew scene first, replacing the current scene, then waits there until
        // isWaitNextScene is cleared.
        AsyncOperation asyMid = SceneManager.LoadSceneAsync("SceneLoderNew");
        while (!asyMid.isDone)
        {
            if (asyMid.progress >= 0.9f)
            {
                asyMid.allowSceneActivation = true;
            }
            yield return null;
        }
        Debug.Log("중간씬 끝");
        while (isWaitNextScene) yield return solidTooth.WaitFrame;
        Debug.Log("다음씬 시작");

        //잔향 죽이기
        if (FMODUnity.RuntimeManager.FSoundList != null && FMODUnity.RuntimeManager.FSoundList.Count > 0)
        {
            // Stops sounds still registered with FMOD before the stage scene loads so they do not
            // carry into it.
            FMODUnity.RuntimeManager.FSoundStop();
        }

        // Loading with activation disabled lets the stage load in the background; progress reports
        // 0.9 once loading is finished but activation is pending, and the loop then releases
        // activation.
        AsyncOperation asy = SceneManager.LoadSceneAsync(stageName);
        asy.allowSceneActivation = false;
        while (!asy.isDone)
        {
            if (asy.progress >= 0.9f)
            {
                asy.allowSceneActivation = true;
            }
            yield return null;
        }
        Debug.Log("다음씬 끝");
        // Cleared only after the stage scene is loaded; until then changeSceneLoad rejects new
        // requests.
        isSceneChange = false;
    }

    public IEnumerator SceneLoad(string stageName) {

        Debug.Log("이전씬 시작");
        // This variant stops sounds before the loader scene rather than before the stage scene.
        if (FMODUnity.RuntimeManager.FSoundList != null && FMODUnity.RuntimeManager.FSoundList.Count > 0)
        {
            FMODUnity.RuntimeManager.FSoundStop();
        }

        AsyncOperation _asdMid = SceneManager.LoadSceneAsync("SceneLoderNew");
        while (!_asdMid.isDone)
        {
            yield return solidTooth.WaitFrame;
        }
        Debug.Log("이전씬 끝");
        while (isWaitNextScene) yield return solidTooth.WaitFrame;
        Debug.Log("다음씬 시작");
        AsyncOperation _asd = SceneManager.LoadSceneAsync(stageName);
        while (!_asd.isDone)
        {
            yield return solidTooth.WaitFrame;
        }

        Debug.Log("다음씬 끝");
        isSceneChange = false;
    }

    //명령에 따라서 UI 켜고 끔
    public void uiActive(bool value, List<UIKind> list)
    {
        // Applies one visibility value to every kind in list; HintBtn and Collection go through
        // their on/off methods, and NextScene releases the scene loaders' wait whatever value is.
        for (int i = 0; i < list.Count; i++)
        {
            switch (list[i])
            {
                case UIKind.InGameMenu:
                    inGameMenu.SetActive(value);
                    break;
                case UIKind.CallReview:
                    CallReview.SetActive(value);
                    break;
                case UIKind.Dialogue:
                    dialogue.SetActive(value);
                    break;
                case UIKind.Narration:
                    narration.SetActive(value);
                    break;
                case UIKind.StageStart:
                    stageStart.SetActive(value);
                    break;
                case UIKind.Tutorial:
                    tutorial.SetActive(value);
                    break;
                case UIKind.Loading:
                    loading.SetActive(value);
                    break;
                case UIKind.StageSelect:
                    stageselect.SetActive(value);
                    break;
                case UIKind.MainMenu:
                    mainMenu.SetActive(value);
                    break;
                case UIKind.GetGimmick:
                    getGimmick.SetActive(value);
                    break;
                case UIKind.HintBtn:
                    if (value)
                        hintOn();
                    else
                        hintOff();
                    break;
                case UIKind.Fade:
                    fadeImage.SetActive(false);
                    break;
                case UIKind.NextScene:
                    isWaitNextScene = false;
                    break;
                case UIKind.Collection:
                    if (value)
                        onCollection();
                    else
                        offCollection();
                    break;
            }
        }
    }

    private InGame_ButtonManager btnManager;
    public void setBtnManager(InGame_ButtonManager manager)
    {
        btnManager = manager;
    }

    public void resetPlayData()
    {
        // Blocks input and resets gameData, then runs a one-second white fade: at fade-in end the
        // two-player flag and stage select are reset and a one-second fade-out starts, at fade-out
        // start onStageselect runs, and at fade-out end input is re-enabled.
        btnManager.dontInputOn();
        gameData.firstSetting();
        setFadeOption(Color.white, 1, 1, null, () =>
        {
            isTwoPlay = false;
            stageselect.GetComponent<StageSelectManagerParent>().resetStage();
            offStageselect();
            setFadeOut(1);
        }, onStageselect, btnManager.dontInputOff);
    }

    private void OnApplicationQuit()
    {
        // Persists gameData whenever the application quits.
        gameData.SaveData();
    }

    public delegate void LoginCallBack();
}
