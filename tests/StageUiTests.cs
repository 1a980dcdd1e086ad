/*
 * Drives the stage UI hub end to end. Each test boots the hub on saved progress, then sends taps,
 * drags or direct hub calls, and advances frames. It then checks which panels show, the carousel's
 * stage and position, the active scene and Time.timeScale. Scenes are registered on the host with
 * a build callback, so a scene load creates only what a test needs. That is often a StageChain
 * that hides Loading and shows one panel. Progress is saved before Boot wherever a test depends on
 * it, and loginCall plus one frame opens stage select.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Jobs 19-24 (stage select, stage start, scene change, pause, restart, back to the menu) through the
/// start's hub; a stage scene is registered under GameData's name and holds only what the job needs.
/// </summary>
public class StageUiTests : GameTest
{
    /// <summary>
    /// With progress at Stage1, the carousel opens on Stage1. The right arrow can step once onto
    /// Stage2, the first stage shown locked, but no further, and the left arrow steps back.
    /// </summary>
    [Fact]
    public void Job19_ArrowsMoveTheCarouselUpToTheFirstLockedStage()
    {
        // Progress Stage1 leaves stage 1 unlocked and stage 2 as the first locked one, as the
        // Lock1 and Lock2 checks below confirm.
        SaveProgress(StageNum.Stage1);
        UISceneManager hub = Boot();
        StageSwipe swipe = Find(hub, "FirstStage").GetComponent<StageSwipe>();
        GameObject right = Find(hub, "RightClicked");
        GameObject left = Find(hub, "LeftClikced");

        // loginCall plus one frame opens stage select, as the title's start button does; the
        // carousel is read only after this.
        hub.loginCall();
        Host.Step();
        // Positions are measured from the anchor, and each stage is one 2960-unit panel further
        // left. So Stage1 sits at anchor - 2960 and Stage2 at anchor - 5920.
        float anchor = swipe.Anchor.transform.localPosition.x;
        Assert.Equal(StageNum.Stage1, swipe.StageNumber);
        Assert.Equal(anchor - 2960, swipe.transform.localPosition.x);
        Assert.False(Find(hub, "Lock1").activeSelf);
        Assert.True(Find(hub, "Lock2").activeSelf);
        Assert.True(swipe.Unlocked.activeSelf);

        Click(right);
        Assert.Equal(StageNum.Stage2, swipe.StageNumber);
        // Precision 0 compares the position rounded to whole units.
        Assert.Equal(anchor - 2 * 2960, swipe.transform.localPosition.x, 0);
        Assert.True(swipe.Locked.activeSelf);
        Assert.False(swipe.Unlocked.activeSelf);

        // A second right click from the locked Stage2 leaves the stage number as it was, so the
        // carousel does not move past the first locked stage.
        Click(right);
        Assert.Equal(StageNum.Stage2, swipe.StageNumber);

        Click(left);
        Assert.Equal(StageNum.Stage1, swipe.StageNumber);
        Assert.True(swipe.Unlocked.activeSelf);
        // The first stage-select text is expected to be stage 1's English label, matching the
        // Language.ENG that SaveProgress wrote.
        Assert.Equal("StageSelect 1 (eng)", swipe.StageMenu.stageSelectText[0].Text.text);
        Assert.Empty(Host.Exceptions);
    }

    /// <summary>
    /// With Stage2 unlocked, a drag of 1480 units (half of one 2960-unit panel) changes the page.
    /// +1480 goes back to Stage1 and -1480 forward to Stage2.
    /// </summary>
    [Fact]
    public void Job19_HalfAPanelDragMovesToTheNextUnlockedStage()
    {
        UISceneManager hub = OpenStageSelect(StageNum.Stage2);
        StageSwipe swipe = Find(hub, "FirstStage").GetComponent<StageSwipe>();

        Drag(swipe, 1480f);
        Assert.Equal(StageNum.Stage1, swipe.StageNumber);
        Drag(swipe, -1480f);
        Assert.Equal(StageNum.Stage2, swipe.StageNumber);
        // After release the strip has settled on Stage2's slot, anchor - 5920, rather than staying
        // at the dragged offset.
        Assert.Equal(swipe.Anchor.transform.localPosition.x - 2 * 2960, swipe.transform.localPosition.x, 0);
        Assert.True(swipe.Unlocked.activeSelf);
        Assert.Empty(Host.Exceptions);
    }

    /// <summary>
    /// A drag forward from Stage2 is refused when Stage2 is the first locked stage: the stage stays
    /// Stage2 and its lock shows again.
    /// </summary>
    [Fact]
    public void Job19_ARefusedDragOnTheLockedStageShowsItsLockAgain()
    {
        UISceneManager hub = OpenStageSelect(StageNum.Stage1);
        StageSwipe swipe = Find(hub, "FirstStage").GetComponent<StageSwipe>();
        Click(Find(hub, "RightClicked"));
        Assert.Equal(StageNum.Stage2, swipe.StageNumber);

        Drag(swipe, -1480f);

        Assert.Equal(StageNum.Stage2, swipe.StageNumber);
        Assert.True(swipe.Locked.activeSelf);
        Assert.Empty(Host.Exceptions);
    }

    /// <summary>
    /// Tapping start fades the screen and swaps stage select for Loading. It then loads the scene
    /// registered as Stage1 and records that stage on the hub.
    /// </summary>
    [Fact]
    public void Job20_StartButtonFadesThenLoadsTheChosenStage()
    {
        SaveProgress(StageNum.Stage1);
        UISceneManager hub = Boot();
        bool built = false;
        // The Stage1 build callback only sets a flag, so the load is observed without any stage
        // content.
        Host.RegisterScene("Stage1", 3, () => built = true);
        var start = Find(hub, "StageStart_Button").GetComponent<StageStart_Button>();
        hub.loginCall();
        Host.Step();

        Click(start.gameObject);
        // After 2 seconds the fade is under way and Loading has replaced stage select; the next 2
        // seconds let the load finish.
        Frames(2f);
        Assert.True(start.FadeImage.color.a > 1f);
        Assert.True(Find(hub, "Loading").activeSelf);
        Assert.False(Find(hub, "StageSelect").activeSelf);
        Frames(2f);

        Assert.True(built);
        Assert.Equal("Stage1", SceneManager.GetActiveScene().name);
        Assert.Equal(StageNum.Stage1, hub.ThisStage);
        // The hub's nexthintTime is expected to be 1 right after the stage has loaded.
        Assert.Equal(1f, Get<float>(hub, "nexthintTime"));
        Assert.Empty(Host.Exceptions);
    }

    /// <summary>
    /// With Stage2 unlocked, the right arrow reaches Stage3, which is shown locked. The start
    /// button is then inactive in the hierarchy, so a tap on its spot loads nothing and stage
    /// select stays.
    /// </summary>
    [Fact]
    public void Job20_TheStageShownLockedHidesTheStartButtonAndAClickThereLoadsNothing()
    {
        UISceneManager hub = OpenStageSelect(StageNum.Stage2);
        StageSwipe swipe = Find(hub, "FirstStage").GetComponent<StageSwipe>();
        GameObject start = Find(hub, "StageStart_Button");

        Click(Find(hub, "RightClicked"));
        Assert.Equal(StageNum.Stage3, swipe.StageNumber);
        Assert.True(swipe.Locked.activeSelf);
        Assert.False(start.activeInHierarchy);
        Click(start);
        Frames(2f);

        // The active scene is still the first scene, so no stage load began.
        Assert.Equal(FirstScene.Name, SceneManager.GetActiveScene().name);
        Assert.True(Find(hub, "StageSelect").activeSelf);
        Assert.Empty(Host.Exceptions);
    }

    /// <summary>
    /// A scene change passes through the SceneLoderNew loader scene with Loading shown. A second
    /// request made meanwhile does not replace the first. The TEMPLE chain then hides Loading and
    /// shows the in-game menu.
    /// </summary>
    [Fact]
    public void Job21_SceneChangeWaitsInTheLoaderThenLoadsTheStageWhoseChainHidesLoading()
    {
        UISceneManager hub = Boot();
        // TEMPLE's build callback creates only the stage chain, so Loading being hidden on arrival
        // comes from that chain.
        Host.RegisterScene("TEMPLE", 2, () => StageChain(UIKind.InGameMenu));
        GameObject loading = Find(hub, "Loading");

        hub.changeSceneLoad(StageNum.TEMPLE, true);
        Frames(0.2f);
        Assert.Equal("SceneLoderNew", SceneManager.GetActiveScene().name);
        Assert.True(loading.activeSelf);
        // getIsSceneChange is true while the change runs and false once the stage has loaded, as
        // checked below.
        Assert.True(hub.getIsSceneChange);
        // This Stage2 request arrives mid-change; the final asserts show TEMPLE loaded and
        // recorded, so it had no effect.
        hub.changeSceneLoad(StageNum.Stage2, true);
        Frames(0.4f);
        // About 0.6 seconds into the change, the loading animation is on its second image, index
        // 1.
        Assert.Equal(1, loading.GetComponent<LoadingControl>().currentImage);
        Frames(1f);

        Assert.Equal("TEMPLE", SceneManager.GetActiveScene().name);
        Assert.Equal(StageNum.TEMPLE, hub.ThisStage);
        Assert.False(hub.getIsSceneChange);
        Assert.False(loading.activeSelf);
        Assert.True(Find(hub, "InGameMenu").activeSelf);
        Assert.Empty(Host.Exceptions);
    }

    /// <summary>
    /// Pausing sets the time scale to 0, shows the pause menu, hides the hint button, stops the
    /// follow camera turning and sets the BGM's dead parameter to 0.5. inGameTimeStart undoes each
    /// of these.
    /// </summary>
    [Fact]
    public void Job22_PauseStopsTimeAndEveryRegisteredObjectThenResumes()
    {
        // BootIntoStage leaves the hub in TEMPLE with the in-game menu shown by the stage chain,
        // so PauseMenu is active here.
        UISceneManager hub = BootIntoStage();
        var pause = Find(hub, "InGameMenu").GetComponent<PauseMenu>();
        // This is the emitter BuildStage placed in the GameManager's bgmEmitter field.
        var emitter = Get<FMODUnity.StudioEventEmitter>(GameManager.instens, "bgmEmitter");
        Assert.True(pause.isActiveAndEnabled);

        pause.pauseOnClick();
        Assert.Equal(0f, Time.timeScale);
        Assert.True(pause.pauseMenu.activeSelf);
        Assert.False(pause.hintBtn.activeSelf);
        Assert.True(Get<bool>(FollowCam.instens, "turningStop"));
        Assert.Equal(0.5f, emitter.GetParameter("dead"));

        pause.inGameTimeStart();
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Get<bool>(FollowCam.instens, "turningStop"));
        Assert.Equal(0f, emitter.GetParameter("dead"));
        Assert.Empty(Host.Exceptions);
    }

    /// <summary>
    /// A restart from pause reloads TEMPLE with time running again. Because the checkpoint tag was
    /// set first, the reload runs the checkpoint's load action instead of section 0's action.
    /// </summary>
    [Fact]
    public void Job23_RestartFromPauseReloadsTheStageAtItsCheckpoint()
    {
        // sectionTag is static and outlives a test; clearing it makes the first load start at
        // section 0, so Intro is shown.
        GameManager.sectionTag = null;
        UISceneManager hub = BootIntoStage(true);
        Assert.True(Shown("Intro"));
        Assert.False(Shown("Checkpoint"));
        // The trigger's action sets the section tag to CP1, the tag the stage's loadAction entry
        // is keyed on.
        Object.FindObjectOfType<ActionChangeSectionTag>().action();
        var pause = Find(hub, "InGameMenu").GetComponent<PauseMenu>();
        pause.pauseOnClick();
        // The confirm component is added onto the restart popup at run time so its click handler
        // can be called directly.
        var restart = pause.restartPopup.AddComponent<Restart_Confirm>();

        restart.ButtonClickUp();
        // Two seconds cover the reload of TEMPLE through the hub.
        Frames(2f);

        Assert.Equal("TEMPLE", SceneManager.GetActiveScene().name);
        Assert.Equal(1f, Time.timeScale);
        // BuildStage runs again on reload, so Shown looks up the new Show objects: Checkpoint is
        // on and Intro stays off.
        Assert.True(Shown("Checkpoint"));
        Assert.False(Shown("Intro"));
        Assert.Empty(Host.Exceptions);
    }

    /// <summary>
    /// Confirming a return to the main menu from pause loads MidStage, whose chain reopens stage
    /// select. Loading and the in-game menu end hidden, with time back at 1.
    /// </summary>
    [Fact]
    public void Job24_MainMenuConfirmGoesToMidStageWhichReopensStageSelect()
    {
        UISceneManager hub = BootIntoStage();
        // MidStage is built with a PLAYER-tagged object, a GameManager and a chain that shows
        // stage select in place of the in-game menu.
        Host.RegisterScene("MidStage", 4, () =>
        {
            new GameObject("Player").tag = "PLAYER";
            new GameObject("GameManager").AddComponent<GameManager>();
            StageChain(UIKind.StageSelect);
        });
        var pause = Find(hub, "InGameMenu").GetComponent<PauseMenu>();
        pause.pauseOnClick();
        var confirm = pause.mainMenuPopup.AddComponent<MainMenuPop_Confirm>();

        confirm.ButtonClickUp();
        // Two seconds cover the loader and the MidStage load, including the chain's Start.
        Frames(2f);

        Assert.Equal("MidStage", SceneManager.GetActiveScene().name);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Find(hub, "StageSelect").activeSelf);
        Assert.False(Find(hub, "Loading").activeSelf);
        Assert.False(Find(hub, "InGameMenu").activeSelf);
        Assert.Empty(Host.Exceptions);
    }

    /// <summary>
    /// Boots on a game saved at progress and opens stage select, as the title's start button does.
    /// </summary>
    static UISceneManager OpenStageSelect(StageNum progress)
    {
        SaveProgress(progress);
        UISceneManager hub = Boot();
        hub.loginCall();
        Host.Step();
        return hub;
    }

    /// <summary>
    /// Writes the save keys read on boot: stage as the first unlock level and NONE for the second.
    /// It also saves English text and turns music and effects off.
    /// </summary>
    internal static void SaveProgress(StageNum stage)
    {
        ES2.Save(stage, GameData.oneStageLockOff);
        ES2.Save(StageNum.NONE, GameData.twoStageLockOff);
        ES2.Save(Language.ENG, GameData.languageCode);
        ES2.Save(false, GameData.isMusic);
        ES2.Save(false, GameData.isEffect);
    }

    /// <summary>
    /// The stage select parts the start's first scene leaves out: the page's ScrollRect and the two
    /// move sounds. Returns the first page's swipe.
    /// </summary>
    /// <summary>
    /// A tap on the button's screen point, then time for what it started.
    /// </summary>
    static void Click(GameObject button)
    {
        Host.MousePosition = button.transform.position;
        Host.PressMouseButton(0);
        // Two seconds of frames after the press let the fades, slides and loads the tap started
        // run before the caller asserts.
        Frames(2f);
    }

    /// <summary>
    /// A drag on stage select away from its buttons: while the button is held, the strip moves by dx,
    /// as the page's ScrollRect would move it.
    /// </summary>
    static void Drag(StageSwipe swipe, float dx)
    {
        // The press lands at 30% of the screen width and half its height, a point away from the
        // arrow and start buttons, so only the drag is seen.
        Host.MousePosition = new Vector3(Screen.width * 0.3f, Screen.height / 2f, 0f);
        Host.SetMouseButton(0, true);
        // One frame with the button held, then the move, then another held frame: the swipe sees
        // the press, then the moved strip while still pressed, then the release.
        Host.Step();
        swipe.transform.localPosition += new Vector3(dx, 0f, 0f);
        Host.Step();
        Host.SetMouseButton(0, false);
        // Two seconds after release give the strip time to settle on a panel.
        Frames(2f);
    }

    /// <summary>
    /// The start of a stage's action chain: on Start it hides Loading and shows the given panel.
    /// </summary>
    static void StageChain(UIKind show)
    {
        var holder = new GameObject("StageChain");
        // The holder stays inactive while the fields are set. The components' Awake and OnEnable
        // then run only at SetActive(true), with the lists already in place.
        holder.SetActive(false);
        var ui = holder.AddComponent<ActionUIEnable>();
        Set(ui, "enableList", new List<UIKind> { show });
        Set(ui, "disableList", new List<UIKind> { UIKind.Loading });
        var auto = holder.AddComponent<ActionAutoCall>();
        // CheckFun.start makes the auto call fire from Start, running the ActionUIEnable once.
        Set(auto, "checkFun", CheckFun.start);
        Set(auto, "actionList", new List<ActionAutoCall.ActionDelayCallSet> { new ActionAutoCall.ActionDelayCallSet { action = ui } });
        holder.SetActive(true);
    }

    /// <summary>
    /// The shared playable stage (StageBuilder) with a BGM emitter on its GameManager and the stage chain
    /// that shows the in-game menu. sections: section 0 shows "Intro"; a reload at checkpoint "CP1" runs
    /// that load action instead ("Checkpoint" on); an ActionChangeSectionTag marks the checkpoint.
    /// </summary>
    internal static Stage BuildStage(bool sections)
    {
        Stage stage = StageBuilder.Build();
        GameManager manager = stage.GameManager;
        // The bgmEmitter field is filled so that pausing has an emitter on which to set the dead
        // parameter, as Job22 checks.
        Set(manager, "bgmEmitter", manager.gameObject.AddComponent<FMODUnity.StudioEventEmitter>());
        // Each build adds its own chain, so every load of this stage, restarts included, shows the
        // in-game menu again.
        StageChain(UIKind.InGameMenu);
        if (sections)
        {
            // Section 0's action is the enabled Show for Intro. The CP1 entry in loadAction shows
            // Checkpoint instead when the stage loads with that section tag.
            Set(manager, "sectionAction", new List<ActionEvnetBasicSet> { new ActionEvnetBasicSet { actionEvent = Show("Intro"), isEnable = true } });
            Set(manager, "loadAction", new List<LoadSceneAction> { new LoadSceneAction { tag = "CP1", action = Show("Checkpoint") } });
            // This trigger carries sectionTag CP1; calling its action is how Job23 sets the
            // checkpoint before restarting.
            Set(new GameObject("CheckpointTrigger").AddComponent<ActionChangeSectionTag>(), "sectionTag", "CP1");
        }
        return stage;
    }

    /// <summary>
    /// Boots the hub and loads the stage through it, as the stage select does.
    /// </summary>
    internal static UISceneManager BootIntoStage(bool sections = false)
    {
        UISceneManager hub = Boot();
        // The TEMPLE callback rebuilds the stage on every load, so a restart gets fresh objects.
        Host.RegisterScene("TEMPLE", 2, () => BuildStage(sections));
        hub.changeSceneLoad(StageNum.TEMPLE, true);
        // Two seconds cover the loader scene, the TEMPLE load and the chain's Start.
        Frames(2f);
        return hub;
    }

    static bool Shown(string name)
    {
        // GameObject.Find only finds active objects; the Show object is active, and the answer
        // comes from the target it lists first.
        var enable = GameObject.Find("Show" + name).GetComponent<ActionChangeEnable>();
        return Get<enableObjects>(enable, "OnEnableObjects").activeObj[0].gameObject.activeSelf;
    }

    static ActionEvent Show(string name)
    {
        var target = new GameObject(name);
        // The target starts inactive, so Shown reports false until the action has run.
        target.SetActive(false);
        var enable = new GameObject("Show" + name).AddComponent<ActionChangeEnable>();
        Set(enable, "isOneFrame", true);
        // Every list in both enableObjects is given an instance, empty where unused, so each
        // collection the action holds exists.
        Set(enable, "OnEnableObjects", new enableObjects
        {
            activeObj = new List<Transform> { target.transform }, colliderObj = new List<Collider>(), meshColliderObj = new List<MeshCollider>(),
            meshRendererObj = new List<Renderer>(), disperseObj = new List<dispersePixels>(), componentObj = new List<Behaviour>()
        });
        Set(enable, "OffEnableObjects", new enableObjects
        {
            activeObj = new List<Transform>(), colliderObj = new List<Collider>(), meshColliderObj = new List<MeshCollider>(),
            meshRendererObj = new List<Renderer>(), disperseObj = new List<dispersePixels>(), componentObj = new List<Behaviour>()
        });
        // The ActionChangeEnable is handed back as the ActionEvent that a section or load entry
        // calls.
        return enable;
    }
}
