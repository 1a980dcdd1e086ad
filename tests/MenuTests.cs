/*
 * Seeds the save store through ES2, boots the game, and then calls menu components directly or
 * drives them with simulated keys and mouse presses. The tests assert which panels are active,
 * what was saved, which text rows are shown and, usually, that the host logged no exception. Seed
 * writes the keys a saved game holds and BootSaved boots on top of them, while other tests call
 * Boot without seeding. Components are mostly added to holders made inactive by Inactive, set up
 * with Set, and only then activated. Show and Button build the panel actions and pointer buttons
 * the tests trigger.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

/// <summary>
/// Jobs 3-18 (JOBS.md §2 A and B): title, permission, version, letterbox, video, login, menu options,
/// localisation, reset, credits, contact, collection, achievements, exit and button routing.
/// </summary>
public class MenuTests : GameTest
{
    [Fact]
    public void Job03_TitleAndStatusMessagesShowTheirRowsInTheSavedLanguage()
    {
        // Only the saved language matters here: both rows must come out in the kor column.
        Seed(StageNum.NONE, Language.KOR);
        Boot();
        var title = UnityEngine.Object.FindObjectOfType<GameStartController>();
        // MessageNumber picks each text's row. The asserted strings name the table, the row and
        // the language column, so a wrong row or a wrong language shows up in the text.
        Find(title, "Status").GetComponent<GameStart_Status>().MessageNumber = 2;
        Find(title, "Message").GetComponent<GameStartUI_Message>().MessageNumber = 3;
        Frames(4f);

        Host.PressKey(KeyCode.Space);
        Frames(4f);

        Assert.Equal("StatusMessage 2 (kor)", Find(title, "Status").GetComponent<Text>().text);
        Assert.Equal("GameStartUI 3 (kor)", Find(title, "Message").GetComponent<Text>().text);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Job04_PermissionCheckOffAndroidGoesStraightToItsCheckAction()
    {
        UISceneManager hub = BootSaved();
        // The checker's two actions are set while it is inactive, and it is activated before the
        // call.
        var checker = Inactive("PermissionChecker").AddComponent<PermissionChecker>();
        Set(checker, "checkAction", Show(UIKind.MainMenu));
        Set(checker, "nextAction", Show(UIKind.StageSelect));
        checker.gameObject.SetActive(true);
        // The permission entry is reached the way a scene reaches it, through an
        // ActionCallSendFunction that names PermissionFirstStart on the checker's object.
        var call = new GameObject("CallPermission").AddComponent<ActionCallSendFunction>();
        Set(call, "gameObject", checker.gameObject);
        Set(call, "fuctionName", "PermissionFirstStart");

        call.action();

        // Off Android the check action runs and the next action does not, and no dont-ask key is
        // written.
        Assert.True(Find(hub, "MainMenu").activeSelf);
        Assert.False(Find(hub, "StageSelect").activeSelf);
        Assert.False(ES2.Exists("Permission?tag=dont"));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Job05_VersionCheckGoesOnAndShowsTheVersion()
    {
        UISceneManager hub = BootSaved();
        var holder = Inactive("Version");
        holder.AddComponent<Text>();
        holder.AddComponent<VersionCheckText>();
        var checker = holder.AddComponent<VersionChecker>();
        Set(checker, "trueAction", Show(UIKind.MainMenu));
        holder.SetActive(true);
        Host.Step();

        // When versionCheck passes, the true action shows the main menu, and the label reads Ver_
        // followed by the application version.
        checker.versionCheck();

        Assert.True(Find(hub, "MainMenu").activeSelf);
        Assert.Equal("Ver_" + Application.version, holder.GetComponent<Text>().text);
    }

    [Fact]
    public void Job06_ResolutionLetterboxesEveryCameraToThreeByTwoAgainAfterALoad()
    {
        // A 2400 by 1080 screen has an aspect of about 2.22, wider than 3:2.
        Host.SetScreenSize(2400, 1080);
        // Scene Next, at build index 2, brings its own Camera, so the second check covers a camera
        // that did not exist when the resolution component started.
        Host.RegisterScene("Next", 2, () => new GameObject("Camera").AddComponent<Camera>());
        new GameObject("Camera").AddComponent<Camera>();
        var holder = Inactive("Resolution");
        var resolution = holder.AddComponent<GameStart_Resolution>();
        var bar = new GameObject("Bar");
        bar.transform.SetParent(holder.transform);
        bar.AddComponent<Camera>();
        resolution.m_objBackScissor = bar;
        // self is static and outlives a single test, so it is cleared before this instance starts.
        GameStart_Resolution.self = null;

        holder.SetActive(true);
        AssertLetterboxed(2);
        // After the load there must still be exactly two bars, and the new scene camera must get
        // the same rect.
        SceneManager.LoadScene("Next");
        Host.Step();
        AssertLetterboxed(2);
        Assert.Empty(Host.Exceptions);
    }

    /// <summary>
    /// Instantiated copies carry Clone in their names, so rects collects just the bar cameras. For
    /// a 3:2 view on 2400 by 1080 the camera width is 1.5 / 2.222 = 0.675, and x is (1 - 0.675) / 2
    /// = 0.1625. The bars fill the two margins, one at x 0 and one at x 0.8375, each 0.1625 wide.
    /// </summary>
    static void AssertLetterboxed(int bars)
    {
        var rects = new List<Rect>();
        foreach (Camera camera in Camera.allCameras)
        {
            if (camera.name.Contains("Clone"))
            {
                rects.Add(camera.rect);
            }
        }
        // Array.Find returns the first camera named exactly Camera, and the rect checks compare to
        // four decimals.
        Camera scene = Array.Find(Camera.allCameras, c => c.name == "Camera");
        Assert.Equal(0.1625f, scene.rect.x, 4);
        Assert.Equal(0.675f, scene.rect.width, 4);
        Assert.Equal(bars, rects.Count);
        Assert.Contains(rects, r => Math.Abs(r.x) < 1e-4f && Math.Abs(r.width - 0.1625f) < 1e-4f);
        Assert.Contains(rects, r => Math.Abs(r.x - 0.8375f) < 1e-4f && Math.Abs(r.width - 0.1625f) < 1e-4f);
    }

    [Fact]
    public void Job06_CameraRatioPillarboxesScreensWiderThan19By9()
    {
        // At 2400 by 1000 the aspect is 2.4, above 19:9 (about 2.111). The width becomes 2.111 /
        // 2.4 = 0.8796 and x becomes (1 - 0.8796) / 2 = 0.0602, with the full height kept.
        Host.SetScreenSize(2400, 1000);
        var camera = Inactive("Camera").AddComponent<Camera>();
        camera.gameObject.AddComponent<SetCameraRatio>();

        camera.gameObject.SetActive(true);

        Assert.Equal(0.0602f, camera.rect.x, 4);
        Assert.Equal(0.8796f, camera.rect.width, 4);
        Assert.Equal(1f, camera.rect.height, 3);
    }

    [Fact]
    public void Job07_VideoPlaysWaitsItsLengthThenFiresTheEndAction()
    {
        UISceneManager hub = BootSaved();
        var holder = Inactive("Video");
        var player = holder.AddComponent<VideoPlayer>();
        // The clip lasts 2.0, and with 0.5 before it and 0.5 after it the end action is due at
        // 3.0.
        player.clip = VideoClip.Create("Intro", 2.0);
        var video = holder.AddComponent<VideoManager>();
        Set(video, "video", player);
        Set(video, "startDelayTime", 0.5f);
        Set(video, "endDelayTime", 0.5f);
        Set(video, "actionEnd", Show(UIKind.MainMenu));
        holder.SetActive(true);

        // At 1.0 the video is playing. By 1 + 1.8 = 2.8 the end action must not have fired, and by
        // 3.2 it must have.
        Frames(1f);
        Assert.True(player.isPlaying);
        Frames(1.8f);
        Assert.False(Find(hub, "MainMenu").activeSelf);
        Frames(0.4f);
        Assert.True(Find(hub, "MainMenu").activeSelf);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Job08_FirstPlayLogsInAndLoadsTempleThroughTheLoadingScene()
    {
        // Nothing is seeded, so the language comes from the system language, Japanese, and sign-in
        // is set to succeed.
        Host.SystemLanguage = SystemLanguage.Japanese;
        EasyMobile.GameServices.SetSignInResult(true);
        Boot();
        var scenes = new List<string>();

        Find(UnityEngine.Object.FindObjectOfType<GameStartController>(), "StartButton").GetComponent<Button>().onClick.Invoke();
        // The active scene is recorded only when it differs from the last one recorded, so scenes
        // lists the order of distinct scenes, not how long each lasted.
        for (int i = 0; i < 90; i++)
        {
            Host.Step();
            string name = SceneManager.GetActiveScene().name;
            if (scenes.Count == 0 || scenes[scenes.Count - 1] != name)
            {
                scenes.Add(name);
            }
        }

        Assert.Equal(new[] { "Title", "SceneLoderNew", "TEMPLE" }, scenes);
        Assert.Equal(Language.JPN, UISceneManager.instens.GameDataManager().LanguageCode);
        // A first play saves TEMPLE as the unlocked stage and sets the login flag, and the logout
        // button is shown because sign-in succeeded.
        Assert.Equal(StageNum.TEMPLE, ES2.Load<StageNum>(GameData.oneStageLockOff));
        Assert.True(ES2.Load<bool>("saveData?tag=login"));
        Assert.True(Find(UISceneManager.instens, "LogoutUI").activeSelf);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Job08_SavedStageOpensStageSelectAndASavedLogoutStaysSignedOut()
    {
        // The seed saves login as false, a saved logout, even though a sign-in would succeed if
        // tried.
        Seed(StageNum.Stage2, Language.ENG);
        EasyMobile.GameServices.SetSignInResult(true);
        UISceneManager hub = Boot();

        // loginCall opens stage select on the saved stage and must leave the game services
        // uninitialised, because the saved logout is respected.
        hub.loginCall();
        Assert.True(Find(hub, "StageSelect").activeSelf);
        Assert.Equal(StageNum.Stage2, Get<StageNum>(hub, "thisStage"));
        Assert.False(EasyMobile.GameServices.IsInitialized());

        // Logging in from the main menu saves the flag as true and swaps the login button for the
        // logout one.
        hub.onMainMenu();
        hub.GetComponentInChildren<MainMenuController>().Login_Control();
        Assert.True(ES2.Load<bool>("saveData?tag=login"));
        Assert.True(Find(hub, "LogoutUI").activeSelf);
        Assert.False(Find(hub, "LoginUI").activeSelf);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Job09_MuteTogglesSaveTheFlagAndMuteTheEffectEmitters()
    {
        UISceneManager hub = BootSaved();
        var menu = hub.GetComponentInChildren<MainMenuController>(true);
        var buttonSound = Find(hub, "ButtonSound").GetComponent<FMODUnity.StudioEventEmitter>();
        hub.onMainMenu();
        Host.Step();

        // The seed saved both flags as false, so toggling both flips them to true, which means
        // muted: the button emitter is muted and btnSoundCall plays nothing.
        menu.SFX_Control();
        menu.BGM_Control();
        int played = buttonSound.PlayCount + buttonSound.OneShotCount;
        hub.btnSoundCall();

        Assert.True(ES2.Load<bool>(GameData.isEffect));
        Assert.True(ES2.Load<bool>(GameData.isMusic));
        Assert.True(buttonSound.isMute);
        Assert.Equal(played, buttonSound.PlayCount + buttonSound.OneShotCount);
        // UI_Buttons[1] is the effects button and UI_Buttons[0] the music button, and each shows
        // its off sprite.
        Assert.Equal("SFX off", menu.UI_Buttons[1].GetComponent<Image>().sprite.name);
        Assert.Equal("BGM off", menu.UI_Buttons[0].GetComponent<Image>().sprite.name);

        // A second effects toggle unmutes the emitter, so the next button sound is counted as
        // played.
        menu.SFX_Control();
        hub.btnSoundCall();
        Assert.False(ES2.Load<bool>(GameData.isEffect));
        Assert.False(buttonSound.isMute);
        Assert.True(buttonSound.PlayCount + buttonSound.OneShotCount > played);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Job09_SwitchingSoundBackOnAfterAMutedBootPlaysTheEmittersInTheSameSession()
    {
        Seed(StageNum.Stage1, Language.ENG);
        // Both flags are overwritten with true after seeding, so this boot starts muted.
        ES2.Save(true, GameData.isMusic);
        ES2.Save(true, GameData.isEffect);
        UISceneManager hub = Boot();
        var menu = hub.GetComponentInChildren<MainMenuController>(true);
        var buttonSound = Find(hub, "ButtonSound").GetComponent<FMODUnity.StudioEventEmitter>();
        // The BGM emitter is added only after boot, so FModSoundMute.init is called again by hand
        // before the toggles.
        var music = Find(hub, "ButtonSound").AddComponent<FMODUnity.StudioEventEmitter>();
        music.soundType = FMODUnity.FMODSoundType.BGM;
        hub.GetComponent<FModSoundMute>().init();
        hub.onMainMenu();
        Host.Step();

        menu.SFX_Control();
        menu.BGM_Control();
        hub.btnSoundCall();

        // Unmuting must take effect within the same session: the button sound plays and the music
        // emitter is playing.
        Assert.False(ES2.Load<bool>(GameData.isEffect));
        Assert.False(ES2.Load<bool>(GameData.isMusic));
        Assert.True(buttonSound.PlayCount + buttonSound.OneShotCount > 0);
        Assert.True(music.IsPlaying());
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Job10_LanguagePreviewConfirmSavesCancelRestores()
    {
        UISceneManager hub = BootSaved();
        var set = hub.GetComponentInChildren<LanguageSet>(true);
        var buttons = new Dictionary<Language, Language_Button>();
        foreach (Language_Button button in set.GetComponentsInChildren<Language_Button>(true))
        {
            buttons[button.ButtonNumber] = button;
        }
        hub.onMainMenu();
        set.gameObject.SetActive(true);
        Host.Step();
        var menu = hub.GetComponentInChildren<MainMenuController>();

        // Picking Japanese only previews it: the language panel switches to jpn while the main
        // menu stays on eng until ConfirmLanguage.
        buttons[Language.JPN].ButtonClickUp();
        Assert.Equal("InGameUI 8 (jpn)", set.ui_Text[0].Text.text);
        Assert.Equal("InGameUI 6 (eng)", menu.ui_Text[0].Text.text);
        set.ConfirmLanguage();
        Assert.Equal("InGameUI 6 (jpn)", menu.ui_Text[0].Text.text);

        // A later pick of Korean followed by cancel must fall back to the confirmed Japanese, both
        // in memory and in the save.
        buttons[Language.KOR].ButtonClickUp();
        set.CancelLanguage();
        Assert.Equal(Language.JPN, hub.GameDataManager().LanguageCode);
        Assert.Equal(Language.JPN, ES2.Load<Language>(GameData.languageCode));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Job10_ConfirmWithoutAChoiceThenCancelKeepsTheSavedLanguage()
    {
        Seed(StageNum.Stage1, Language.JPN);
        UISceneManager hub = Boot();
        var set = hub.GetComponentInChildren<LanguageSet>(true);
        Language_Button korean = Array.Find(set.GetComponentsInChildren<Language_Button>(true), b => b.ButtonNumber == Language.KOR);
        hub.onMainMenu();
        set.gameObject.SetActive(true);
        Host.Step();

        // A confirm before any pick, followed by a pick of Korean and a cancel, must leave the
        // saved Japanese in place.
        set.ConfirmLanguage();
        korean.ButtonClickUp();
        set.CancelLanguage();

        Assert.Equal(Language.JPN, hub.GameDataManager().LanguageCode);
        Assert.Empty(Host.Exceptions);
    }

    /// <summary>
    /// Language.None has no column of its own, so the expected text, font and font-size entry all
    /// fall back to English.
    /// </summary>
    [Theory]
    [InlineData(Language.KOR, "kor")]
    [InlineData(Language.CHI_1, "chi1")]
    [InlineData(Language.CHI_2, "chi2")]
    [InlineData(Language.JPN, "jpn")]
    [InlineData(Language.None, "eng")]
    public void Job11_TextTakesTheColumnAndFontOfTheGameLanguage(Language code, string column)
    {
        UISceneManager hub = Boot();
        hub.GameDataManager().changeLanguage(code);
        var holder = Inactive("Label");
        holder.AddComponent<Text>();
        var text = holder.AddComponent<TextLocalizing>();
        // The size entry for the expected language is set to 40 before activation, so the size
        // assertion shows the entry was looked up with the same fallback.
        Get<LanguageFontSizeDictionary>(text, "fontSize")[code == Language.None ? Language.ENG : code] = 40;
        holder.SetActive(true);

        text.setText(UISceneManager.DataInGameUI.dataArray[3]);

        Assert.Equal("InGameUI 3 (" + column + ")", text.Text.text);
        Assert.Same(hub.fonts[code == Language.None ? Language.ENG : code], text.Text.font);
        Assert.Equal(40, text.Text.fontSize);
    }

    [Fact]
    public void Job12_ResetConfirmSavesFirstStageAndReopensStageSelect()
    {
        Seed(StageNum.Stage3, Language.ENG);
        UISceneManager hub = Boot();
        hub.onMainMenu();
        GameObject resetPanel = Find(hub, "ResetSet");
        resetPanel.SetActive(true);
        var confirm = Button<Reset_Confirm>(resetPanel, "Confirm");
        Host.Step();
        // Once the panel is active, its ui_Text[3] shows row 15.
        Assert.Equal("InGameUI 15 (eng)", resetPanel.GetComponent<ResetSet>().ui_Text[3].Text.text);

        // Confirm blocks input at once. After the wait, both the save and the data manager hold
        // TEMPLE, stage select and its first-stage panel are shown, the main menu is closed, and
        // input is unblocked again.
        confirm.ButtonClickUp();
        Assert.True(Get<bool>(hub.GetComponent<InGame_ButtonManager>(), "isDontInput"));
        Frames(3f);

        Assert.Equal(StageNum.TEMPLE, ES2.Load<StageNum>(GameData.oneStageLockOff));
        Assert.Equal(StageNum.TEMPLE, hub.GameDataManager().OneStageLockOff);
        Assert.True(Find(hub, "StageSelect").activeSelf);
        Assert.True(Find(hub, "FirstStage").activeSelf);
        Assert.False(Find(hub, "MainMenu").activeSelf);
        Assert.False(Get<bool>(hub.GetComponent<InGame_ButtonManager>(), "isDontInput"));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Job12_ResetPanelCancelAndConfirmEachCloseIt()
    {
        UISceneManager hub = BootSaved();
        hub.onMainMenu();
        var reset = Find(hub, "ResetSet").GetComponent<ResetSet>();

        // The panel is reopened before each delegate runs, so cancel and confirm are each shown to
        // close it, and neither closes the main menu.
        foreach (Action close in new Action[] { reset.CancelReset, reset.ConfirmReset })
        {
            reset.gameObject.SetActive(true);
            close();
            Assert.False(reset.gameObject.activeSelf);
        }
        Assert.True(Find(hub, "MainMenu").activeSelf);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Job13_CreditsShowTheirTextsAndHoldSpeedsTheRollUp()
    {
        UISceneManager hub = BootSaved();
        hub.onMainMenu();
        GameObject credits = Find(hub, "Createdby");
        // StaffSkip is given a fresh Animator as ani, so the roll speed can be read back from its
        // aniSpeed parameter.
        var roll = credits.AddComponent<Animator>();
        Set(credits.AddComponent<StaffSkip>(), "ani", roll);
        credits.SetActive(true);
        Host.Step();

        var texts = credits.GetComponent<Createdby>().ui_Text;
        // ui_Text entries 0 to 5 hold rows 22, 10, 24, 23, 25 and 26 of the in-game table, in that
        // order.
        int[] rows = { 22, 10, 24, 23, 25, 26 };
        for (int i = 0; i < rows.Length; i++)
        {
            Assert.Equal("InGameUI " + rows[i] + " (eng)", texts[i].Text.text);
        }
        // Holding the left mouse button raises the roll speed to 4, and releasing it returns the
        // speed to 1.
        Host.SetMouseButton(0, true);
        Host.Step();
        Assert.Equal(4f, roll.GetFloat("aniSpeed"));
        Host.SetMouseButton(0, false);
        Host.Step();
        Assert.Equal(1f, roll.GetFloat("aniSpeed"));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Job14_ContactOpensTheCompanySite()
    {
        UISceneManager hub = Boot();
        // Console.Out is swapped for a StringWriter around the call, and the finally block puts
        // the old writer back even if the call throws.
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            hub.GetComponentInChildren<MainMenuController>(true).Contact_Control();
        }
        finally
        {
            Console.SetOut(console);
        }

        // The assertion looks for an OpenURL line in the captured output.
        Assert.Contains("OpenURL: https://www.wellalio.com/", output.ToString());
    }

    [Fact]
    public void Job15_CollectedPieceIsSavedShownAndHiddenNextTime()
    {
        UISceneManager hub = Boot();
        ActionUICollectionGet pickup = CollectionPickup("Photo1", 1, out GameObject root);
        Host.Step();

        // Picking up piece 1 opens the collection panel with only pieceImages[1] lit.
        pickup.action();
        Host.Step();

        var pieces = hub.collectionManager.pieceImages;
        Assert.True(Find(hub, "Collection").activeSelf);
        Assert.True(pieces[1].enabled);
        Assert.False(pieces[0].enabled);
        // Space closes the panel, and stage select is shown after it.
        Host.PressKey(KeyCode.Space);
        Host.Run(3);
        Assert.False(Find(hub, "Collection").activeSelf);
        Assert.True(Find(hub, "StageSelect").activeSelf);

        // A new pickup of the same photo and piece hides its own root, because that piece is
        // already collected, while piece 2 of the same photo stays active.
        CollectionPickup("Photo1", 1, out GameObject again);
        CollectionPickup("Photo1", 2, out GameObject other);
        Assert.False(again.activeSelf);
        Assert.True(other.activeSelf);
        Assert.Empty(Host.Exceptions);
    }

    /// <summary>
    /// Builds root, a Trigger child and an inactive Action grandchild that holds the pickup. The
    /// fields are set while Action is inactive and it is activated last, so its start-up code sees
    /// photoTag and pieceNum. root is returned so the caller can check whether the pickup hid it.
    /// </summary>
    static ActionUICollectionGet CollectionPickup(string photo, int piece, out GameObject root)
    {
        root = new GameObject("Pickup");
        var trigger = new GameObject("Trigger");
        trigger.transform.SetParent(root.transform);
        var holder = new GameObject("Action");
        holder.SetActive(false);
        holder.transform.SetParent(trigger.transform);
        var action = holder.AddComponent<ActionUICollectionGet>();
        Set(action, "photoTag", photo);
        Set(action, "pieceNum", piece);
        holder.SetActive(true);
        return action;
    }

    [Fact]
    public void Job16_AchievementUnlocksOncePerTitleOnlyWhenSignedIn()
    {
        UISceneManager hub = Boot();
        var first = Achievement("FirstStep");
        var saved = Achievement("Saved");
        // Saved is marked as already unlocked in the save before anything runs.
        ES2.Save(true, "AchievementCheck?tag=Saved");

        // While signed out, the action must neither unlock an achievement nor save a key.
        first.action();
        Assert.Empty(EasyMobile.GameServices.UnlockedAchievements);
        Assert.False(ES2.Exists("AchievementCheck?tag=FirstStep"));

        // After signing in through the menu, FirstStep unlocks and is saved, Saved is skipped
        // because of its save key, and the achievements screen is shown once.
        EasyMobile.GameServices.SetSignInResult(true);
        var menu = hub.GetComponentInChildren<MainMenuController>(true);
        menu.Login_Control();
        first.action();
        saved.action();
        menu.Achievment_Control();

        Assert.Equal(new[] { "FirstStep" }, EasyMobile.GameServices.UnlockedAchievements);
        Assert.True(ES2.Load<bool>("AchievementCheck?tag=FirstStep"));
        Assert.Equal(1, EasyMobile.GameServices.AchievementsUIShown);
        Assert.Empty(Host.Exceptions);
    }

    /// <summary>
    /// global_ID is both the achievement sent to the game services and the tag of its
    /// AchievementCheck save key, as the Job16 assertions show.
    /// </summary>
    static ActionUIAchievement Achievement(string title)
    {
        var action = new GameObject("Achievement").AddComponent<ActionUIAchievement>();
        Set(action, "global_ID", title);
        return action;
    }

    [Fact]
    public void Job17_ExitPopupClosesOnBackOrCancelAndConfirmQuits()
    {
        UISceneManager hub = Boot();
        GameObject popup = Find(hub, "ExitPopup");
        // BackButtonManager is given the popup to hide, so the Escape press below closes it.
        var back = popup.AddComponent<BackButtonManager>();
        Set(back, "backUnActives", new List<GameObject> { popup });
        var cancel = Button<Exit_Cancel>(popup, "Cancel");
        var confirm = Button<Exit_Confirm>(popup, "Confirm");

        hub.onExitGame();
        Host.Step();
        Assert.Equal("InGameUI 19 (eng)", popup.GetComponent<ExitGame>().ui_text[0].Text.text);
        Host.PressKey(KeyCode.Escape);
        Host.Run(2);
        Assert.False(popup.activeSelf);

        hub.onExitGame();
        cancel.ButtonClickUp();
        Assert.False(popup.activeSelf);
        Assert.False(Host.QuitRequested);

        // Stage4 is set in memory just before confirming, and the quit must save it, as the ES2
        // load then shows.
        hub.onExitGame();
        hub.GameDataManager().OneStageLockOff = StageNum.Stage4;
        confirm.ButtonClickUp();
        Assert.True(Host.QuitRequested);
        Assert.Equal(StageNum.Stage4, ES2.Load<StageNum>(GameData.oneStageLockOff));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Job18_InGameButtonManagerClicksTheTaggedButtonUnderThePointer()
    {
        UISceneManager hub = Boot();
        // The button carries the Button tag, which is what the manager checks under the pointer.
        var confirm = Button<Exit_Confirm>(hub.gameObject, "QuitButton");
        confirm.tag = "Button";
        Host.Step();
        Vector2 centre = new Vector2(Screen.width / 2f, Screen.height / 2f);

        // A press at the centre swaps in the pressed sprite, ButtonImage[1]. A release 30 to the
        // right, still inside the 200-wide button, must not click and brings back ButtonImage[0].
        Host.MousePosition = centre;
        Host.SetMouseButton(0, true);
        Host.Step();
        Assert.Same(confirm.ButtonImage[1], confirm.GetComponent<Image>().sprite);
        Host.MousePosition = centre + new Vector2(30f, 0f);
        Host.SetMouseButton(0, false);
        Host.Step();
        Assert.False(Host.QuitRequested);
        Assert.Same(confirm.ButtonImage[0], confirm.GetComponent<Image>().sprite);

        // A press and release at the same spot does click, and quit is requested.
        Host.MousePosition = centre;
        Host.PressMouseButton(0);
        Host.Run(3);
        Assert.True(Host.QuitRequested);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Job18_TitleButtonManagerClicksOnlyOnTheExactPressPosition()
    {
        Boot();
        var title = UnityEngine.Object.FindObjectOfType<GameStartController>();
        // The title has its own GameStart_ButtonManager, which raycasts against the title canvas.
        title.gameObject.AddComponent<GameStart_ButtonManager>().RaycastCanvas = title.GetComponent<Canvas>();
        var confirm = Button<Exit_Confirm>(title.gameObject, "QuitButton");
        confirm.tag = "Button";
        Host.Step();
        Vector2 centre = new Vector2(Screen.width / 2f, Screen.height / 2f);

        Host.MousePosition = centre;
        Host.SetMouseButton(0, true);
        Host.Step();
        // Even a move of 1 along x between press and release cancels the click.
        Host.MousePosition = centre + new Vector2(1f, 0f);
        Host.SetMouseButton(0, false);
        Host.Step();
        Assert.False(Host.QuitRequested);

        Host.MousePosition = centre;
        Host.PressMouseButton(0);
        Host.Run(3);
        Assert.True(Host.QuitRequested);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Job18_AClickReachesOnlyTheTopmostElementSoTheMainMenuStaysOpen()
    {
        UISceneManager hub = BootSaved();
        Frames(4f);
        Host.PressKey(KeyCode.Space);
        Frames(4f);
        Host.MousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);

        // A click at the centre with stage select up leaves it open. After the main menu is
        // opened, a second click there must reach only the topmost element and leave the main menu
        // open.
        Host.PressMouseButton(0);
        Frames(1f);
        Assert.True(Find(hub, "StageSelect").activeSelf);
        hub.onMainMenu();
        Host.PressMouseButton(0);
        Frames(1f);

        Assert.True(Find(hub, "MainMenu").activeSelf);
        Assert.Empty(Host.Exceptions);
    }

    /// <summary>
    /// Boots on a game saved before: the main menu reads the login flag unguarded, and the game writes
    /// it only once a sign-in answered.
    /// </summary>
    static UISceneManager BootSaved()
    {
        Seed(StageNum.Stage1, Language.ENG);
        return Boot();
    }

    /// <summary>The save keys loadData and the main menu read, as a saved game would hold them.</summary>
    static void Seed(StageNum stage, Language language)
    {
        // A login value of false is the state of a saved logout.
        ES2.Save(false, "saveData?tag=login");
        ES2.Save(stage, GameData.oneStageLockOff);
        ES2.Save(StageNum.NONE, GameData.twoStageLockOff);
        // The language is saved as its int value.
        ES2.Save((int)language, GameData.languageCode);
        ES2.Save(false, GameData.isMusic);
        ES2.Save(false, GameData.isEffect);
    }

    static GameObject Inactive(string name)
    {
        // The RectTransform lets UI components be added, and starting inactive means Awake and
        // OnEnable of added components wait until the test activates the object.
        var holder = new GameObject(name, typeof(RectTransform));
        holder.SetActive(false);
        return holder;
    }

    /// <summary>An action of the hub that shows one panel: what a scene's end action would be.</summary>
    static ActionUIEnable Show(UIKind kind)
    {
        var action = new GameObject("Show" + kind).AddComponent<ActionUIEnable>();
        Set(action, "enableList", new List<UIKind> { kind });
        return action;
    }

    /// <summary>A full-screen button of that kind under parent, initialised as the hub's loginInit would.</summary>
    static T Button<T>(GameObject parent, string name) where T : GameStart_Button
    {
        var holder = new GameObject(name, typeof(RectTransform));
        holder.transform.SetParent(parent.transform, false);
        var rect = (RectTransform)holder.transform;
        // The button is centred on the screen with a size of 200 by 100, so a pointer at the
        // centre hits it, and a pointer 30 to the right is still 70 inside its right edge.
        rect.position = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
        rect.sizeDelta = new Vector2(200f, 100f);
        holder.AddComponent<Image>();
        var button = holder.AddComponent<T>();
        // The sprite at index 0 is shown at rest and the one at index 1 while pressed, as the
        // Job18 test checks.
        button.ButtonImage = new[] { new Sprite(), new Sprite() };
        button.ButtonText = new GameObject("Label").AddComponent<Text>();
        button.init();
        return button;
    }
}
