/*
 * Drives the game's action-chain components through scripted scenarios and checks what each chain
 * does. Every node comes from the Node helper on an inactive GameObject, so its next-node array,
 * its NextActionStyle and any extra fields are written through Set before Awake runs on
 * activation. ActionCallWait counters with no next nodes stand at the ends of chains, and their
 * call counts show how often a chain reached them. Each test calls action, actionStop or reset,
 * advances time with Frames or Host.Step, and then asserts on counters, transforms, flags and an
 * empty Host.Exceptions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Job 48: the action-chain engine (ActionEvent) and one real chain for each node family.
/// </summary>
public class ActionChainTests : GameTest
{
    /// <summary>
    /// A node as the inspector leaves it: fields set before its Awake, next nodes wired by wn/nextStyle.
    /// </summary>
    static T Node<T>(NextActionStyle style, ActionEvent[] next, params (string field, object value)[] fields) where T : ActionEvent
    {
        // The holder starts inactive so that AddComponent does not yet run the node's Awake, and
        // every field written below is already in place when activation finally runs it.
        var holder = new GameObject(typeof(T).Name);
        holder.SetActive(false);
        T node = holder.AddComponent<T>();
        // The next array and the style are written before the caller's fields, so a caller's
        // fields list can still overwrite either of them.
        Set(node, "wn", next);
        Set(node, "nextStyle", style);
        foreach (var (field, value) in fields)
        {
            Set(node, field, value);
        }
        // Activating the holder lets the node wake up with its configured fields, so a node is
        // ready to use as soon as Node returns.
        holder.SetActive(true);
        return node;
    }

    /// <summary>
    /// Collects nodes into the array that Node writes as the next list; with no arguments C# passes
    /// an empty array, not null.
    /// </summary>
    static ActionEvent[] Next(params ActionEvent[] nodes) => nodes;

    /// <summary>An ActionCallWait that never reaches its count: its callCount tells how often it was called.</summary>
    static ActionCallWait Counter() => Node<ActionCallWait>(NextActionStyle.none, null);

    /// <summary>
    /// Reads the counter's private callCount, which the assertions compare with how often the test
    /// expects the chain to reach that counter.
    /// </summary>
    static int Calls(ActionCallWait counter) => Get<int>(counter, "callCount");

    /// <summary>An entry of a node's [Serializable] list whose element class is internal to the game.</summary>
    static object AddEntry(object node, string listField, params (string field, object value)[] fields)
    {
        // The named field must hold a generic IList, because the entry's type is taken from the
        // first generic argument of the list's runtime type; a non-generic list would fail at the
        // index.
        var list = Get<IList>(node, listField);
        // Passing true lets Activator use a non-public parameterless constructor, so entry types
        // without a public one can still be built.
        object entry = Activator.CreateInstance(list.GetType().GetGenericArguments()[0], true);
        foreach (var (field, value) in fields)
        {
            Set(entry, field, value);
        }
        list.Add(entry);
        return entry;
    }

    /// <summary>
    /// Each row gives a style and the call counts expected on a, b and c after four calls of the
    /// root; the rotation row's 2, 1, 1 matches four calls cycling a, b, c, a, and the all row's 4,
    /// 4, 4 means every call reaches every node.
    /// </summary>
    [Theory]
    [InlineData(NextActionStyle.none, 4, 0, 0)]
    [InlineData(NextActionStyle.rotation, 2, 1, 1)]
    [InlineData(NextActionStyle.recall, 4, 0, 0)]
    [InlineData(NextActionStyle.all, 4, 4, 4)]
    [InlineData(NextActionStyle.dont, 0, 0, 0)]
    public void Job48_ActionFiresItsNextNodesByNextStyle(NextActionStyle style, int first, int second, int third)
    {
        ActionCallWait a = Counter(), b = Counter(), c = Counter();
        // a is index 0 of the next list, the only node that the none and recall rows expect to be
        // reached, all four times.
        Action_Base root = Node<Action_Base>(style, Next(a, b, c));

        for (int i = 0; i < 4; i++)
        {
            root.action();
        }

        Assert.Equal(new[] { first, second, third }, new[] { Calls(a), Calls(b), Calls(c) });
        // Every test in this class ends with this check, so anything recorded in Host.Exceptions
        // fails the test even when the counts match.
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Job48_ResetChangeActionWaitActionAndOneShotFlags()
    {
        // reset() restarts a rotation from its first entry.
        ActionCallWait a = Counter(), b = Counter(), c = Counter();
        Action_Base root = Node<Action_Base>(NextActionStyle.rotation, Next(a, b));
        root.action();
        // The first call reached a, and reset brings the rotation back to its start, so the next
        // call reaches a again rather than b: (2, 0).
        root.reset();
        root.action();
        Assert.Equal((2, 0), (Calls(a), Calls(b)));

        // ActionChangeAction rewires a node to one new next node.
        Action_Base other = Node<Action_Base>(NextActionStyle.all, Next(a, b));
        ActionChangeAction rewire = Node<ActionChangeAction>(NextActionStyle.none, null);
        AddEntry(rewire, "list", ("tag", "any"), ("action", c), ("target", other));
        rewire.action();
        // a keeps its count of 2 from the rotation check above and b is never reached, so after
        // rewire the all-style node other fires only c: (2, 0, 1).
        other.action();
        Assert.Equal((2, 0, 1), (Calls(a), Calls(b), Calls(c)));

        // A rotation node past its first entry, once rewired, fires its new next node.
        ActionCallWait x = Counter(), y = Counter(), z = Counter();
        Action_Base turn = Node<Action_Base>(NextActionStyle.rotation, Next(x, y));
        ActionChangeAction rewireTurn = Node<ActionChangeAction>(NextActionStyle.none, null);
        AddEntry(rewireTurn, "list", ("tag", "any"), ("action", z), ("target", turn));
        turn.action();
        rewireTurn.action();
        // The expected (1, 0, 1) shows that the second call goes to z even though the rotation had
        // already moved on from x before the rewire.
        turn.action();
        Assert.Equal((1, 0, 1), (Calls(x), Calls(y), Calls(z)));

        // waitAction: the next node fires after the clip's length in scaled time.
        ActionCallWait afterSound = Counter();
        // AudioClip.Create with 44100 samples at 44100 Hz gives a clip one second long, so
        // afterSound is expected after 0.8 s and before 1.2 s.
        Node<ActionSound>(NextActionStyle.none, Next(afterSound),
            ("clip", AudioClip.Create("clip", 44100, 1, 44100, false)), ("waitAciton", true)).action();
        Frames(0.8f);
        Assert.Equal(0, Calls(afterSound));
        Frames(0.4f);
        Assert.Equal(1, Calls(afterSound));

        // isUseCheck/reCall make an FMOD call a play/stop toggle whose second call does not go on;
        // notReCall turns it into a one-shot that plays and goes on every time.
        foreach (bool oneShot in new[] { false, true })
        {
            // A fresh emitter and counter for each pass keep the two passes' play counts apart.
            var emitter = new GameObject("emitter").AddComponent<FMODUnity.StudioEventEmitter>();
            ActionCallWait after = Counter();
            var play = Node<ActionFMOD_PlayCall>(NextActionStyle.none, Next(after), ("studio", emitter), ("notReCall", oneShot));
            play.action();
            play.action();
            // Toggle pass: the first call plays and goes on, the second stops and goes no further,
            // giving 1, 1 and not playing; one-shot pass: both calls play and go on, giving 2, 2
            // and still playing.
            Assert.Equal(oneShot ? 2 : 1, emitter.PlayCount);
            Assert.Equal(oneShot ? 2 : 1, Calls(after));
            Assert.Equal(oneShot, emitter.IsPlaying());
        }
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Job48_ActionAniSwapAlternatesOnEveryCall()
    {
        var holder = new GameObject("animated");
        // The AnimationManager and the swap node share one inactive object, and changeActions is
        // set before activation so the swap's Awake already sees its entry.
        holder.SetActive(false);
        holder.AddComponent<AnimationManager>();
        var swap = holder.AddComponent<ActionChangeActionAni>();
        ActionCallWait before = Counter(), after = Counter();
        // The single entry, tagged idle, pairs before with after; the loop reads after.enabled to
        // see which side of the pair is active.
        Set(swap, "changeActions", new List<ActionChangeAni> { new ActionChangeAni { tag = "idle", beforeAction = before, afterAction = after } });
        holder.SetActive(true);

        var afterInstalled = new List<bool>();
        for (int i = 0; i < 4; i++)
        {
            swap.action();
            // The expected true, false, true, false shows that odd calls switch to after and even
            // calls switch back.
            afterInstalled.Add(after.enabled);
        }

        Assert.Equal(new[] { true, false, true, false }, afterInstalled);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Job48_FlowWaitThenCountedCallThenEnable()
    {
        var door = new GameObject("door");
        door.SetActive(false);
        // The chain runs wait (1 s) to second (two calls needed) to enable, which shows door; the
        // nodes are built from the end backwards because each node's next list must already exist
        // when it is created.
        var enable = Node<ActionChangeEnable>(NextActionStyle.none, null, ("isOneFrame", true));
        // door goes into the activation list held by the enable node's OnEnableObjects, the object
        // this chain is meant to show.
        Get<enableObjects>(enable, "OnEnableObjects").activeObj.Add(door.transform);
        var second = Node<ActionCallWait>(NextActionStyle.none, Next(enable), ("waitCallCount", 2));
        var wait = Node<ActionWait>(NextActionStyle.none, Next(second), ("delayTime", 1f));

        // First run: the wait ends within 1.2 s and calls second once, one short of its count of
        // 2, so door stays hidden.
        wait.action();
        Frames(1.2f);
        Assert.False(door.activeSelf);

        // Second run: actionStop at 0.5 s cancels the pending delay, so second is not called and
        // still has one call.
        wait.action();
        Frames(0.5f);
        wait.actionStop();
        Frames(1f);
        Assert.False(door.activeSelf);

        // Third run: door is still hidden 1.2 s after the first call, so calling wait again at 0.5
        // s restarts the delay rather than adding a second timer; door appears 1.2 s after the
        // second call, when second gets its second call, counting the one left over from the first
        // run.
        wait.action();
        Frames(0.5f);
        wait.action();
        Frames(0.7f);
        Assert.False(door.activeSelf);
        Frames(0.5f);
        Assert.True(door.activeSelf);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Job48_CheckValueGoesOnOnlyWhenEveryFlagIsTrue()
    {
        ActionCallWait onTrue = Counter(), onFalse = Counter(), keyAction = Counter();
        var check = Node<ActionCheckValue>(NextActionStyle.none, Next(onTrue), ("falseAction", onFalse));
        // The key entry also carries keyAction and isEnable set to true; the lever entry has only
        // its name.
        AddEntry(check, "tags", ("name", "key"), ("action", keyAction), ("isEnable", true));
        AddEntry(check, "tags", ("name", "lever"));
        var root = Node<Action_Base>(NextActionStyle.none, Next(check));

        // No flag has been set yet, so the first pass goes to falseAction only: (0, 1).
        root.action();
        Assert.Equal((0, 1), (Calls(onTrue), Calls(onFalse)));

        // changeValueTag sets each named flag; all counts from here on add to those from the first
        // pass.
        check.changeValueTag("key", true);
        check.changeValueTag("lever", true);
        root.action();

        // The totals are cumulative, so the steps after the first pass account for two onTrue
        // calls and one more onFalse call, and keyAction is reached once.
        Assert.Equal((2, 2), (Calls(onTrue), Calls(onFalse)));
        Assert.Equal(1, Calls(keyAction));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Job48_ObjectTweenThenDestroy()
    {
        var door = new GameObject("door");
        var destroy = Node<ActionCallDestroy>(NextActionStyle.none, null);
        // destroy lists door as its target, and move is built after it so that move's next list
        // can hold destroy.
        Get<System.Collections.Generic.List<GameObject>>(destroy, "list").Add(door);
        var move = Node<ActionChangeTransform>(NextActionStyle.none, Next(destroy), ("target", door.transform), ("delayTime", 1f));
        object pos = Get<object>(move, "pos");
        Set(pos, "isChange", true);
        // The expected y of 1 to 2 at 0.5 s matches a 3-unit linear rise that lasts about one
        // second.
        Set(pos, "changeVector", new Vector3(0f, 3f, 0f));
        Set(pos, "doTweener", new DoTweenSet { isUse = true, delayTime = 1f, ease = DG.Tweening.Ease.Linear });

        Node<Action_Base>(NextActionStyle.none, Next(move)).action();
        Frames(0.5f);
        Assert.InRange(door.transform.position.y, 1f, 2f);
        // At 0.95 s door still exists; by 1.15 s the chain has reached destroy.
        Frames(0.45f);
        Assert.True(door != null);
        Frames(0.2f);

        // door == null uses Unity's overloaded equality, which is true for a destroyed object even
        // though the C# reference is still held.
        Assert.True(door == null);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Job48_LocalSlideWithAHeightCorrectionStartsEachRunWhereTheTargetIs()
    {
        Transform center = new GameObject("center").transform, target = new GameObject("target").transform;
        target.position = new Vector3(0f, 0f, 4f);
        // The expected (0, 2, 1) shows z going from 4 to the changer's end of 1, y set to the
        // correction's 2 on the y axis only, and x left at 0.
        var slide = Node<ActionChangePositionLocal>(NextActionStyle.none, null, ("changer", new ChangerFloat { end = 1f, time = 0.5f }),
            ("targetTran", target), ("centerTran", center), ("correctionPos", new Vector3(0f, 2f, 0f)), ("corectionAxis", new XYZ { y = true }));
        // One step before the first action lets the node and the objects it refers to start up.
        Host.Step();

        slide.action();
        Frames(1f);
        Assert.Equal(new Vector3(0f, 2f, 1f), target.position);
        // Raising target to y 5 between runs checks that a run starts from where the target is
        // now: y is still 5 right after action and back at the corrected 2 one second later.
        target.position = new Vector3(0f, 5f, 4f);
        slide.action();
        Assert.Equal(5f, target.position.y, 3);
        Frames(1f);

        Assert.Equal(2f, target.position.y, 3);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Job48_ParentChangedTwiceIsRestoredByReset()
    {
        Transform home = new GameObject("home").transform, platform = new GameObject("platform").transform;
        Transform child = new GameObject("child").transform;
        child.SetParent(home);
        // child starts under home; after two actions and reset, Same(home) shows that the parent
        // restored is the one from before the first action, not the platform set by the first.
        var move = Node<ActionChangeParent>(NextActionStyle.none, null, ("parent", platform), ("children", new List<Transform> { child }));

        move.action();
        move.action();
        move.reset();

        Assert.Same(home, child.parent);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Job48_FullPoolWithoutGrowthSpawnsNothing()
    {
        var shot = new GameObject("shot");
        shot.SetActive(false);
        ActionCallWait spawned = Counter();
        // With baseSize 1 and isAddCreate false, the list is expected to stay at one object after
        // two spawns, and spawned is reached only on the first.
        var pool = Node<ActionChangePoolingObject>(NextActionStyle.none, Next(spawned), ("target", shot), ("baseSize", 1),
            ("isAddCreate", false), ("baseTran", new GameObject("muzzle").transform));

        pool.action();
        pool.action();

        Assert.Single(Get<List<GameObject>>(pool, "list"));
        Assert.Equal(1, Calls(spawned));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Job48_SoundWaitThenFmodPlayToggle()
    {
        var emitter = new GameObject("emitter").AddComponent<FMODUnity.StudioEventEmitter>();
        ActionCallWait after = Counter();
        // wait (0.5 s) leads to play, which has its own waitTime of 0.5 s; silent at 0.7 s and
        // playing by 1.2 s fits the two delays adding up.
        var play = Node<ActionFMOD_PlayCall>(NextActionStyle.none, Next(after), ("studio", emitter), ("waitTime", 0.5f));
        var wait = Node<ActionWait>(NextActionStyle.none, Next(play), ("delayTime", 0.5f));

        wait.action();
        Frames(0.7f);
        Assert.False(emitter.IsPlaying());
        Frames(0.5f);
        Assert.True(emitter.IsPlaying());
        Assert.Equal(1, Calls(after));

        // On the second pass the emitter is expected to be stopped by 0.7 s, although it was
        // playing when the pass began.
        wait.action();
        Frames(0.7f);
        Assert.False(emitter.IsPlaying());
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Job48_UiFadeCallsBackIntoTheChainThenFadesOut()
    {
        // Boot returns the scene hub, whose fadeImage is the object the fade shows and hides.
        UISceneManager hub = Boot();
        GameObject fade = Get<GameObject>(hub, "fadeImage");
        var tag = Node<ActionChangeSectionTag>(NextActionStyle.none, null, ("sectionTag", "faded"));
        // The fade runs 0.5 s to alpha 1 in black and then calls tag, so the tag changes only
        // after the 0.2 s wait plus the 0.5 s fade, between the checks at 0.4 s and 0.9 s.
        var fadeCall = Node<ActionUIFadeCall>(NextActionStyle.none, null,
            ("color", Color.black), ("time", 0.5f), ("alpha", 1f), ("callBackActionFadeInEnd", tag));
        var wait = Node<ActionWait>(NextActionStyle.none, Next(fadeCall), ("delayTime", 0.2f));

        wait.action();
        Frames(0.4f);
        Assert.True(fade.activeSelf);
        Assert.NotEqual("faded", GameManager.sectionTag);
        Frames(0.5f);
        Assert.Equal("faded", GameManager.sectionTag);

        // A second call through the chain fades back out, and after one second the fade image is
        // expected to be hidden again.
        wait.action();
        Frames(1f);
        Assert.False(fade.activeSelf);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Job48_SceneSectionTagThenStageLoadThroughTheLoader()
    {
        UISceneManager hub = Boot();
        // The section-tag node runs first and leads to load, so the static GameManager.sectionTag,
        // the hub's ThisStage and the active scene are all checked after one second.
        var load = Node<ActionChangeScene>(NextActionStyle.none, null, ("sceneName", StageNum.Stage1));
        Node<ActionChangeSectionTag>(NextActionStyle.none, Next(load), ("sectionTag", "S1")).action();

        Frames(1f);

        Assert.Equal("S1", GameManager.sectionTag);
        Assert.Equal(StageNum.Stage1, hub.ThisStage);
        Assert.Equal("Stage1", SceneManager.GetActiveScene().name);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Job48_AiMoveThenWaitThenStop()
    {
        var body = new GameObject("creature");
        // With an agent speed of 2, heading for x 10 and stopped by the 1 s wait, the agent is
        // expected to stop near x 2; the range 1.5 to 2.5 leaves room around that figure.
        body.AddComponent<UnityEngine.AI.NavMeshAgent>().speed = 2f;
        NavAgent agent = body.AddComponent<NavAgent>();
        var spot = new GameObject("spot").transform;
        spot.position = new Vector3(10f, 0f, 0f);
        var stop = Node<ActionCallAIMoveStop>(NextActionStyle.none, null);
        // The stop node lists the same NavAgent that ActionAIMoving moves.
        Get<System.Collections.Generic.List<NavAgent>>(stop, "list").Add(agent);
        var wait = Node<ActionWait>(NextActionStyle.none, Next(stop), ("delayTime", 1f));
        Node<ActionAIMoving>(NextActionStyle.none, Next(wait), ("targetPoint", spot), ("mover", agent)).action();

        Frames(1.5f);
        // The x read at 1.5 s has to equal the x read one second later, which shows the agent
        // stayed stopped.
        float stoppedAt = body.transform.position.x;
        Frames(1f);

        Assert.InRange(stoppedAt, 1.5f, 2.5f);
        Assert.Equal(stoppedAt, body.transform.position.x);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Job48_PlayerMoveLockThenCrouchTogglesBack()
    {
        Stage stage = StageBuilder.Build();
        Frames(0.2f);
        var crouch = Node<ActionPlayerCeiling>(NextActionStyle.none, null);
        // With recall style, each call of lockInput reaches crouch again: the first call locks
        // input and crouches, and the second releases both.
        var lockInput = Node<ActionMoveLock>(NextActionStyle.recall, Next(crouch), ("onlyLook", true));
        // ceilingObj is read from the player controller so that the crouch state can be checked
        // beside the Crouch animator flag.
        GameObject ceiling = Get<GameObject>(stage.PlayerCtrl, "ceilingObj");

        lockInput.action();
        Assert.True(Get<bool>(stage.MovePoint, "isInputLock"));
        Assert.True(ceiling.activeSelf);
        Assert.True(stage.PlayerCtrl.GetComponent<Animator>().GetBool("Crouch"));

        lockInput.action();
        Assert.False(Get<bool>(stage.MovePoint, "isInputLock"));
        Assert.False(ceiling.activeSelf);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Job48_PlayerLookAtStoppedMidTurnStillFacesTheTargetAndGoesOn()
    {
        Stage stage = StageBuilder.Build();
        Frames(0.2f);
        var statue = new GameObject("statue").transform;
        statue.position = new Vector3(5f, 0f, -5f);
        ActionCallWait turned = Counter();
        // The 1 s tween is cut off by actionStop after 0.3 s; the test still expects the player to
        // face the statue and turned to be reached exactly once.
        var look = Node<ActionPlayerLookAt>(NextActionStyle.none, Next(turned), ("targetTran", statue), ("isTween", true),
            ("isRealPos", true), ("tweenerSet", new DoTweenSet { delayTime = 1f }));

        look.action();
        Frames(0.3f);
        look.actionStop();
        Frames(0.5f);

        Assert.Equal(1, Calls(turned));
        // 135 degrees is atan2(5, -5), the yaw of the statue's offset (5, 0, -5) from the origin.
        Assert.Equal(135f, stage.PlayerCtrl.transform.eulerAngles.y, 1);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Job48_CameraFollowsATargetThenGoesOnOnArrival()
    {
        Stage stage = StageBuilder.Build();
        Frames(0.5f);
        var statue = new GameObject("statue").transform;
        statue.position = new Vector3(20f, 0f, 0f);
        ActionCallWait arrived = Counter();
        // With checkFollowArrive set, arrived is expected not at 0.5 s but by 3.5 s, once the
        // camera is within 0.2 of the statue 20 units away.
        var follow = Node<ActionChangeCamFollow>(NextActionStyle.none, Next(arrived), ("targetTran", statue), ("checkFollowArrive", true));
        Node<Action_Base>(NextActionStyle.none, Next(follow)).action();

        Frames(0.5f);
        Assert.Equal(0, Calls(arrived));
        Frames(3f);
        Assert.Equal(1, Calls(arrived));
        Assert.True(Vector3.Distance(stage.FollowCam.transform.position, statue.position) < 0.2f);

        // Calling follow directly a second time is expected to bring the camera back to the player
        // without reaching arrived again.
        follow.action();
        Frames(4f);
        Assert.True(Vector3.Distance(stage.FollowCam.transform.position, stage.PlayerCtrl.transform.position) < 0.2f);
        Assert.Equal(1, Calls(arrived));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Job48_TimeSlowMotionClearsOnASecondCallOrFailsOnTimeout()
    {
        Stage stage = StageBuilder.Build();
        Frames(0.2f);
        foreach (bool press in new[] { true, false })
        {
            ActionCallWait clear = Counter(), fail = Counter();
            // Each pass uses fresh nodes with slowDelayTime 0.5, midDelayTime 1 and its own clear
            // and fail counters, and root passes every call on to slow.
            var slow = Node<ActionChangeTimeScale>(NextActionStyle.none, null, ("slowDelayTime", 0.5f),
                ("midDelayTime", 1f), ("clearEvent", clear), ("faileEvent", fail));
            var root = Node<Action_Base>(NextActionStyle.none, Next(slow));

            root.action();
            Frames(0.7f);
            Assert.Equal(0.5f, Time.timeScale);
            Assert.True(stage.Camera.GetComponent<Animator>().GetBool("SlowEffect"));
            // The press pass calls root a second time while time is slowed and expects clearEvent;
            // the other pass lets the 1.5 s run out and expects faileEvent.
            if (press)
            {
                root.action();
            }
            Frames(1.5f);

            Assert.Equal(press ? (1, 0) : (0, 1), (Calls(clear), Calls(fail)));
            // Both endings are expected to restore Time.timeScale to 1 and clear isTimeCtrl, so
            // the next pass starts from normal time.
            Assert.Equal(1f, Time.timeScale);
            Assert.False(stage.GameManager.isTimeCtrl);
        }
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Job48_TimeSlowMotionCalledWhileRestoringAfterAFailDoesNotClearAndALaterCallFailsAgain()
    {
        StageBuilder.Build();
        Frames(0.2f);
        ActionCallWait clear = Counter(), fail = Counter();
        var slow = Node<ActionChangeTimeScale>(NextActionStyle.none, null, ("slowDelayTime", 0.5f),
            ("midDelayTime", 1f), ("clearEvent", clear), ("faileEvent", fail));

        slow.action();
        // Steps at most 90 times and stops at the first step after faileEvent fires, so the next
        // call comes while time is still being restored.
        for (int i = 0; i < 90 && Calls(fail) == 0; i++)
        {
            Host.Step();
        }
        Assert.True(Time.timeScale < 1f);                 // still restoring
        // A call during the restore is expected not to clear: one second later the counts are
        // still (0, 1).
        slow.action();
        Frames(1f);
        Assert.Equal((0, 1), (Calls(clear), Calls(fail)));

        // A call after the restore has ended is expected to start a fresh slow-down that times out
        // again, bringing faileEvent to 2 and time back to 1.
        slow.action();
        Frames(2f);

        Assert.Equal((0, 2), (Calls(clear), Calls(fail)));
        Assert.Equal(1f, Time.timeScale);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Job48_InputDragTurnsTheCameraAndSnapsIntoAnAngleAction()
    {
        Stage stage = StageBuilder.Build();
        Frames(0.2f);
        ActionCallWait quarter = Counter();
        var rotate = Node<ActionInputCamRotate>(NextActionStyle.none, null);
        // Only the x drag axis is on, so the horizontal pointer motion below is what turns the
        // camera's yaw.
        Get<XYZ>(rotate, "dragAixs").x = true;
        // The list must already hold at least two entries; the test puts quarter at index 1 and
        // expects it to fire once when the camera settles at 90 degrees.
        Get<System.Collections.Generic.List<ActionEvent>>(rotate, "angleActions")[1] = quarter;
        var handle = new GameObject("handle").AddComponent<SEventObject>();
        // The isActionCheck settings on handle take rotate as their inputAction, and
        // setSolidGimmick passes handle to the stage's MovePoint before the drag begins.
        object check = Get<object>(handle, "isActionCheck");
        Set(check, "isInputAction", true);
        Set(check, "inputAction", rotate);
        stage.MovePoint.setSolidGimmick(handle);

        var pointer = new Vector3(100f, 100f, 0f);
        handle.startPos(pointer);
        for (int i = 0; i < 40; i++)
        {
            // Forty steps of 1% of the screen width move the pointer 40% of the screen to the
            // right, which is expected to turn the camera 50 to 85 degrees before release.
            pointer.x += Screen.width * 0.01f;
            handle.ingPos(pointer);
            Host.Step();
        }
        float dragged = stage.FollowCam.transform.eulerAngles.y;
        // Releasing at that yaw is expected to settle the camera at 90 degrees and fire quarter
        // once.
        handle.endPos(pointer);
        Frames(1f); // the snap takes at most 1 / endRotateSpeed (2) seconds

        Assert.InRange(dragged, 50f, 85f);
        Assert.Equal(90f, stage.FollowCam.transform.eulerAngles.y, 1);
        Assert.Equal(1, Calls(quarter));
        Assert.Empty(Host.Exceptions);
    }
}
