/*
 * Keeps one per-scene manager that hooks the PLAYER-tagged object and the follow camera into the
 * MovePoint input singleton. On scene start it picks one event to run, using static state that
 * survives scene loads. It also handles pausing: stopTime saves and zeroes Time.timeScale and
 * fires stopeMathod, startTime restores the scale and fires startMathod, and the menu calls wrap
 * these around button toggles. Restart and scene-change calls stop FMOD sounds and run the
 * optional game-over event. They then either go through UISceneManager or through an async-load
 * coroutine guarded by isSceneChange. Fade and gimmick-cancel helpers drive UI images and a close
 * button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using FMODUnity;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Awake overwrites the static instens with whichever manager woke last, so other scripts always
/// reach the newest one.
/// </summary>
public class GameManager : MonoBehaviour, GetPlayerTran {
    [HideInInspector]
    public delegate void timeStope ();
    [HideInInspector]
    public delegate void timeStart ();

    public delegate void playerMoveCheck(Vector3 moveRange);

    /// <summary>
    /// OnDestroy clears this only when it still points to this object, so a replacement that
    /// already registered is not wiped by an older manager going away.
    /// </summary>
    public static GameManager instens = null;
    [SerializeField]
    [Tooltip("플레이어 위치 저장")]
    Transform playerTran;
    [SerializeField]
    [Tooltip("카메라 저장")]
    FollowCam camera;
    [SerializeField]
    [Tooltip("대사 매니저")]
    ScriptReaderManagerPrevious scriptManager;
    [SerializeField]
    [Tooltip("현재 섹션 넘버")]
    int sectionNum;
   
    /// <summary>
    /// Start runs at most one entry here: index 0 when it is enabled, or index sectionNum when that
    /// is above zero.
    /// </summary>
    [SerializeField]
    [Tooltip("섹션별 이벤트\n위에서 부터 순서대로 실행됨")]
    List<ActionEvnetBasicSet> sectionAction;

    /// <summary>
    /// Consulted only when the same scene starts again while sectionTag matches one of these tags;
    /// the matching event then replaces the section event.
    /// </summary>
    [SerializeField]
    List<LoadSceneAction> loadAction;

    [HideInInspector]
    public timeStope stopeMathod;
    [HideInInspector]
    public timeStart startMathod;
    public playerMoveCheck backGroundMovingObj;
    /// <summary>
    /// Static, so it survives scene loads; a reload of the same scene uses it to pick a loadAction,
    /// and any other scene resets it to null.
    /// </summary>
    public static string sectionTag;
    /// <summary>
    /// Static name of the last scene whose Start ran; comparing it with the active scene is how
    /// Start tells a reload from a new scene.
    /// </summary>
    static string sceneName;

    GameManager agoManager;

    AsyncOperation asy;
    GameObject useNavMesh;

    [SerializeField]
    private StudioEventEmitter bgmEmitter;
    /// <summary>
    /// Value that pauseOff writes back to the BGM "dead" parameter; Start resets it to 0.
    /// </summary>
    [HideInInspector]
    public float deadFMOD_Parameter;
    /// <summary>
    /// Scale that startTime restores; stopTime stores the current Time.timeScale only when
    /// isTimeCtrl is set, otherwise 1.
    /// </summary>
    float rememberTimeScale = 1;
    public float ScaleTime = 1;
    [SerializeField]
    public bool isTimeCtrl = false;

    [SerializeField]
    public GameObject btnMenu;
    [SerializeField]
    public GameObject[] btnOptions;
    [SerializeField]
    Image fadeImage;

    [SerializeField]
    ActionEvent gameOverAction;
    [SerializeField]
    GameObject gimmickCloseButton;

    /// <summary>
    /// Decides which of btnMenu and btnOptions MenuCall and closeCall show, and is flipped after
    /// each call.
    /// </summary>
    [SerializeField]
    bool isMenu;
    
    /// <summary>
    /// True while one of the coroutine loads is running; the reset and load calls return early
    /// while it is set, so repeated presses cannot start a second load.
    /// </summary>
    bool isSceneChange = false;

    public Transform getPlayerIKTran(PlayerIK iK) {
        Debug.Log("현재 만들지 않았어요");
        return null;
    }

    public Transform getPlayerIKTranModel(PlayerBody iK) {
        // Needs a PlayerCtrl on the current player object; the bone lookup itself is delegated to
        // it.
        return playerTran.GetComponent<PlayerCtrl>().getBodyTran(iK);
    }

    /// <summary>
    /// Copies the saved mute settings into the static StudioEventEmitter flags; this only ever sets
    /// them to true and never clears them.
    /// </summary>
    void OnEnable () {
        if(UISceneManager.instens!= null)
        {
            if (UISceneManager.instens.GameDataManager().IsMusicMute)
            {
                StudioEventEmitter.isMusic = true;
            }
            if (UISceneManager.instens.GameDataManager().IsEffectMute)
            {
                StudioEventEmitter.isEffect = true;
            }
        }
    }

    void Awake () {
        // Caps the frame rate at 30 from this point on, for every later scene as well.
        Application.targetFrameRate = 30;
        instens = this;
        // A PLAYER-tagged object must exist when Awake runs; FindWithTag returns null otherwise
        // and the GetComponent call throws.
        playerTran = GameObject.FindWithTag("PLAYER").GetComponent<Transform>();
        
        // The follow camera is optional; without it camera stays null and setCamPlayer does
        // nothing.
        if (GameObject.FindWithTag("FOLLOWCAM"))
        {
            camera = GameObject.FindWithTag("FOLLOWCAM").GetComponent<FollowCam>();
        }
    }

    private void OnDestroy()
    {
        // Only the manager that is still registered clears the static reference.
        if(instens == this)
        {
            instens = null;
        }
    }
  

    public void loadActionCall(string tag,GameManager agoManager) {
    }

    private void Start() {
        // With no MovePoint in the scene, Start returns before wiring the player or running any
        // event, so the scene runs with the manager alone.
        if(MovePoint.instens == null)
        {
            Debug.LogWarning("게임매니저만 존재하는 씬");
            return;
        }
        setMovePlayer();
        setCamPlayer();
        bool isSceneActionPlay = true;
        // Same scene name as the previous Start means a reload. If sectionTag equals a loadAction
        // tag, the first match runs and the section event is skipped. Example: reloading with
        // sectionTag equal to loadAction[2].tag runs only loadAction[2].
        if (sceneName == SceneManager.GetActiveScene().name)
        {
            if (sectionTag != null && !sectionTag.Equals(string.Empty))
            {
                for (int i = 0; i < loadAction.Count; i++)
                {
                    if (loadAction[i].tag == sectionTag)
                    {
                        loadAction[i].action.action();
                        isSceneActionPlay = false;
                        break;
                    }
                }
            }
        } else
        {
            // A new scene stores its name and drops the old sectionTag, so a tag from the previous
            // scene can never match here.
            sceneName = SceneManager.GetActiveScene().name;
            sectionTag = null;
        }
        if (isSceneActionPlay)
        {
            // No section events configured: nothing runs and player input is simply unlocked.
            if (sectionAction == null || sectionAction.Count <= 0)
            {
                Debug.Log("테스트모드만 허용합니다");
                MovePoint.instens.inputLockOff();
            }
            else if (sectionAction[0].actionEvent != null && sectionNum == 0 && sectionAction[0].isEnable)
            {
                // Section 0 fires only when its entry is enabled. A later sectionNum fires
                // regardless of isEnable and must be below sectionAction.Count; for example,
                // sectionNum 2 with three entries runs sectionAction[2].
                sectionAction[0].actionEvent.action();
            }
            else if (sectionNum > 0 && sectionAction[sectionNum].actionEvent != null)
            {
                sectionAction[sectionNum].actionEvent.action();
            }
        }
        // Reset after the start event, so pauseOff restores the BGM parameter to 0 unless
        // something raises it later.
        deadFMOD_Parameter = 0.0f;
    }
    public void setMoveCheck(BackGroundMoveInterface backGroundMove)
    {
        // backGroundMovingObj is multicast; every registered object receives the same
        // playerMoveCheck call, and removeMoveCheck unhooks it again.
        backGroundMovingObj += backGroundMove.playerMoveCheck;
    }
    public void removeMoveCheck(BackGroundMoveInterface backGroundMove)
    {
        backGroundMovingObj -= backGroundMove.playerMoveCheck;
    }

    // 씬과는 상관없으니 항상 여기서 가져옴
    public Transform getPlayerTran() {
        // Re-finds the player lazily whenever the cached reference reads as null, for example
        // after that object was destroyed.
        if (playerTran== null)
        {
            playerTran = GameObject.FindWithTag("PLAYER").GetComponent<Transform>();
        }
        return playerTran;
    }
    public Transform getPlayerHipTran() {
        Transform backTran = null;
        // Returns null instead of throwing when there is no player; the hip bone comes from the
        // player's PlayerCtrl.
        if (playerTran != null)
        {
            backTran = playerTran.GetComponent<PlayerCtrl>().getHipTran();
        }
        return backTran;
    }

    public ScriptReaderManagerPrevious getScriptManager()
    {
        if (scriptManager != null)
        {
            return scriptManager;
        }

        return null;
    }

    public Transform getPlayerTrans(Transform trans)
    {
        // Hands out the player only when the caller passes this manager's own transform; any other
        // transform gets null.
        if (this.transform == trans)
        {
            return getPlayerTran();
        }

        return null;
    }

    public void setMovePlayer() {
        // Registers the player's PlayerCtrl as the body MovePoint moves; it relies on
        // MovePoint.instens existing, which Start checks first.
        PlayerCtrl player = playerTran.GetComponent<PlayerCtrl>();
        if (player != null) {
            MovePoint.instens.ctrlPlayer = player;
        }
        else {
            Debug.Log("게임 매니저에서 플레이어를 넣지 못했어" + player);
        }
    }
    public void setCamPlayer() {
        if (camera != null) {
            camera.setFollowerPlayer();
        }
    }

    //  --------------------------------- 내비게이션용 메서드

    public void changeNav(GameObject nav) {
        // Only NAVIGATION-tagged objects are accepted. The previous one is deactivated first so a
        // single navigation object stays active, and passing the active one again just turns it
        // off and on.
        if(nav.tag == "NAVIGATION") {
            if (useNavMesh != null) {
                useNavMesh.SetActive(false);
            }
            nav.SetActive(true);
            useNavMesh = nav;
        }
    }

    //  ------------------------------------- TimeManageFunc

    public void pauseOn()
    {
        if (bgmEmitter != null)
        {
            // Pausing pushes the BGM "dead" parameter to 0.5; pauseOff restores
            // deadFMOD_Parameter.
            bgmEmitter.SetParameter("dead", 0.5f);
        }
    }

    public void pauseOff()
    {
        if (bgmEmitter != null)
        {
            bgmEmitter.SetParameter("dead", deadFMOD_Parameter);
        }
    }

    public void bgmTimeSlowOn()
    {
    }

    public void bgmTimeSlowOff()
    {
    }

    public void stopTime()
    {
        Debug.Log("타임 스탑");
        // Example: with isTimeCtrl set and a slowed scale of 0.5, startTime later restores 0.5;
        // without it, startTime restores 1.
        rememberTimeScale = isTimeCtrl ? Time.timeScale : 1;
        Time.timeScale = 0;
        // Invoked without a null check, so stopeMathod needs at least one subscriber before
        // stopTime runs; the same holds for startMathod in startTime.
        stopeMathod();
    }


    public void startTime()
    {
        Debug.Log("타임 재시작");
        // The time scale is not restored while the follow camera reports tuning, but startMathod
        // still fires.
        if (!FollowCam.instens.isTuning())
        {
            Time.timeScale = rememberTimeScale;
        }
        startMathod();
    }
    //  -------------------------- 모드 변경 

    public void changePlayer(PlayerCtrl nextPlayer,bool agoPlayerUnActive, bool resetMovePoint, bool resetCamFollow) {
        // Keeps the old player object so its active state can be set after the switch.
        GameObject agoPlayer = playerTran.gameObject;

        playerTran = nextPlayer.GetComponent<Transform>();
        playerTran.gameObject.SetActive(true);
        // The old player stays active only when agoPlayerUnActive is false; if nextPlayer is the
        // same object, this line decides its final state.
        agoPlayer.SetActive(agoPlayerUnActive == false);
        if (resetMovePoint) {
            // The new PlayerCtrl must be registered before resetMovePoint runs, so later moves
            // drive the new player.
            setMovePlayer();
            MovePoint.instens.resetMovePoint();
        }if (resetCamFollow) {
            setCamPlayer();
        }
    }

    public void MenuDisable () {
        btnMenu.gameObject.SetActive(false);
        for(int i = 0; i < btnOptions.Length; i++) {
            btnOptions[i].gameObject.SetActive(false);
        }
        // The fade image is optional and only toggled when assigned.
        if (fadeImage != null) {
            fadeImage.gameObject.SetActive(false);
        }
    }

    public void MenuEnable() {
        btnMenu.gameObject.SetActive(true);
        for (int i = 0; i < btnOptions.Length; i++) {
            btnOptions[i].gameObject.SetActive(true);
        }
        if (fadeImage != null) {
            fadeImage.gameObject.SetActive(true);
        }
    }

    public void MenuCall () {
        stopTime();
        // Example: with isMenu false, the first call hides btnMenu and shows the options, then
        // sets isMenu so a second call would do the reverse.
        btnMenu.SetActive(isMenu);
        for (int i = 0; i < btnOptions.Length; i++) {
            btnOptions[i].SetActive(!isMenu);
        }
        isMenu = true;
    }

    public void closeCall () {
        startTime();
        // Uses isMenu as left by MenuCall, so after a MenuCall this shows btnMenu again and hides
        // the options before clearing the flag.
        btnMenu.SetActive(isMenu);
        for (int i = 0; i <  btnOptions.Length; i++) {
            btnOptions[i].SetActive(!isMenu);
        }
        isMenu = false;
    }


    public void resetAllCall ()
    {
        // Sounds are stopped only when the list has entries.
        if (RuntimeManager.FSoundList.Count > 0)
        {
            RuntimeManager.FSoundStop();
        }
        if(gameOverAction != null)
        {
            gameOverAction.action();
        }

        // Time is restarted before loading build index 0, so that scene does not begin with a zero
        // time scale.
        startTime();
        sectionTag = null;
        // sectionTag was just cleared, so the first scene runs its section event rather than a
        // load action.
        SceneManager.LoadScene(0);
        Debug.Log("1번 스테이지로 이동합니다");
    }

    public void resetGameCall() {
        // Ignored while a coroutine load is already running.
        if (isSceneChange)
        {
            return;
        }
        if (RuntimeManager.FSoundList.Count > 0) {
            RuntimeManager.FSoundStop();
        }
        if (gameOverAction != null)
        {
            gameOverAction.action();
        }
        // Reloads the active scene through Loading_Func; sectionTag is kept, so Start in the
        // reloaded scene can run the matching load action.
        StartCoroutine(Loading_Func(SceneManager.GetActiveScene().name));
        
    }
    public void deathResetGameCall()
    {
        if (isSceneChange)
        {
            return;
        }
        if (RuntimeManager.FSoundList.Count > 0)
        {
            RuntimeManager.FSoundStop();
        }
        if (gameOverAction != null)
        {
            gameOverAction.action();
        }
        // Unlike resetGameCall, this path calls startTime after the load finishes.
        StartCoroutine(Loding_UnTimeStopScene(SceneManager.GetActiveScene().name));
    }
    
    /// <summary>
    /// 시간이 멈추지 않는 씬으로 이동
    /// </summary>
    public void unloadThisScene()
    {
        UISceneManager.instens.changeSceneLoad(StageNum.MidStage, false);
    }

    public void lodingSceneUnTimeStop(StageNum name)
    {
        if (isSceneChange)
        {
            return;
        }
        if (RuntimeManager.FSoundList.Count > 0)
        {
            RuntimeManager.FSoundStop();
        }
        UISceneManager.instens.changeSceneLoad(name,true);
    }

    public IEnumerator Loding_UnTimeStopScene(string name)
    {
        Debug.LogError("오오오 이전 씬으로 로드하려 하는군요! 버그입니다!");
        // Set before the wait so that calls made during the delay are rejected.
        isSceneChange = true;
        yield return new WaitForSeconds(0.4f);
        asy = SceneManager.LoadSceneAsync(name);
        // Holding activation lets the load finish in the background before the scene switches.
        asy.allowSceneActivation = false;
        while (!asy.isDone)
        {  
            // Unity reports 0.9 once loading is done and only activation is pending; activation is
            // then allowed and isDone follows.
            if (asy.progress >= 0.9f)
            {
                asy.allowSceneActivation = true;
            }
            yield return null;
        }
        isSceneChange = false;
        startTime();
    }

    public void fadeOn(Color ago, Color next, float time, bool isEnable)
    {
        Image[] images = null;
        // Without a fade image, nothing is faded and the call only logs.
        if (fadeImage == null)
        {
            Debug.Log("게임오버용 페이드 이미지가 설정되어있지 않습니다");
            return;
        }
        images = fadeImage.GetComponentsInChildren<Image>();
        // An inactive image is switched on first, because a hidden image would not show the tween.
        if (!fadeImage.isActiveAndEnabled)
        {
            fadeImage.gameObject.SetActive(true);
            fadeImage.enabled = true;
        }
        fadeImage.color = ago;
        // SetUpdate(true) runs the tween on unscaled time, so the fade still plays while
        // Time.timeScale is 0.
        fadeImage.DOColor(next, time).SetUpdate(true);
        if (images != null && images.Length>0)
        {
            // Children start as fully transparent white and fade to opaque white over the same
            // time; GetComponentsInChildren also returns fadeImage itself, which is skipped so
            // its own color and tween are kept.
            Color child = Color.white;
            child.a = 0;
            for(int i = 0; i < images.Length; i++)
            {
                if (images[i] == fadeImage)
                {
                    continue;
                }
                images[i].color = child;
                images[i].DOColor(Color.white, time).SetUpdate(true);
            }           
        }
    }
    

    /// <summary>
    /// 로딩 
    /// </summary>
    public void loding_Scene(StageNum name)
    {
        // Returns while UISceneManager reports a scene change in progress; the actual load is left
        // to changeSceneLoad.
        if (UISceneManager.instens.getIsSceneChange)
        {
            return;
        }
        if (RuntimeManager.FSoundList.Count > 0)
        {
            RuntimeManager.FSoundStop();
        }
        
        UISceneManager.instens.changeSceneLoad(name, false);
    }
    //비동기식 로딩
    public IEnumerator Loading_Func(string name)
    {
        Debug.LogError("이전 씬 로드 방식 이거 쓰면 버그임");
        isSceneChange = true;
        yield return new WaitForSeconds(0.4f);
        // No activation hold here: the scene switches as soon as it has loaded, and the loop only
        // waits until the operation reports done.
        AsyncOperation asd = SceneManager.LoadSceneAsync(name);
        WaitForEndOfFrame wait = new WaitForEndOfFrame();
        while (!asd.isDone)
        {
            yield return wait;
        }

        isSceneChange = false;
    }

    //기믹 전부 포기 버튼용
    public void gimmickCloseOn()
    {
        // Shows the cancel-all button when assigned; otherwise it only logs.
        if(gimmickCloseButton!= null)
        gimmickCloseButton.SetActive(true);
        else
        {
            Debug.Log("취소버튼 미설정됌");
        }
    }

    public void gimmickCloseOff()
    {
        if (gimmickCloseButton != null)
            gimmickCloseButton.SetActive(false);
    }
    public void gimmickCloseCall()
    {
        Debug.Log("기믹 사용을 중지합니다");
        gimmickCloseOff();
        // Sends the player object to MovePoint as the clicked target; player-tagged targets are
        // the case the state handlers use to release a gimmick.
        MovePoint.instens.checkMoveStateSandPlayer();
    }
}
