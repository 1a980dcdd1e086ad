/*
 * Drives the hub's in-game panels through the same action components a stage chain would call,
 * then checks panel texts, visibility, time scale and the camera's follow target. Each test boots
 * the hub or a stage, fills private fields by name with Set and reads them with Get, runs
 * action(), and moves time on with Frames or key and mouse presses. The last step checks the mark
 * left by the chain's end action and that Host recorded no exceptions. HintSet, Child and Label
 * build the small objects the tests need.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Jobs 25-35 (hints, dialogue, narration, tutorial, title card, fade, gimmick popup, review,
/// screenshot, give up a gimmick, popup texts) through the start's hub panels, called as the stage's
/// action chain calls them. Each chain's end action here is an ActionChangeSectionTag, whose mark
/// (GameManager.sectionTag) shows that it fired.
/// </summary>
public class InGameUiTests : GameTest
{
    [Fact]
    public void Job25_HintSetShowsTheTipThenCountsDownToTheNextOne()
    {
        UISceneManager hub = Boot();
        // Opening the in-game menu first makes the hint panel and its button label available to
        // Find.
        hub.onInGameMenu();
        var hint = Find(hub, "HintMenu").GetComponent<Hint_Confirm>();
        Text button = Find(hub, "HintButtonText").GetComponent<Text>();

        // A fresh hint set puts the button back to its ready label (InGameUI 41) and leaves the
        // hint unblocked.
        HintSet(StageHintCode.Stage1, 1).action();
        Assert.Equal("InGameUI 41 (eng)", button.text);
        Assert.False(hint.isBlock);

        // Opening the hint shows its tip and blocks it. The button is expected to read 00:58 after
        // Frames(2f) and to show InGameUI 46 after a further Frames(59f), which traces a
        // one-minute countdown (60 − 2 = 58).
        hint.ButtonClickUp();
        Assert.Equal("Tip 11 (eng)", Find(hub, "HintContent").GetComponent<Text>().text);
        Assert.True(hint.isBlock);
        Frames(2f);
        Assert.Equal("00:58", button.text);
        Frames(59f);
        Assert.Equal("InGameUI 46 (eng)", button.text);

        // Repeating the same stage and hint number keeps the block, while a new hint number clears
        // it and restores the ready label.
        HintSet(StageHintCode.Stage1, 1).action();
        Assert.True(hint.isBlock);
        HintSet(StageHintCode.Stage1, 2).action();
        Assert.False(hint.isBlock);
        Assert.Equal("InGameUI 41 (eng)", button.text);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Job26_DialogueRunsFromItsNumberToTheNullRowThenFiresItsEndAction()
    {
        // A key fades the shown line out and loads the next; the story chain shows it
        // (ActionUIDialogueNext), as DialogueMessage's comments say.
        UISceneManager hub = StageUiTests.BootIntoStage();
        // Aiden maps to null here. On the first line the camera is expected to follow the player's
        // transform, and the crow's line moves it to the crow.
        var crow = new GameObject("Crow").transform;
        var call = new GameObject("DialogueCall").AddComponent<ActionUIDialogueCall>();
        var data = Get<ScriptData>(call, "scriptData");
        // callNum 0 picks dialogue block 0, whose rows are read up to its null row. callBackEnd
        // receives the marked end action.
        data.callNum = 0;
        data.callBackEnd = Mark("DialogueEnd");
        data.charList[characterKind.Aiden] = null;
        data.charList[characterKind.Crow] = crow;
        var dialogue = Find(hub, "Dialogue").GetComponent<DialogueMessage>();
        Host.Step();

        // While a line is on screen the game is expected to be paused (timeScale 0).
        call.action();
        Frames(2.5f);
        Assert.Equal("InGameDialogue 0 line 0 (eng)", dialogue.messageText.Text.text);
        Assert.Equal(0f, Time.timeScale);
        Assert.Same(GameManager.instens.getPlayerTran(), Get<Transform>(FollowCam.instens, "followObj"));

        // After the key, time runs again (timeScale 1) while the next line is loaded, and the
        // camera has moved to the crow.
        Host.PressKey(KeyCode.Space);
        Frames(1.5f);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("InGameDialogue 0 line 1 (eng)", dialogue.messageText.Text.text);
        Assert.Same(crow, Get<Transform>(FollowCam.instens, "followObj"));
        // ActionUIDialogueNext brings the loaded line in at full alpha and pauses again.
        // sectionTag is still null, so the end action has not run yet.
        new GameObject("DialogueNext").AddComponent<ActionUIDialogueNext>().action();
        Frames(1.5f);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(1f, dialogue.messageText.color.a);
        Assert.Null(GameManager.sectionTag);

        // The key past the last line reaches the null row. The end action sets its mark, the panel
        // closes and timeScale is back at 1.
        Host.PressKey(KeyCode.Space);
        Frames(2.5f);
        Assert.Equal("DialogueEnd", GameManager.sectionTag);
        Assert.False(dialogue.gameObject.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.Empty(Host.Exceptions);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]                                   // narration 1 is the table's last block
    public void Job27_NarrationRunsToTheNullRowOrTheTableEndOnKeysThenFadesOut(bool finalNullRow)
    {
        UISceneManager hub = Boot();
        var call = new GameObject("NarrationCall").AddComponent<ActionUINarrationCall>();
        // scriptData is given a plain number here, which selects narration block 1.
        Set(call, "scriptData", 1);
        Set(call, "callBackActionFadeOutEnd", Mark("NarrationEnd"));
        var narration = Find(hub, "Narration").GetComponent<NarrationMessage>();
        // When finalNullRow is false, the table's last row is sliced off ([..^1]), so block 1 must
        // also end at the end of the table rather than at a null row.
        if (!finalNullRow)
            UISceneManager.DataNarration.dataArray = UISceneManager.DataNarration.dataArray[..^1];

        call.action();
        Frames(2.5f);
        Assert.Equal("Narration 1 line 0 (eng)", narration.messageText.Text.text);
        Host.PressKey(KeyCode.Space);
        Frames(2.5f);
        Assert.Equal("Narration 1 line 1 (eng)", narration.messageText.Text.text);
        Assert.Null(GameManager.sectionTag);
        Host.PressKey(KeyCode.Space);
        Frames(2.5f);

        Assert.Equal("NarrationEnd", GameManager.sectionTag);
        Assert.False(narration.gameObject.activeSelf);
        Assert.Empty(Host.Exceptions);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]                                    // with a one-card sprite list for two rows
    public void Job28_TutorialCardsAdvanceOnClicksThenReturnToTheInGameMenu(bool withCard)
    {
        UISceneManager hub = Boot();
        var call = new GameObject("TutorialCall").AddComponent<ActionUITutorialCall>();
        Set(call, "callNum", 1);
        Set(call, "OutEnd", Mark("TutorialEnd"));
        var tutorial = Find(hub, "Tutorial").GetComponent<TutorialControl>();
        Sprite card = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
        // With a card, tutorial 1's sprite list holds one entry for its two rows and a single fade
        // image is supplied. Row 0 shows the card, and row 1, which has no entry, leaves the
        // image's sprite null.
        if (withCard)
        {
            Get<IntListSpriteDictionary>(tutorial, "spriteList")[1] = new System.Collections.Generic.List<SpriteSet> { new SpriteSet { sprite = card } };
            tutorial.FadeImage = new[] { new GameObject("Card").AddComponent<Image>() };
        }

        call.action();
        Frames(2f);
        Assert.Equal("Tutorial 1 line 0 (eng)", tutorial.contentText.Text.text);
        Assert.Equal(withCard, tutorial.FadeImage[0].sprite == card);
        // Each left mouse click moves on to the next tutorial row.
        Host.PressMouseButton(0);
        Frames(2.5f);
        Assert.Equal("Tutorial 1 line 1 (eng)", tutorial.contentText.Text.text);
        Assert.Null(tutorial.FadeImage[0].sprite);
        Host.PressMouseButton(0);
        Frames(3f);                                       // the text, then the background (kept shown by a card) fade out

        // Once the tutorial closes, the in-game menu is expected to be shown again.
        Assert.Equal("TutorialEnd", GameManager.sectionTag);
        Assert.False(tutorial.gameObject.activeSelf);
        Assert.True(Find(hub, "InGameMenu").activeSelf);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Job28_TutorialWithNoRowForItsNumberClosesAndRunsTheCallersEnd()
    {
        UISceneManager hub = Boot();
        var call = new GameObject("TutorialCall").AddComponent<ActionUITutorialCall>();
        // 999 has no tutorial row. The call must still close the panel and run OutEnd within
        // Frames(0.5f).
        Set(call, "callNum", 999);
        Set(call, "OutEnd", Mark("TutorialEnd"));

        call.action();
        Frames(0.5f);

        Assert.Equal("TutorialEnd", GameManager.sectionTag);
        Assert.False(Find(hub, "Tutorial").activeSelf);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Job29_StageTitleCardShowsTheStageImageUntilAKey()
    {
        UISceneManager hub = Boot();
        var title = Find(hub, "StageStart").GetComponent<StageName>();
        // Only the Stage2 slot gets a named sprite, so the shown name proves the image was picked
        // by the index (int)StageNum.Stage2.
        title.StageImage[(int)StageNum.Stage2] = new Sprite { name = "Stage2 title" };
        var call = new GameObject("StageStartCall").AddComponent<ActionUIStageStartCall>();
        Set(call, "stage", StageNum.Stage2);
        Set(call, "callBackActionFadeOutEnd", Mark("TitleEnd"));
        Image image = title.GetComponent<Image>();

        call.action();
        Frames(2.5f);
        Assert.Equal("Stage2 title", image.sprite.name);
        Assert.Equal(1f, image.color.a);
        // The title stays at full alpha until a key. Frames(3.5f) after Space covers the fade-out
        // before the mark and the inactive panel are checked.
        Host.PressKey(KeyCode.Space);
        Frames(3.5f);

        Assert.Equal("TitleEnd", GameManager.sectionTag);
        Assert.False(title.gameObject.activeSelf);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Job30_FadeCallFadesTheScreenInThenOutOnItsSecondCall()
    {
        UISceneManager hub = Boot();
        // The fade targets opaque black (alpha 1) over time 1. Only the fade-in end is marked, so
        // the mark appears after the first call.
        var fade = new GameObject("FadeCall").AddComponent<ActionUIFadeCall>();
        Set(fade, "color", Color.black);
        Set(fade, "time", 1f);
        Set(fade, "alpha", 1f);
        Set(fade, "callBackActionFadeInEnd", Mark("FadedIn"));
        GameObject panel = Find(hub, "FadeImage");
        Image image = panel.GetComponent<FadeManager>().image;

        fade.action();
        Frames(1.5f);
        Assert.True(panel.activeSelf);
        Assert.Equal(1f, image.color.a, 3);
        Assert.Equal("FadedIn", GameManager.sectionTag);

        // A second action() on the same component fades back out, so alpha returns to 0 and the
        // panel is deactivated.
        fade.action();
        Frames(1.5f);
        Assert.False(panel.activeSelf);
        Assert.Equal(0f, image.color.a);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Job31_GimmickPopupShowsTheGimmickRowUntilAKeyThenRunsItsEndAction()
    {
        UISceneManager hub = Boot();
        var call = new GameObject("GimmickCall").AddComponent<ActionUIGimmickCall>();
        Set(call, "gimmickNum", 2);
        // gimmickNum 2 selects the row whose title and contents the viewer shows.
        Set(call, "isUnBlock", true);
        Set(call, "endAction", Mark("GimmickEnd"));
        var viewer = Find(hub, "GetGimmick").GetComponent<GimmickGetViewer>();

        // A single Host.Step after action() is expected to be enough for the viewer to be active
        // with both texts filled.
        call.action();
        Host.Step();
        Assert.True(viewer.gameObject.activeSelf);
        Assert.Equal("Gimmick 2 title (eng)", viewer.titleText.Text.text);
        Assert.Equal("Gimmick 2 contents (eng)", viewer.contentsText.Text.text);
        // Space closes the viewer within Frames(0.2f), and the end action sets its mark.
        Host.PressKey(KeyCode.Space);
        Frames(0.2f);

        Assert.False(viewer.gameObject.activeSelf);
        Assert.Equal("GimmickEnd", GameManager.sectionTag);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Job32_ReviewPopupOpensTheStoreOrAFeedbackMailThenGoesOn()
    {
        UISceneManager hub = Boot();
        var review = Find(hub, "CallReview").GetComponent<ReviewPopup>();
        Set(review, "nextAction", Mark("Reviewed"));
        // Opened URLs are expected as "OpenURL:" lines on the console, so output is captured here.
        // The finally block puts the original writer back even when an assertion throws.
        var printed = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(printed);
        try
        {
            hub.onCallReview();
            Assert.Equal("InGameUI 16 (eng)", Get<TextLocalizing>(review, "firstContent").Text.text);
            // Yes on the first question opens the positive popup. Its yes opens the store page,
            // runs nextAction and closes the review popup.
            review.firstYesCall();
            Assert.True(Get<GameObject>(review, "positivePopup").activeSelf);
            review.positiveYesCall();
            Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=", printed.ToString());
            Assert.Equal("Reviewed", GameManager.sectionTag);
            Assert.False(review.gameObject.activeSelf);

            // The second round takes the no path. The negative popup's yes opens a mail link and
            // also closes the popup.
            hub.onCallReview();
            review.firstNoCall();
            review.negativeYesCall();
            Assert.Contains("OpenURL: mailto:feedback@studio.example?subject=", printed.ToString());
            Assert.False(review.gameObject.activeSelf);
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Job33_ScreenshotIsCapturedThenSavedAsAPngAndShared()
    {
        UISceneManager hub = Boot();
        GameObject menu = Find(hub, "ScreenShotMenu");
        var shot = menu.AddComponent<ScreenShotShareManager>();
        // The share manager is added at runtime, so each object field is filled by name with a
        // fresh child. Child gives each child a RectTransform for the UI.
        foreach (string part in new[] { "cancleBtn", "captureBtn", "captureMenu", "logo" })
        {
            Set(shot, part, Child(menu, part).gameObject);
        }
        Set(shot, "screenShotView", Child(menu, "View").gameObject.AddComponent<Image>());
        Set(shot, "saveText", Label(menu, "SaveText"));
        Set(shot, "shareText", Label(menu, "ShareText"));
        hub.onInGameMenu();
        menu.SetActive(true);

        // Capture is expected to fill the preview sprite and show the capture menu within
        // Frames(0.5f). Save and share then run, and Host.Step follows.
        shot.captureScreenShot();
        Frames(0.5f);
        Assert.True(Get<GameObject>(shot, "captureMenu").activeSelf);
        Assert.NotNull(Get<Image>(shot, "screenShotView").sprite);
        shot.saveScreenshot();
        shot.shareScreenshot();
        Host.Step();

        // Exactly one TAD_Screenshot_*.png must exist in SaveFolder, it must begin with the
        // four-byte PNG signature, and the last shared path must be an existing file.
        string saved = Assert.Single(Directory.GetFiles(SaveFolder, "TAD_Screenshot_*.png"));
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, File.ReadAllBytes(saved)[..4]);
        Assert.True(File.Exists(EasyMobile.Sharing_Solid.LastSharedPath));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Job34_GiveUpButtonDropsTheHeldGimmickAndHandsControlBack()
    {
        StageUiTests.BootIntoStage();
        var close = new GameObject("GimmickCloseButton");
        // The close button is put into GameManager and hidden, so only the hold action can show
        // it.
        Set(GameManager.instens, "gimmickCloseButton", close);
        close.SetActive(false);
        var item = new GameObject("Crate").AddComponent<SEventObject>();
        // The SItem tag and a select-off action (ActionPlayerMoveReset) give the crate what giving
        // it up is expected to run to hand control back.
        item.tag = "SItem";
        object actions = Get<object>(item, "isActionCheck");
        Set(actions, "isSelectOff", true);
        Set(actions, "selectOffAction", new GameObject("SelectOff").AddComponent<ActionPlayerMoveReset>());
        var hold = new GameObject("HoldCrate").AddComponent<ActionSetSolidGimmick>();
        Set(hold, "sItem", item);
        Set(hold, "isGimmickOffBtn", true);
        Host.Step();

        // Holding the crate shows the give-up button and switches the pointer state to SItem.
        hold.action();
        Assert.True(close.activeSelf);
        Assert.Equal(PointState.SItem, MovePoint.instens.getPointState());
        // gimmickCloseCall is expected to hide the button, return the pointer state to Player,
        // clear the controlled gimmick and leave movement unlocked.
        GameManager.instens.gimmickCloseCall();
        Frames(0.5f);

        Assert.False(close.activeSelf);
        Assert.Equal(PointState.Player, MovePoint.instens.getPointState());
        Assert.Null(Get<SEventObject>(MovePoint.instens, "ctrlSolidGimmic"));
        Assert.False(MovePoint.instens.getMoveLockCheck());
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Job35_PopupFillsItsTextsFromTheTableAndItsCancelClosesIt()
    {
        UISceneManager hub = Boot();
        hub.onInGameMenu();
        GameObject popup = Find(hub, "RestartPopup");
        var info = popup.AddComponent<InGamePopUpMenuInfo>();
        info.mainText = Label(popup, "Main");
        info.confirmText = Label(popup, "Confirm");
        info.cancelText = Label(popup, "Cancel");
        // The numbers 2, 4 and 5 pick rows of the in-game UI table, which show up as "InGameUI
        // 2/4/5 (eng)".
        info.MainTextNumber = 2;
        info.ConfirmTextNumber = 4;
        info.CancelTextNumber = 5;
        var controller = hub.gameObject.AddComponent<InGameUIController>();
        controller.Restart = popup;
        var cancel = popup.AddComponent<Restart_Cancel>();
        // Cancel reaches the popup through the InGameUIController on the hub object, whose Restart
        // field points at it.
        cancel._InGameUIController = hub.gameObject;

        // The texts are checked right after SetActive(true), so activation alone has to fill them.
        popup.SetActive(true);
        Assert.Equal("InGameUI 2 (eng)", info.mainText.Text.text);
        Assert.Equal("InGameUI 4 (eng)", info.confirmText.Text.text);
        Assert.Equal("InGameUI 5 (eng)", info.cancelText.Text.text);
        cancel.ButtonClickUp();

        Assert.False(popup.activeSelf);
        Assert.Empty(Host.Exceptions);
    }

    /// <summary>
    /// Builds an unconnected ActionUIHintSet for one stage and hint number. Job25 calls action() on
    /// it directly.
    /// </summary>
    static ActionUIHintSet HintSet(StageHintCode stage, int hint)
    {
        var set = new GameObject("HintSet").AddComponent<ActionUIHintSet>();
        Set(set, "hintStage", stage);
        Set(set, "hintNum", hint);
        return set;
    }

    /// <summary>
    /// Creates a named UI child with a RectTransform under parent. It keeps local placement because
    /// worldPositionStays is false.
    /// </summary>
    static Transform Child(GameObject parent, string name)
    {
        var child = new GameObject(name, typeof(RectTransform));
        child.transform.SetParent(parent.transform, false);
        return child.transform;
    }

    /// <summary>
    /// A Text is added before the TextLocalizing, and init() runs before the label is returned to
    /// the caller.
    /// </summary>
    static TextLocalizing Label(GameObject parent, string name)
    {
        Transform holder = Child(parent, name);
        holder.gameObject.AddComponent<Text>();
        var label = holder.gameObject.AddComponent<TextLocalizing>();
        label.init();
        return label;
    }

    /// <summary>
    /// An end action that leaves its mark in GameManager.sectionTag.
    /// </summary>
    static ActionEvent Mark(string mark)
    {
        // Clearing the tag first means a later match can only come from this action, not from an
        // earlier one.
        GameManager.sectionTag = null;
        var action = new GameObject(mark).AddComponent<ActionChangeSectionTag>();
        Set(action, "sectionTag", mark);
        return action;
    }
}
