/*
 * Checks trigger zones, gimmick objects and traps. Tests send OnTriggerEnter, OnTriggerStay and
 * OnTriggerExit messages with colliders straight to components, then run frames so their action
 * chains proceed. Counter gives an ActionCallWait whose callCount records how often a chain
 * reached it, so many assertions compare call counts. Part builds each component on an inactive
 * object and sets its fields before activating it, so Awake sees the finished setup. The trap test
 * also boots the hub and loads TEMPLE to follow a game over through its fade to a reload.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Job 49 (triggers and gimmick frameworks) and job 51 (traps and hazards): the test sends the
/// physics messages, the game's chains run.
/// </summary>
public class TriggerTrapTests : GameTest
{
    /// <summary>An ActionCallWait that never reaches its count: its callCount tells how often it was called.</summary>
    static ActionCallWait Counter() => new GameObject("counter").AddComponent<ActionCallWait>();

    static int Calls(ActionCallWait counter) => Get<int>(counter, "callCount");

    /// <summary>A component whose fields are set before its Awake, as a scene loads it.</summary>
    static T Part<T>(string name, Vector3 position, params (string field, object value)[] fields) where T : Component
    {
        // The object stays inactive until every field is set, so the component's Awake and
        // OnEnable see the values.
        var go = new GameObject(name);
        go.SetActive(false);
        go.transform.position = position;
        go.AddComponent<BoxCollider>().isTrigger = true;
        T part = go.AddComponent<T>();
        foreach (var (field, value) in fields)
        {
            Set(part, field, value);
        }
        go.SetActive(true);
        return part;
    }

    /// <summary>
    /// A plain, non-trigger BoxCollider passed as the other collider in trigger messages; its tag
    /// decides whether it counts as the player.
    /// </summary>
    static Collider Body(string name, string tag = "Untagged")
    {
        var go = new GameObject(name);
        go.tag = tag;
        return go.AddComponent<BoxCollider>();
    }

    /// <summary>
    /// Only listed targets count, so the stranger's enter is ignored. The first crate in starts the
    /// 0.5-second wait that opens the door, and closed runs only when the last crate leaves.
    /// </summary>
    [Fact]
    public void Job49_TriggerEventActionRunsEnterForTheFirstInAndExitForTheLastOut()
    {
        Collider crateA = Body("crateA"), crateB = Body("crateB"), stranger = Body("stranger");
        var door = new GameObject("door");
        door.SetActive(false);
        var open = new GameObject("open").AddComponent<ActionChangeEnable>();
        Set(open, "isOneFrame", true);
        Get<enableObjects>(open, "OnEnableObjects").activeObj.Add(door.transform);
        var wait = new GameObject("wait").AddComponent<ActionWait>();
        Set(wait, "delayTime", 0.5f);
        Set(wait, "wn", new ActionEvent[] { open });
        ActionCallWait closed = Counter();
        var check = new checkTriggerType { enter = true, isManyEnter = true, actionEnter = wait, exit = true, isManyExit = true, actionExit = closed };
        var trigger = Part<TriggerEventAction>("zone", Vector3.zero, ("triggerType", TriggerType.Count), ("checkType", check),
            ("isMany", true), ("targets", new List<Transform> { crateA.transform, crateB.transform }));
        Host.Step();

        trigger.SendMessage("OnTriggerEnter", stranger);
        trigger.SendMessage("OnTriggerEnter", crateA);
        trigger.SendMessage("OnTriggerEnter", crateB);
        // 0.7 seconds is past the wait's 0.5-second delay, so the door has been enabled.
        Frames(0.7f);
        Assert.True(door.activeSelf);
        Assert.True(trigger.checkInTarget(crateB.transform));

        trigger.SendMessage("OnTriggerExit", crateA);
        // crateB is still inside, so crateA's exit does not reach closed.
        Assert.Equal(0, Calls(closed));
        trigger.SendMessage("OnTriggerExit", crateB);
        Assert.Equal(1, Calls(closed));
        Assert.Empty(trigger.getInTarget());
        Assert.Empty(Host.Exceptions);
    }

    /// <summary>
    /// The gate ignores the box, fires its action on the player's first exit, then disables its
    /// collider. The multi trigger runs its enter action once for the box's two enters and its exit
    /// action only after the second exit.
    /// </summary>
    [Fact]
    public void Job49_GateFiresOnceOnThePlayersExitAndMultiCountsEachObjectOnce()
    {
        Collider player = Body("player", "PLAYER"), box = Body("box");
        ActionCallWait passed = Counter(), boxIn = Counter(), boxOut = Counter();
        var gate = Part<EventTriggerGate>("gate", Vector3.zero, ("setDoorIs", true), ("action", passed));
        var multi = Part<EventTriggerMulti>("multi", Vector3.zero, ("targets", new[] { box.gameObject }),
            ("enterAction", boxIn), ("exitAction", boxOut));
        Host.Step();

        gate.SendMessage("OnTriggerExit", box);
        // The first player exit fires; the collider is then off, and the repeated exit adds
        // nothing.
        gate.SendMessage("OnTriggerExit", player);
        gate.SendMessage("OnTriggerExit", player);
        Assert.Equal(1, Calls(passed));
        Assert.False(gate.GetComponent<Collider>().enabled);

        multi.SendMessage("OnTriggerEnter", box);
        multi.SendMessage("OnTriggerEnter", box);
        multi.SendMessage("OnTriggerExit", box);
        // Two enters give one enter call, and one exit leaves the exit action uncalled.
        Assert.Equal((1, 0), (Calls(boxIn), Calls(boxOut)));
        multi.SendMessage("OnTriggerExit", box);
        Assert.Equal(1, Calls(boxOut));
        Assert.Empty(Host.Exceptions);
    }

    /// <summary>
    /// Triggers set to target the player need no target list. The checker's stay action runs while
    /// the player is airborne, and the multi trigger's enter runs for the player. zone and door
    /// both return the stage player's transform.
    /// </summary>
    [Fact]
    public void Job49_PlayerTriggersFindTheStagePlayerWithoutAListedTarget()
    {
        Stage stage = StageBuilder.Build();
        Collider player = stage.PlayerCtrl.GetComponent<Collider>();
        ActionCallWait midAir = Counter(), entered = Counter();
        var checker = Part<EventTriggerChecker>("checker", Vector3.zero,
            ("checkTriggers", new checkTriggerType { stay = true, actionStay = midAir }));
        var multi = Part<EventTriggerMulti>("multi", Vector3.zero, ("targets", new GameObject[0]), ("isPlayerTarget", true),
            ("enterAction", entered), ("exitAction", Counter()));
        var zone = Part<TriggerEventAction>("zone", Vector3.zero, ("autoPlayerTargetsAdd", true));
        var door = Part<EventTriggerDoor>("door", Vector3.zero, ("autoPlayerTargetsAdd", true));
        Host.Step();

        // The stay action is expected to run only with the player off the ground, so grounding is
        // turned off first.
        stage.PlayerCtrl.thirdPersonChar.m_IsGrounded = false;
        checker.SendMessage("OnTriggerStay", player);
        multi.SendMessage("OnTriggerEnter", player);

        Assert.Equal((1, 1), (Calls(midAir), Calls(entered)));
        Assert.Same(stage.PlayerCtrl.transform, zone.getPlayerTrans(zone.transform));
        Assert.Same(stage.PlayerCtrl.transform, door.getPlayerTrans(door.transform));
        Assert.Empty(Host.Exceptions);
    }

    /// <summary>
    /// A null stay callback is accepted: enter and exit each reach their callback once, and the
    /// Stay message raises nothing.
    /// </summary>
    [Fact]
    public void Job49_SendTransRelaysEnterAndExitWithoutAStayListener()
    {
        var relay = Part<TriggerEventSendTrans>("relay", Vector3.zero);
        int enter = 0, exit = 0;
        relay.setTriggerESE(t => enter++, null, t => exit++);
        Collider bat = Body("bat");

        relay.SendMessage("OnTriggerEnter", bat);
        relay.SendMessage("OnTriggerStay", bat);
        relay.SendMessage("OnTriggerExit", bat);

        Assert.Equal((1, 1), (enter, exit));
        Assert.Empty(Host.Exceptions);
    }

    /// <summary>
    /// The sensor at the origin looks along +z with radius 10 and a 90-degree cone, 45 degrees each
    /// side. The thief at z 20 is out of range. At (1, 0, 5) it is about 5.1 away and about 11
    /// degrees off centre, so it is seen and watched once. A wall at (0.5, 0, 2.5), the midpoint of
    /// that sight line, blocks it and lost runs.
    /// </summary>
    [Fact]
    public void Job49_FieldOfViewSeesATargetInItsConeAndLosesItBehindAWall()
    {
        var eye = new GameObject("eye");
        eye.AddComponent<MeshRenderer>();
        var sensor = Part<FieldOfViewSolid>("sensor", Vector3.zero, ("viewTran", eye.transform), ("viewRadius", 10f),
            ("viewAngle", 90f), ("meshResolution", 2), ("circle_90_RoundUnit", 1),
            ("targetMask", (LayerMask)(1 << 8)), ("obstacleMask", (LayerMask)(1 << 9)));
        Collider thief = Body("thief");
        // Layer 8 matches targetMask (1 << 8); the wall below uses layer 9 to match obstacleMask.
        thief.gameObject.layer = 8;
        thief.transform.position = new Vector3(0f, 0f, 20f);
        ActionCallWait seen = Counter(), watched = Counter(), lost = Counter();
        sensor.setTriggerESE(t => seen.actionTarget(t), t => watched.actionTarget(t), t => lost.actionTarget(t));

        Frames(0.5f);
        Assert.Equal(0, Calls(seen));
        thief.transform.position = new Vector3(1f, 0f, 5f);
        Frames(0.5f);
        Assert.Equal((1, 1), (Calls(seen), Calls(watched)));

        Collider wall = Body("wall");
        wall.gameObject.layer = 9;
        wall.transform.position = new Vector3(0.5f, 0f, 2.5f);
        Frames(0.5f);
        Assert.Equal(1, Calls(lost));
        Assert.Empty(Host.Exceptions);
    }

    /// <summary>
    /// Clicking a TRIGGER_ON object walks the player to its child trigger spot, 1.5 units in front
    /// at world (4, 0, -1.5). Reaching it starts gimmickSelectOn, a 0.3-second wait before the
    /// counter.
    /// </summary>
    [Fact]
    public void Job49_ClickedEventObjectWalksThePlayerToItsTriggerThenRunsItsStoryChain()
    {
        Stage stage = StageBuilder.Build();
        // One frame runs first so the stage's objects are awake before the gimmick is added.
        Host.Step();
        var gimmick = new GameObject("Altar");
        gimmick.SetActive(false);
        gimmick.tag = "TRIGGER_ON";
        gimmick.transform.position = new Vector3(4f, 0f, 0f);
        gimmick.AddComponent<BoxCollider>();
        var spot = new GameObject("Spot");
        spot.transform.SetParent(gimmick.transform, false);
        spot.transform.localPosition = new Vector3(0f, 0f, -1.5f);
        spot.AddComponent<BoxCollider>().isTrigger = true;
        spot.AddComponent<EventTriggerBox>();
        var altar = gimmick.AddComponent<EventObjectActiveOnly>();
        // The gimmick is activated only after its child spot and components exist, so
        // EventObjectActiveOnly wakes with them in place.
        gimmick.SetActive(true);
        ActionCallWait selected = Counter();
        var wait = new GameObject("wait").AddComponent<ActionWait>();
        Set(wait, "delayTime", 0.3f);
        Set(wait, "wn", new ActionEvent[] { selected });
        GimmickActionSet set = Get<GimmickActionSet>(altar.storyManager, "eventActionSet");
        set.gimmickSelectOn = wait;

        stage.Click(gimmick.transform.position);
        Frames(1f);
        // After 1 second the select chain has not reached the counter; 5 more seconds are given
        // for the walk.
        Assert.Equal(0, Calls(selected));
        Frames(5f);

        // Being within 0.5 of the spot shows that the player walked to the trigger.
        Assert.True(Vector3.Distance(stage.PlayerCtrl.transform.position, spot.transform.position) < 0.5f);
        Assert.Equal(1, Calls(selected));
        Assert.Empty(Host.Exceptions);
    }

    /// <summary>
    /// Each phase calls only its own chain when its flag is on. Select and start run once, while
    /// end has no flag set here and its counter stays 0.
    /// </summary>
    [Fact]
    public void Job49_SEventObjectSendsEachPhaseToItsOwnChain()
    {
        var crate = new GameObject("crate").AddComponent<SEventObject>();
        ActionCallWait selected = Counter(), started = Counter(), ended = Counter();
        object check = Get<object>(crate, "isActionCheck");
        Set(check, "isSelectOn", true);
        Set(check, "selectOnAction", selected);
        Set(check, "isStartAction", true);
        Set(check, "startAction", started);
        Set(check, "endAction", ended);
        Host.Step();

        crate.selectOn(null);
        crate.start();
        crate.end();

        Assert.Equal((1, 1, 0), (Calls(selected), Calls(started), Calls(ended)));
        Assert.Empty(Host.Exceptions);
    }

    /// <summary>
    /// A trap piece under parent, inactive until the trap is configured. It has a trigger collider
    /// and the Animator whose TrapOn bool the test reads.
    /// </summary>
    static TrapChild Piece(Transform parent, string name)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        go.transform.SetParent(parent, false);
        go.AddComponent<BoxCollider>().isTrigger = true;
        go.AddComponent<Animator>();
        return go.AddComponent<TrapChild>();
    }

    /// <summary>
    /// Two trap groups take turns. The first is on at scene start and goes off 0.5 seconds after
    /// its onTrapEnd event, and the second comes on 0.5 seconds after the first's offTrapStart. The
    /// player caught by the second goes game over, the hub fades, and TEMPLE loads again with a new
    /// stage.
    /// </summary>
    [Fact]
    public void Job51_TrapPiecesTakeTurnsAndTheCaughtPlayersGameOverFadesAndReloadsTheStage()
    {
        UISceneManager hub = Boot();
        // StageBuilder builds a stage on each TEMPLE load, and Last points to the newest, so
        // comparing it before and after shows the reload.
        StageBuilder.Register("TEMPLE");
        hub.changeSceneLoad(StageNum.TEMPLE, false);
        Frames(2f);
        Stage stage = StageBuilder.Last;
        Assert.Equal("TEMPLE", SceneManager.GetActiveScene().name);

        var root = new GameObject("Spikes");
        root.SetActive(false);
        TrapChild first = Piece(root.transform, "first"), second = Piece(root.transform, "second");
        var trap = root.AddComponent<TrapParent>();
        Set(trap, "sceneStart", true);
        Set(trap, "onDelayTime", 0.5f);
        Set(trap, "nextTrapDelayTime", 0.5f);
        Set(trap, "trapChildren", new List<TrapChildren>
        {
            new TrapChildren { trapChildren = new List<TrapChild> { first } },
            new TrapChildren { trapChildren = new List<TrapChild> { second } },
        });
        root.SetActive(true);
        // The pieces are activated after the root, so TrapParent wakes with its lists before any
        // piece does.
        first.gameObject.SetActive(true);
        second.gameObject.SetActive(true);
        Host.Step();
        Animator firstAni = first.GetComponent<Animator>(), secondAni = second.GetComponent<Animator>();
        // sceneStart turns the first group on within one frame.
        Assert.True(firstAni.GetBool("TrapOn"));

        // The pieces' animation events, as their clips would send them.
        first.SendMessage("onTrapEnd");
        // 0.6 seconds covers the 0.5-second onDelayTime.
        Frames(0.6f);
        Assert.False(firstAni.GetBool("TrapOn"));
        first.SendMessage("offTrapStart");
        Frames(0.6f);
        // 0.6 seconds covers nextTrapDelayTime before the second group turns on.
        Assert.True(secondAni.GetBool("TrapOn"));

        second.SendMessage("OnTriggerEnter", stage.PlayerCtrl.GetComponent<Collider>());
        // isGameOber is set at once when the player enters the second piece.
        Assert.True(Get<bool>(stage.PlayerCtrl, "isGameOber"));
        Frames(1f);
        // One second later the hub's fade image is shown; the further 6 seconds allow the fade and
        // the reload.
        Assert.True(Get<GameObject>(hub, "fadeImage").activeSelf);
        Frames(6f);

        Assert.NotSame(stage, StageBuilder.Last);
        // The old GameManager compares equal to null because it was destroyed with its scene,
        // which is how Unity's equality treats destroyed objects.
        Assert.True(stage.GameManager == null);
        Assert.Equal("TEMPLE", SceneManager.GetActiveScene().name);
        Assert.False(Get<bool>(StageBuilder.Last.PlayerCtrl, "isGameOber"));
        Assert.Empty(Host.Exceptions);
    }

    /// <summary>
    /// Only targets still in the zone when the 0.5-second burst fires are caught, each by the entry
    /// for the fire type. The box's Fire entry runs and its Trap entry does not. The vase, with
    /// Fire in trapType, explodes once, and the runner, gone before the burst, is not burnt.
    /// </summary>
    [Fact]
    public void Job51_FireBurstCatchesWhoeverIsStillInTheZoneByItsTrapType()
    {
        var box = new GameObject("box");
        box.AddComponent<BoxCollider>();
        var receive = box.AddComponent<SEventReceiveTrap>();
        ActionCallWait burnt = Counter(), crushed = Counter();
        var catches = Get<TraptypeActionDictionary>(receive, "catchList");
        catches[GameOverType.Fire] = burnt;
        catches[GameOverType.Trap] = crushed;
        var vase = new GameObject("vase");
        vase.AddComponent<BoxCollider>();
        var breaks = vase.AddComponent<TrapFractured>();
        breaks.fractured = vase.AddComponent<FracturedObject>();
        breaks.trapType = new List<GameOverType> { GameOverType.Fire };
        var runner = new GameObject("runner");
        runner.AddComponent<BoxCollider>();
        var runnerCatch = runner.AddComponent<SEventReceiveTrap>();
        ActionCallWait runnerBurnt = Counter();
        Get<TraptypeActionDictionary>(runnerCatch, "catchList")[GameOverType.Fire] = runnerBurnt;
        var fire = new GameObject("fire").AddComponent<ActionCheckTrap>();
        Set(fire, "tagTrap", GameOverType.Fire);
        var burst = new GameObject("burst").AddComponent<ActionWait>();
        Set(burst, "delayTime", 0.5f);
        Set(burst, "wn", new ActionEvent[] { fire });
        var check = new checkTriggerType { enter = true, isManyEnter = true, actionEnter = burst, exit = true, isManyExit = true };
        // sendList hands fire the zone's current targets when the burst reaches it.
        var zone = Part<TriggerEventAction>("zone", Vector3.zero, ("checkType", check), ("isMany", true),
            ("targets", new List<Transform> { box.transform, vase.transform, runner.transform }),
            ("sendList", new List<TriggerSendInTarget> { fire }));
        Host.Step();

        // The runner enters and leaves before the wait ends, so it is no longer among the targets.
        zone.SendMessage("OnTriggerEnter", runner.GetComponent<Collider>());
        zone.SendMessage("OnTriggerEnter", box.GetComponent<Collider>());
        zone.SendMessage("OnTriggerEnter", vase.GetComponent<Collider>());
        zone.SendMessage("OnTriggerExit", runner.GetComponent<Collider>());
        Frames(0.7f);

        Assert.Equal((1, 0, 0), (Calls(burnt), Calls(crushed), Calls(runnerBurnt)));
        Assert.Equal(1, breaks.fractured.explodeCount);
        Assert.Empty(Host.Exceptions);
    }

    /// <summary>
    /// The floor shakes 0.5 seconds after the player steps on and falls at 1.5 seconds. By 0.7
    /// seconds it is shaking with ground still solid, and by 1.7 seconds it is falling with ground
    /// and obstacle off. By 2.9 seconds the mesh is gone.
    /// </summary>
    [Fact]
    public void Job51_FallingFloorShakesThenDropsUnderThePlayer()
    {
        var player = Body("player", "PLAYER");
        var floor = new GameObject("FallingFloor");
        floor.SetActive(false);
        var controller = floor.AddComponent<FallingFloorController>();
        controller.shakeTimer = 0.5f;
        controller.fallingTimer = 1.5f;
        // The children are created before the floor is activated, so they exist when its
        // controllers wake.
        GameObject Child(string name)
        {
            var go = new GameObject(name);
            go.transform.SetParent(floor.transform, false);
            return go;
        }
        var trigger = Child("FallingFloorTrigger");
        trigger.AddComponent<BoxCollider>().isTrigger = true;
        trigger.AddComponent<FallingFloorTriggerController>();
        GameObject ground = Child("FallingFloorCollider"), mesh = Child("FallingFloorMesh"), obstacle = Child("FallingFloorObstacle");
        Animator ani = mesh.AddComponent<Animator>();
        floor.SetActive(true);
        Host.Step();

        trigger.SendMessage("OnTriggerEnter", player);
        trigger.SendMessage("OnTriggerStay", Body("box"));  // a box without a NavMeshAgent
        Frames(0.7f);
        Assert.True(ani.GetBool("Shaking"));
        Assert.True(ground.activeSelf);
        Frames(1f);
        Assert.True(ani.GetBool("Falling"));
        Assert.False(ground.activeSelf);
        Assert.False(obstacle.activeSelf);
        Frames(1.2f);

        Assert.False(mesh.activeSelf);
        Assert.Empty(Host.Exceptions);
    }
}
