/*
 * Tests sound and save behaviour. The FMOD tests cover the hub's button sound under effect mute
 * and a scene change, tag-driven emitter calls and parameter changers, the music's dead parameter
 * on pause and death, and footstep parameters by ground. Progress and settings are checked through
 * Host.Reset. The SoundManagerDummy tests count the AudioSources on the holder: two exist before
 * any sub layer, and indexes from 2 on are layers added and removed as effects start and end. Time
 * moves with Frames.
 */
using System.Collections.Generic;
using FMODUnity;
using UnityEngine;
using Xunit;

public class SoundSaveTests : GameTest
{
    [Fact]
    public void Job62_ButtonSoundTogglesObeysTheEffectMuteAndStopsOnASceneChange()
    {
        UISceneManager hub = Boot();
        var mute = hub.GetComponent<FModSoundMute>();
        StudioEventEmitter button = Find(hub, "ButtonSound").GetComponent<StudioEventEmitter>();

        // btnSoundCall toggles: the first call plays and the second stops. The expected PlayCount
        // of 2 counts the first call and the final one, and the call made while effects are muted
        // plays nothing.
        hub.btnSoundCall();
        Assert.True(button.IsPlaying());
        hub.btnSoundCall();
        Assert.False(button.IsPlaying());
        mute.EffectMuteOn();
        hub.btnSoundCall();
        Assert.False(button.IsPlaying());
        mute.EffectMuteOff();
        hub.btnSoundCall();
        hub.btnSoundCall();
        Assert.True(button.IsPlaying());
        Assert.Equal(2, button.PlayCount);

        // Loading Stage1 stops the button sound and leaves RuntimeManager.FSoundList empty.
        hub.changeSceneLoad(StageNum.Stage1, true);
        Frames(2f);
        Assert.Equal("Stage1", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.False(button.IsPlaying());
        Assert.Empty(RuntimeManager.FSoundList);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Job62_SoundManagerTagsFireOnceUnlessManyAndValueChangersRampAndRotate()
    {
        var holder = new GameObject("FMODSoundManager");
        // The holder stays inactive until every list is set. SetActive(true) and one step then
        // start the components with those lists.
        holder.SetActive(false);
        var door = holder.AddComponent<StudioEventEmitter>();
        var step = holder.AddComponent<StudioEventEmitter>();
        var manager = holder.AddComponent<FMODSoundManager>();
        Set(manager, "callList", new List<FMODSoundCallSet>
        {
            new FMODSoundCallSet { tag = "door", studio = door },
            new FMODSoundCallSet { tag = "step", studio = step, playOne = true, isMany = true },
        });
        Set(manager, "changeList", new List<FMODSoundChangerSet>
        {
            new FMODSoundChangerSet { tag = "open", valueSet = new ActionFMOD_ChangeValue.FMODValueChangerSetting { studio = door, parameterName = "open", changeValue = 1f } },
        });
        var changer = holder.AddComponent<ActionFMOD_ChangeValue>();
        Set(changer, "changerList", new List<ActionFMOD_ChangeValue.FMODValueChangerSetting>
        {
            new ActionFMOD_ChangeValue.FMODValueChangerSetting { studio = door, changeType = FMODChangeType.Timer, parameterName = "wind", changeValueMax = 10f, time = 2f },
            new ActionFMOD_ChangeValue.FMODValueChangerSetting { studio = step, changeType = FMODChangeType.Rotate, parameterName = "pitch", unit = 0.5f, changeValueMax = 1f },
        });
        holder.SetActive(true);
        Host.Step();

        // A second call to the plain "door" tag does not replay it (PlayCount 1). "step" has
        // playOne and isMany, so both calls fire as one-shots (OneShotCount 2). The unknown tag
        // raises no exception, and soundValue sets the door's "open" parameter to 1.
        manager.soundCall("door");
        manager.soundCall("door");
        manager.soundCall("step");
        manager.soundCall("step");
        manager.soundCall("none");
        manager.soundValue("open");
        Assert.Equal(1, door.PlayCount);
        Assert.Equal(2, step.OneShotCount);
        Assert.Equal(1f, door.GetParameter("open"));

        // The Timer entry ramps "wind" up to changeValueMax 10 over time 2. After Frames(1f) it is
        // about halfway (4.5 to 5.5), and after 2.2 in total it sits at 10.
        changer.action();
        Frames(1f);
        Assert.InRange(door.GetParameter("wind"), 4.5f, 5.5f);
        Frames(1.2f);
        Assert.Equal(10f, door.GetParameter("wind"));
        // Each further action() moves the Rotate entry's "pitch" up by unit 0.5 to changeValueMax
        // 1, then wraps back: 0 → 0.5 → 1 → 0.
        var pitches = new List<float> { step.GetParameter("pitch") };
        for (int i = 0; i < 3; i++)
        {
            changer.action();
            pitches.Add(step.GetParameter("pitch"));
        }
        Assert.Equal(new[] { 0f, 0.5f, 1f, 0f }, pitches);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Job62_BgmDeadParameterOnPauseAndDeathAndFootstepsByGround()
    {
        UISceneManager hub = Boot();
        Stage stage = StageBuilder.Load();
        Host.Step();
        var bgm = new GameObject("BGM").AddComponent<StudioEventEmitter>();
        // The stage's GameManager gets a fresh music emitter, and the footstep emitter is read
        // from PlayerCtrl.
        Set(stage.GameManager, "bgmEmitter", bgm);
        StudioEventEmitter feet = Get<StudioEventEmitter>(stage.PlayerCtrl, "studio");
        PauseMenu pause = Get<PauseMenu>(hub, "inGameMenuManager");

        // Pausing sets the music's "dead" parameter to 0.5 and resuming sets it back to 0. A trap
        // game over later sets it to 1.
        pause.pauseOnClick();
        Assert.Equal(0.5f, bgm.GetParameter("dead"));
        pause.inGameTimeStart();
        Assert.Equal(0f, bgm.GetParameter("dead"));

        // Setting grass and then stone on the same action leaves stone at 1 and grass at 0.
        // RunSound then plays the footsteps.
        var ground = new GameObject("Ground").AddComponent<ActionPlayerChangeFootSound>();
        Set(ground, "groundType", GroundType.grass);
        ground.action();
        Set(ground, "groundType", GroundType.stone);
        ground.action();
        stage.PlayerCtrl.RunSound();
        Assert.Equal(0f, feet.GetParameter("grass"));
        Assert.Equal(1f, feet.GetParameter("stone"));
        Assert.True(feet.IsPlaying());

        var death = new GameObject("Death").AddComponent<ActionGameOver>();
        Set(death, "overType", GameOverType.Trap);
        death.action();
        Assert.Equal(1f, bgm.GetParameter("dead"));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Job64_ProgressAndSettingsSurviveARestart()
    {
        UISceneManager hub = Boot();
        GameData data = hub.GameDataManager();
        // On first join OneStageLockOff is TEMPLE. Of the two setNextStage calls only Stage3 is
        // expected to remain, so the later Stage1 does not replace it.
        data.inGameJoin();
        Assert.Equal(StageNum.TEMPLE, data.OneStageLockOff);
        hub.setNextStage(StageNum.Stage3);
        hub.setNextStage(StageNum.Stage1);
        data.changeLanguage(Language.JPN);
        data.setMusic(true);
        data.setEffect(true);

        // Host.Reset and a fresh Boot must read back Japanese, both mute flags and the emitter
        // flags. Joining again keeps Stage3.
        Host.Reset();
        data = Boot().GameDataManager();

        Assert.Equal(StageNum.Stage3, data.OneStageLockOff);
        Assert.Equal(StageNum.NONE, data.TwoStageLockOff);
        Assert.Equal(Language.JPN, data.LanguageCode);
        Assert.True(data.IsMusicMute && data.IsEffectMute);
        Assert.True(StudioEventEmitter.isMusic && StudioEventEmitter.isEffect);
        data.inGameJoin();
        Assert.Equal(StageNum.Stage3, data.OneStageLockOff);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Job63_BgmFadesInEffectChainsToASubLayerAndClearFadesAllOut()
    {
        var holder = new GameObject("SoundManager");
        holder.SetActive(false);
        var sound = holder.AddComponent<SoundManagerDummy>();
        // clipBGM is 300 samples at 100 Hz (3 s). changeBGM_UP ramps volume from 0 to 1 over 1 s.
        Set(sound, "clipBGM", AudioClip.Create("bgm", 300, 1, 100, false));
        Set(sound, "changeBGM_UP", new ChangerFloat { start = 0f, end = 1f, time = 1f });
        holder.SetActive(true);
        // hit is 100 samples (1 s) and step is 50 samples (0.5 s), both at 100 Hz.
        AudioClip hit = AudioClip.Create("hit", 100, 1, 100, false);
        AudioClip step = AudioClip.Create("step", 50, 1, 100, false);
        var effect = new GameObject("Effect").AddComponent<ActionSound>();
        Set(effect, "clip", hit);
        Set(effect, "changer", new ChangerFloat { start = 0f, end = 0.8f, time = 0.5f });
        // With waitAciton set, the chained sub action starts only after the 1 s hit clip. At 0.6
        // just two sources exist, and at 1.1 a third is playing step.
        Set(effect, "waitAciton", true);
        var sub = new GameObject("Sub").AddComponent<ActionSoundSubEffectMulti>();
        Set(sub, "list", new List<SubEffectMultiCallSet> { new SubEffectMultiCallSet { layer = 1, type = multiClipType.None, clips = new[] { step }, changer = new ChangerFloat { end = 1f }, remove = true } });
        Set(effect, "wn", new ActionEvent[] { sub });
        Host.Step();
        AudioSource bgm = Get<AudioSource>(sound, "BGM");
        AudioSource main = Get<AudioSource>(sound, "Effect");

        sound.playBGM();
        effect.action();
        // At 0.6 into the 1 s ramp the music is at about 0.6. The effect's 0.5 s ramp has already
        // reached 0.8.
        Frames(0.6f);
        Assert.True(bgm.isPlaying && bgm.loop);
        Assert.InRange(bgm.volume, 0.5f, 0.7f);
        Assert.Same(hit, main.clip);
        Assert.Equal(0.8f, main.volume);
        Assert.Equal(2, holder.GetComponents<AudioSource>().Length);

        Frames(0.5f);
        Assert.Equal(1f, bgm.volume);
        AudioSource layer = holder.GetComponents<AudioSource>()[2];
        Assert.True(layer.isPlaying);
        Assert.Same(step, layer.clip);
        // remove is set, so the 0.5 s step layer's source is gone again a second later.
        Frames(1f);
        Assert.Equal(2, holder.GetComponents<AudioSource>().Length);

        // soundAllClear fades everything out, and the music volume is 0 after Frames(3.2f).
        sound.soundAllClear();
        Frames(3.2f);
        Assert.Equal(0f, bgm.volume);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Job63_RotatingMultiEffectOnANewLayerPlaysItsClipsInTurn()
    {
        var holder = new GameObject("SoundManager");
        var sound = holder.AddComponent<SoundManagerDummy>();
        AudioClip first = AudioClip.Create("first", 50, 1, 100, false);
        AudioClip second = AudioClip.Create("second", 50, 1, 100, false);
        var rotate = new GameObject("Rotate").AddComponent<ActionSoundSubEffectMulti>();
        // Layer 3 rotates through two 0.5 s clips (50 samples at 100 Hz), so by Frames(0.6f) the
        // turn has moved from first to second.
        Set(rotate, "list", new List<SubEffectMultiCallSet> { new SubEffectMultiCallSet { layer = 3, type = multiClipType.Rotate, rotateCount = 2, clips = new[] { first, second }, changer = new ChangerFloat { end = 1f }, rePlay = true } });
        Host.Step();

        rotate.action();
        Host.Step();
        AudioSource layer = holder.GetComponents<AudioSource>()[2];
        Assert.True(layer.isPlaying);
        Assert.Same(first, layer.clip);
        Frames(0.6f);
        Assert.Same(second, layer.clip);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Job63_SubLayersPlayEveryClipAndKeepTheirSourceThroughReplaysAndHandOvers()
    {
        var holder = new GameObject("SoundManager");
        var sound = holder.AddComponent<SoundManagerDummy>();
        AudioClip first = AudioClip.Create("first", 50, 1, 100, false), second = AudioClip.Create("second", 100, 1, 100, false);
        var full = new ChangerFloat { end = 1f };
        AudioSource speaker = new GameObject("Speaker").AddComponent<AudioSource>();
        Host.Step();

        // Type All gives each clip its own source, so the two clips sit at indexes 2 and 3.
        sound.playEffect(1, new SubEffectMultiCallSet { type = multiClipType.All, clips = new[] { first, second } }, full, false, false, false);
        AudioSource[] all = holder.GetComponents<AudioSource>();
        Assert.Equal(new[] { first, second }, new[] { all[2].clip, all[3].clip });

        sound.playEffect(5, first, full, false, true, true);           // removed 0.8 s on, unless replayed
        AudioSource layer = holder.GetComponents<AudioSource>()[4];
        Frames(0.4f);
        // Replaying layer 5 at 0.4 keeps the same source alive past the 0.8 mark, now playing
        // second.
        sound.playEffect(5, second, full, false, true, true);
        Frames(0.6f);
        Assert.True(layer != null && layer.isPlaying && layer.clip == second);

        sound.playEffect(5, first, full, false, true, false, speaker);   // the layer goes over to the caller's source
        // The volume change for sub layer 5 now lands on the caller's speaker (1 down to 0.25 over
        // 0.2). The layer's own source is destroyed, which Unity's null check reports as layer ==
        // null.
        sound.soundSizeChanger(new ChangerFloat { start = 1f, end = 0.25f, time = 0.2f }, SoundType.SubEffect, false, 5);
        Frames(0.5f);
        Assert.True(layer == null);
        Assert.Equal(0.25f, speaker.volume);

        // Three turns of 0.5 s clips start within 1.5 s, so Frames(1.7f) is past the start of the
        // last turn.
        sound.playEffect(6, new SubEffectMultiCallSet { type = multiClipType.Rotate, rotateCount = 3, clips = new[] { first, second } }, full, false, true, false, speaker);
        Frames(1.7f);
        Assert.Same(first, speaker.clip);                                 // the third turn wraps to the first clip
        Assert.Empty(Host.Exceptions);
    }
}
