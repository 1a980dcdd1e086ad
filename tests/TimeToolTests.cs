/*
 * Exercises the time-scale actions and the debug tools. Slow motion ends in a clear or a fail and
 * is checked against GameManager's stopping and restarting of time. A debug GUI calls methods by
 * name and reloads at a checkpoint. Balance panels save typed values and apply them to the
 * same-tagged target in the next scene and the next run. Clicks and typing go to GUILayout by
 * button label, with a host frame after each so the GUI handles one input before the next.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class TimeToolTests : GameTest
{
    /// <summary>
    /// Two slowdowns are used. first is answered by a second action call within its 1-second window
    /// and clears, while second is left unanswered and fails. stopTime and startTime pause time and
    /// give back whatever scale a slowdown had set.
    /// </summary>
    [Fact]
    public void Job65_TimeStopFreezesRegisteredObjectsAndSlowMotionEndsInClearOrFail()
    {
        Stage stage = StageBuilder.Build();
        FMODUnity.StudioEventEmitter cleared, failed, secondCleared, secondFailed;
        ActionChangeTimeScale first = SlowMotion(out cleared, out failed);
        ActionChangeTimeScale second = SlowMotion(out secondCleared, out secondFailed);
        Host.Step();

        // stopTime sets the scale to 0 and marks the slowdown with isTimeStop; startTime clears
        // both.
        stage.GameManager.stopTime();
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Get<bool>(first, "isTimeStop"));
        stage.GameManager.startTime();
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Get<bool>(first, "isTimeStop"));

        first.action();
        // 0.7 seconds is past the 0.5-second slowdown, so the scale has reached 0.5.
        Frames(0.7f);
        Assert.Equal(0.5f, Time.timeScale);
        stage.GameManager.stopTime();
        Frames(1f);
        // Resuming after a stop mid-slowdown gives back 0.5, not 1, so startTime restores the
        // slowed scale.
        stage.GameManager.startTime();
        Assert.Equal(0.5f, Time.timeScale);
        // A second call on the same slowdown before its window closes counts as a clear. The scale
        // returns to 1 and only the clear sound plays.
        first.action();
        Frames(0.5f);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1, cleared.PlayCount);
        Assert.Equal(0, failed.PlayCount);

        // second gets no answering call, so after 2 seconds its window has closed, the scale is
        // back to 1 and only its fail sound has played.
        second.action();
        Frames(2f);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1, secondFailed.PlayCount);
        Assert.Equal(0, secondCleared.PlayCount);
        // isTimeCtrl false shows that no slowdown still holds the time scale.
        Assert.False(stage.GameManager.isTimeCtrl);
        // ActionSetTimeScale applies its value at once: the scale is 0.3 right after action.
        var set = new GameObject("SetTime").AddComponent<ActionSetTimeScale>();
        Set(set, "scaleTime", 0.3f);
        set.action();
        Assert.Equal(0.3f, Time.timeScale);
        Assert.Empty(Host.Exceptions);
    }

    /// <summary>A slowdown to 0.5 over 0.5 s with 1 s to answer; clearEvent and faileEvent play the emitters returned.</summary>
    static ActionChangeTimeScale SlowMotion(out FMODUnity.StudioEventEmitter cleared, out FMODUnity.StudioEventEmitter failed)
    {
        var slow = new GameObject("Slow").AddComponent<ActionChangeTimeScale>();
        // The delays are set through their balance names: slowDelayTime is the 0.5-second ease and
        // midDelayTime the 1-second window.
        slow.setBalanceTagDelay("slowDelayTime", 0.5f);
        slow.setBalanceTagDelay("midDelayTime", 1f);
        Set(slow, "clearEvent", SoundCall(out cleared));
        Set(slow, "faileEvent", SoundCall(out failed));
        return slow;
    }

    static ActionFMOD_PlayCall SoundCall(out FMODUnity.StudioEventEmitter sound)
    {
        var call = new GameObject("Sound").AddComponent<ActionFMOD_PlayCall>();
        // The emitter is both returned and set as the call's studio, so the test can read
        // PlayCount from it.
        sound = call.studio = call.gameObject.AddComponent<FMODUnity.StudioEventEmitter>();
        return call;
    }

    /// <summary>
    /// Checks the FPS counter, an option panel that calls StageClearEnd.GameOver by name and is
    /// undone with A, and the option action that reloads at checkpoint cp, all in their own scene.
    /// </summary>
    [Fact]
    public void Job66_DebugPanelsCallTheirTargetsAndReloadAtTheCheckpoint()
    {
        // DebugStage maps load tag cp to an action setting the scale to 0.5, so the scale after
        // the reload shows which load action ran.
        Host.RegisterScene("DebugStage", 5, () =>
        {
            Stage stage = StageBuilder.Build();
            var resumed = new GameObject("Checkpoint").AddComponent<ActionSetTimeScale>();
            Set(resumed, "scaleTime", 0.5f);
            Set(stage.GameManager, "loadAction", new List<LoadSceneAction> { new LoadSceneAction { tag = "cp", action = resumed } });
            var tools = new GameObject("TestManager").AddComponent<TestManager>();
            tools.Style = new GUIStyle[1];
            tools.loadTag = "cp";
            Set(tools, "fpsCheck", true);
        });
        SceneManager.LoadScene("DebugStage");
        var end = new GameObject("StageClearEnd");
        var clearEnd = end.AddComponent<StageClearEnd>();
        clearEnd.BGImage = new[] { new Sprite { name = "clear" }, new Sprite { name = "over" } };
        var image = new GameObject("BG").AddComponent<Image>();
        image.transform.SetParent(end.transform, false);
        var gui = new GameObject("TestGUI").AddComponent<TestGUI>();
        // funCall is a private nested type of TestGUI, so its entry is created through reflection
        // and added to the GUI's list as an untyped object.
        object call = Activator.CreateInstance(typeof(TestGUI).GetNestedType("funCall", BindingFlags.NonPublic));
        Set(call, "target", end.transform);
        Set(call, "funName", "GameOver");
        Get<IList>(gui, "list").Add(call);
        Frames(1f);
        // After one second with fpsCheck on, TestManager is expected to report 30 frames per
        // second.
        Assert.Equal(30, Object.FindObjectOfType<TestManager>().FramesPerSec);

        GUILayout.Click("Option");
        Host.Step();
        // The button label joins the target object's name and the method name with " : ", here
        // StageClearEnd and GameOver.
        GUILayout.Click("StageClearEnd : GameOver");
        Frames(3f);
        Assert.Equal("over", image.sprite.name);
        Assert.True(image.color.a > 1f);
        // Pressing A brings back the clear sprite and makes the image fully transparent, undoing
        // the game over screen.
        Host.PressKey(KeyCode.A);
        Frames(0.2f);
        Assert.Equal("clear", image.sprite.name);
        Assert.Equal(0f, image.color.a);

        // OptionAction reloads at TestManager's loadTag cp. The 0.5 scale from the cp load action
        // and the sectionTag cp show that the reload used the checkpoint.
        GUILayout.Click("OptionAction");
        Frames(1f);
        Assert.Equal(0.5f, Time.timeScale);
        Assert.Equal("cp", GameManager.sectionTag);
        Assert.Empty(Host.Exceptions);
    }

    /// <summary>
    /// A value typed into a panel and saved reaches a new target with the same tag after a scene
    /// load. After Host.Reset, a fresh panel still loads it.
    /// </summary>
    [Fact]
    public void Job66_BalanceValuesTypedAndSavedReachTheNextSceneAndTheNextRun()
    {
        // The panels' static instence registry survives between tests; clearing it keeps panels
        // from an earlier test out of this one.
        var panels = (IDictionary)typeof(TestBalanceGUISolid).GetField("instence", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        panels.Clear();
        Host.RegisterScene("Next", 5, () => BalancePanel(new GameObject("Slow").AddComponent<ActionChangeTimeScale>()));
        BalancePanel(new GameObject("Slow").AddComponent<ActionChangeTimeScale>());
        Host.Step();
        // The stored key joins the tag Slow and the value name endTimeValue; after one frame it
        // holds 0.5.
        Assert.Equal(0.5f, ES2.Load<float>("balance?tag=SlowendTimeValue"));

        GUILayout.Click("Slow");
        Host.Step();
        GUILayout.Type("0.25");
        Host.Step();
        GUILayout.Click("저장");
        Host.Step();
        SceneManager.LoadScene("Next");
        Host.Step();
        Assert.Equal(0.25f, Object.FindObjectOfType<ActionChangeTimeScale>().getValue("endTimeValue"));
        // Only one TestBalanceGUISolid exists after the load, even though the Next scene built
        // another panel.
        Assert.Single(Object.FindObjectsOfType<TestBalanceGUISolid>());

        // Host.Reset starts a new run and the registry is cleared again. A fresh target still
        // receives the saved 0.25, so the value comes from storage.
        Host.Reset();
        panels.Clear();
        ActionChangeTimeScale slow = new GameObject("Slow").AddComponent<ActionChangeTimeScale>();
        BalancePanel(slow);
        Assert.Equal(0.25f, slow.getValue("endTimeValue"));
        Assert.Empty(Host.Exceptions);
    }

    /// <summary>
    /// The list form of the panel edits an ActionAutoCall's first list entry. The typed 0.75, once
    /// saved, reaches this target at once and the next scene's target after the load, with one
    /// TestBalanceUI left.
    /// </summary>
    [Fact]
    public void Job66_BalanceListEditsReachTheTargetAndTheNextScenesTarget()
    {
        Host.RegisterScene("Next", 5, () => BalanceList(new GameObject("Auto").AddComponent<ActionAutoCall>()));
        var first = new GameObject("Auto").AddComponent<ActionAutoCall>();
        BalanceList(first);
        Host.Step();

        GUILayout.Click("Auto");
        Host.Step();
        GUILayout.Type("0.75");
        Host.Step();
        GUILayout.Click("저장");
        Host.Step();
        Assert.Equal(0.75f, first.gatListValue(0));
        SceneManager.LoadScene("Next");
        Host.Step();
        Assert.Equal(0.75f, Object.FindObjectOfType<ActionAutoCall>().gatListValue(0));
        Assert.Single(Object.FindObjectsOfType<TestBalanceUI>());
        Assert.Empty(Host.Exceptions);
    }

    static void BalanceList(ActionAutoCall target)
    {
        // One list entry, with delay 2, gives the panel a value at index 0 to edit.
        Set(target, "actionList", new List<ActionAutoCall.ActionDelayCallSet> { new ActionAutoCall.ActionDelayCallSet { delayTime = 2f } });
        var holder = new GameObject("BalanceList");
        // The holder stays inactive while balanceParents is set, so the panel wakes with its
        // tagged target in place.
        holder.SetActive(false);
        Set(holder.AddComponent<TestBalanceUI>(), "balanceParents", new List<TagObjectBalance> { new TagObjectBalance { tag = "Auto", targetComponent = target } });
        holder.SetActive(true);
    }

    static void BalancePanel(Component target)
    {
        var holder = new GameObject("Balance");
        // As in BalanceList, the panel is set up while inactive. The tag Slow is the button label
        // and, joined with endTimeValue, forms the saved key.
        holder.SetActive(false);
        var panel = holder.AddComponent<TestBalanceGUISolid>();
        var set = new TagObjectBalance2 { tag = "Slow", targetComponent = target };
        set.valueName.Add("endTimeValue");
        Set(panel, "balanceParents", new List<TagObjectBalance2> { set });
        holder.SetActive(true);
    }
}
