using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Job 50 (ScriptReaderManager with its TADScriptData bundles) and job 59 (the sleeping spider and the section-1 radar).
/// </summary>
public class ReaderSpiderTests : GameTest
{
    /// <summary>A language bundle filled row by row as the import tool fills it.</summary>
    static TADScriptData Bundle(string language, string p)
    {
        var data = ScriptableObject.CreateInstance<TADScriptData>();
        data.setLanguage(language);
        data.setValue("TUTORIAL", "T1", "CA", 1, "Fstyle:1,Size:40[_SETTING]" + p + ": Where am I?\n[_ENTER]\n" + p + ": So dark.");
        data.setValue("TUTORIAL", "T1", "CA", 2, p + ": A door!");
        data.setValue("TUTORIAL", "T2", "CA", 1, p + ": Out!");
        return data;
    }

    // A scene reader showing section T1 (its codes given) and then T2CA0001 on line, from the bundles given.
    static ScriptReaderManager SceneReader(Text line, List<string> firstSection, params TADScriptData[] bundles)
    {
        var holder = new GameObject("ScriptReader");
        holder.SetActive(false);
        var reader = holder.AddComponent<ScriptReaderManager>();
        Set(reader, "languageScriptZip", new List<TADScriptData>(bundles));
        reader.uiTag.Add("CA", new UISet { textUI = line });
        var sections = Get<StringLIstStringDictionary>(reader, "sectionScodeRead");
        sections.Add("T1", firstSection);
        sections.Add("T2", new List<string> { "T2CA0001" });
        holder.SetActive(true);
        return reader;
    }

    [Fact]
    public void Job50_SceneReaderShowsEachSectionLineByLineOnXAndSwitchesLanguageOnA()
    {
        ScriptReaderManager.languageEnum = LanguageKind.KOR;
        ScriptReaderManager.stageEnum = StageKind.TUTORIAL;
        var line = new GameObject("Line").AddComponent<Text>();
        SceneReader(line, new List<string> { "T1CA0001", "T1CA0002" }, Bundle("KOR", "K"), Bundle("JAP", "J"));

        var shown = new List<string>();
        foreach (KeyCode key in new[] { KeyCode.X, KeyCode.X, KeyCode.X, KeyCode.A, KeyCode.X, KeyCode.X })
        {
            Host.PressKey(key);
            Host.Run(4);
            shown.Add(line.text);
        }

        // The [_SETTING] prefix is cut off, [_ENTER] splits a row into two clicks, A swaps the bundle mid-stage,
        // and after the last section X shows nothing new.
        Assert.Equal(new[] { "K: Where am I?", "K: So dark.", "K: A door!", "K: A door!", "J: Out!", "J: Out!" }, shown);
        Assert.Equal(1f, line.color.a);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Job50_SceneReaderGoesOnAfterAMissingCodeAndReadsACodeAfterTheLastSection()
    {
        ScriptReaderManager.languageEnum = LanguageKind.KOR;
        ScriptReaderManager.stageEnum = StageKind.TUTORIAL;
        var line = new GameObject("Line").AddComponent<Text>();
        var reader = SceneReader(line, new List<string> { "T1CA0009" }, Bundle("KOR", "K"));  // a code the bundle has no set for

        Host.PressKey(KeyCode.X);
        Host.Run(4);
        reader.sectionChange(1);
        Host.PressKey(KeyCode.X);
        Host.Run(4);
        Assert.Equal("K: Out!", line.text);

        // Every section is read now; a code read straight (the D key's way) still shows.
        reader.readScodeScript("T1CA0002");
        Host.Run(4);
        Assert.Equal("K: A door!", line.text);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Job59_SleepingSpiderWakesForThePlayerTurnsWithoutWalkingAndAttacksOnceFacingThem()
    {
        Stage stage = StageBuilder.Build();
        GameObject body = new GameObject("Spider");
        body.SetActive(false);
        body.transform.position = new Vector3(-5, 0, 0);  // facing +z, so the player stands to its right
        body.AddComponent<BoxCollider>();
        body.AddComponent<Rigidbody>();
        Animator ani = body.AddComponent<Animator>();
        var spider = body.AddComponent<NewAI_SpiderRootSerch>();
        Collider near = null;
        foreach (string field in new[] { "searchRayder", "vicinityTrigger" })
        {
            GameObject sensor = new GameObject(field);
            sensor.transform.SetParent(body.transform, false);
            near = sensor.AddComponent<SphereCollider>();
            Set(spider, field, sensor.AddComponent<TriggerEventSendTarget>());
        }
        body.SetActive(true);
        Host.Run(2);
        bool asleep = ani.GetBool("Sleep");

        near.SendMessage("OnTriggerEnter", stage.PlayerCtrl.GetComponent<Collider>());
        Frames(0.5f);
        bool attackedEarly = ani.GetBool("Attack");
        float turn = ani.GetFloat("Turn");
        float forward = ani.GetFloat("Forward");
        body.transform.rotation = Quaternion.Euler(0, 90, 0);  // the turn animation's root motion
        Frames(0.1f);

        Assert.True(asleep);
        Assert.False(ani.GetBool("Sleep"));
        Assert.False(attackedEarly);
        Assert.True(turn > 0.3f);
        Assert.Equal(0f, forward);
        Assert.True(ani.GetBool("Attack"));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Job59_Section1RadarSweepsAtItsSavedPaceCentresOnTurnAndRestartsOnTheNewPatrolPath()
    {
        GameObject body = new GameObject("Spider");
        Animator ani = body.AddComponent<Animator>();
        ani.SetStateTag("Serch", "Serch");
        ani.SetStateTag("Turn", "Turn");
        GameObject head = new GameObject("Radar");
        head.SetActive(false);
        head.transform.SetParent(body.transform, false);
        var radar = head.AddComponent<NewSpiderRayder_Section01>();
        Transform gate = new GameObject("Gate").transform;
        Transform hall = new GameObject("Hall").transform;
        Set(radar, "spiderAni", ani);
        Set(radar, "rotateSet", new[]
        {
            new NewSpiderRayder_Section01.RotateSet { target = gate, rotateCurve = AnimationCurve.Linear(0, 0, 1, 1) },  // +-20 degrees, 3 s
            new NewSpiderRayder_Section01.RotateSet { target = hall, rotateCurve = AnimationCurve.Linear(0, 0, 1, 1), rotateAngle = 45, rotateTime = 1 },
        });
        var toHall = new GameObject("ToHall").AddComponent<ActionAIPatrolSet>();
        Set(toHall, "aiModel", head);
        Set(toHall, "patrolTran", hall);
        ES2.Save(1.5f, "balance?tag=Radar0#Time");      // a sweep time tuned on an earlier run
        var panel = new GameObject("SpiderBalance");
        panel.SetActive(false);
        var tuned = new TagObjectBalance2 { tag = "Radar", targetComponent = radar };
        tuned.valueName.Add("0#Time");
        Set(panel.AddComponent<TestBalanceGUISolid>(), "balanceParents", new List<TagObjectBalance2> { tuned });
        panel.SetActive(true);
        head.SetActive(true);
        ani.Play("Serch");

        Host.Run(36);                                     // 1.2 s of a 1.5 s sweep from +20 to -20
        float swept = Mathf.DeltaAngle(0, head.transform.localEulerAngles.y);
        toHall.action();
        ani.Play("Turn");
        Host.Run(60);
        float centred = Mathf.DeltaAngle(0, head.transform.localEulerAngles.y);
        ani.Play("Serch");
        Host.Run(12);                                     // from the middle of the hall sweep, 0.4 of 1 s on

        Assert.Equal(-12f, swept, 0);
        Assert.InRange(centred, -0.5f, 0.5f);
        Assert.Equal(-36f, Mathf.DeltaAngle(0, head.transform.localEulerAngles.y), 0);
        Assert.Empty(Host.Exceptions);
    }
}
