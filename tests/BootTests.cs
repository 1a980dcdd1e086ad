using UnityEngine;
using Xunit;

public class BootTests : GameTest
{
    [Fact]
    public void Job01_BootLoadsSaveAndRegistersPanels()
    {
        ES2.Save(StageNum.Stage2, GameData.oneStageLockOff);
        ES2.Save(StageNum.NONE, GameData.twoStageLockOff);
        ES2.Save((int)Language.JPN, GameData.languageCode);
        ES2.Save(true, GameData.isMusic);
        ES2.Save(false, GameData.isEffect);

        UISceneManager hub = Boot();

        GameData data = hub.GameDataManager();
        Assert.Equal(StageNum.Stage2, data.OneStageLockOff);
        Assert.Equal(Language.JPN, data.LanguageCode);
        Assert.True(FMODUnity.StudioEventEmitter.isMusic);
        Assert.False(FMODUnity.StudioEventEmitter.isEffect);
        Assert.NotNull(Get<PauseMenu>(hub, "inGameMenuManager"));
        Assert.NotNull(Get<DialogueMessage>(hub, "dialogueMessage"));
        Assert.NotNull(hub.collectionManager);
        Assert.Same(hub.GetComponent<GameServicesSolid>(), UISceneManager.platformManager);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Job01_FirstBootWritesTheSaveFile()
    {
        UISceneManager hub = Boot();

        Assert.True(ES2.Exists("saveData"));
        Assert.Equal(StageNum.NONE, ES2.Load<StageNum>(GameData.oneStageLockOff));
        Assert.Equal(Language.ENG, hub.GameDataManager().LanguageCode);
    }

    [Fact]
    public void Job02_AnyKeyMovesTheTitleToTheNextPage()
    {
        Boot();
        GameStartController title = Object.FindObjectOfType<GameStartController>();
        Frames(4f);
        Assert.True(title.UI_Image[0].activeSelf);

        Host.PressKey(KeyCode.A);
        Frames(4f);

        Assert.False(title.UI_Image[0].activeSelf);
        Assert.True(title.UI_Image[1].activeSelf);
        Assert.Empty(Host.Exceptions);
    }
}
