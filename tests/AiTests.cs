/*
 * Builds the game's AI creatures by hand from bare GameObjects, sets their serialized fields,
 * plays each one through an encounter and checks its movement, animator flags, parenting and fired
 * actions. Creatures are added to inactive objects through Inactive, so their fields are set
 * before they wake, and a Host.Step usually follows activation. Fired actions are watched through
 * Probe, which appends a name to a shared log list, so many tests assert on the order and count of
 * that list. Animation events and trigger contacts are supplied by calling the handler methods
 * directly or by SendMessage, and every test ends by requiring an empty Host.Exceptions.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class AiTests : GameTest
{
    // ---- helpers ----

    /// <summary>A player stand-in (tag PLAYER, collider) and the GameManager that finds it.</summary>
    static GameObject BarePlayer(Vector3 position)
    {
        // The player object exists before the GameManager is created; its BoxCollider is what
        // tests pass to creatures as the touching collider.
        GameObject player = new GameObject("Player");
        player.tag = "PLAYER";
        player.AddComponent<BoxCollider>();
        player.transform.position = position;
        new GameObject("GameManager").AddComponent<GameManager>();
        return player;
    }

    /// <summary>The game's ActionCallBack, logging its name when an AI fires it.</summary>
    static ActionCallBack Probe(List<string> log, string name)
    {
        ActionCallBack probe = new GameObject(name).AddComponent<ActionCallBack>();
        // The callback captures log and name, so each firing appends one name, and log records the
        // firings in order.
        probe.setCallBack(() => log.Add(name));
        return probe;
    }

    static T Inactive<T>(string name, Vector3 position) where T : Component
    {
        GameObject go = new GameObject(name);
        // Deactivating before AddComponent holds back the component's Awake and OnEnable until the
        // caller has set its fields and activates the object; the position is set first so the
        // creature wakes where it was placed.
        go.SetActive(false);
        go.transform.position = position;
        return go.AddComponent<T>();
    }

    // ---- 55 cobra bridge ----

    [Fact]
    public void Job55_CobraChecksEachDoorAndEndsAfterThePlayerPassedAllThree()
    {
        GameObject player = BarePlayer(Vector3.zero);
        List<string> log = new List<string>();
        AI_Cobra cobra = new GameObject("Cobra").AddComponent<AI_Cobra>();
        string[] doorFields = { "firstDoor", "secondDoor", "thirdDoor" };
        EventTriggerDoor[] doors = new EventTriggerDoor[3];
        for (int i = 0; i < 3; i++)
        {
            // Each door watches only the player's transform, and on exit it runs passed, which
            // sends checkOut to the cobra's GameObject.
            doors[i] = new GameObject("Door" + i).AddComponent<EventTriggerDoor>();
            doors[i].gameObject.AddComponent<BoxCollider>().isTrigger = true;
            ActionCallSendFunction passed = new GameObject("Passed" + i).AddComponent<ActionCallSendFunction>();
            Set(passed, "gameObject", cobra.gameObject);
            Set(passed, "fuctionName", "checkOut");
            Set(doors[i], "targets", new List<Transform> { player.transform });
            Set(doors[i], "isMany", true);
            Set(doors[i], "checkType", new checkTriggerType { enter = true, isManyEnter = true, exit = true, isManyExit = true, actionExit = passed });
            // The doors fill firstDoor, secondDoor and thirdDoor in the same order the test walks
            // the player through them.
            Set(cobra, doorFields[i], doors[i]);
        }
        // The three probes log break, caught and end, and the expected log holds each exactly
        // once, in that order, across the five checkPlayer calls.
        Set(cobra, "breakOver", Probe(log, "break"));
        Set(cobra, "caseOver", Probe(log, "caught"));
        Set(cobra, "endAction", Probe(log, "end"));
        Host.Step();
        Collider body = player.GetComponent<Collider>();

        // SendMessage calls the door's OnTriggerEnter by name with the player's collider, so no
        // physics step is needed for the contact.
        doors[0].SendMessage("OnTriggerEnter", body);
        cobra.checkPlayer();                              // player still on the first door
        doors[0].SendMessage("OnTriggerExit", body);
        cobra.checkPlayer();                              // passed: the check moves on
        cobra.checkPlayer();                              // second door not passed yet
        // Doors two and three are both entered and left with no check in between, so both are
        // passed before the last two checks.
        for (int i = 1; i < 3; i++)
        {
            doors[i].SendMessage("OnTriggerEnter", body);
            doors[i].SendMessage("OnTriggerExit", body);
        }
        cobra.checkPlayer();
        cobra.checkPlayer();

        Assert.Equal(new[] { "break", "caught", "end" }, log);
        // The cobra's checkCount is expected to end at 3, the number of doors.
        Assert.Equal(3, Get<int>(cobra, "checkCount"));
        Assert.Empty(Host.Exceptions);
    }

    // ---- 61 AI bases ----

    [Fact]
    public void Job61_AiBaseChasesItsTargetAtTheReducedSpeedAndStops()
    {
        List<string> log = new List<string>();
        Transform target = new GameObject("Target").transform;
        target.position = new Vector3(0, 0, 30);
        AI_Base ai = new GameObject("Chaser").AddComponent<AI_Base>();
        Set(ai, "realNavSpeed", 1f);
        // gimmickActions.attack holds the probe that actionCall(AIActionType.Attack) is expected
        // to fire at the end.
        Set(ai, "gimmickActions", new AIActionSet { attack = Probe(log, "attack") });
        ai.setTarget(target);
        Host.Step();
        SpeedReduction slow = new SpeedReduction { reductionSpeed = 0.2f };
        ai.reductionSpeedAdd(slow);
        ai.reductionSpeedAdd(slow);                       // the same reduction counts once
        // The distinct reductions of 0.2 and 0.3 add up to 0.5, the factor in the expected z
        // below.
        ai.reductionSpeedAdd(new SpeedReduction { reductionSpeed = 0.3f });

        // The target stands 30 units ahead on z, too far to reach in the 2 s that follow.
        ai.goingTarget(-1f);
        Frames(2f);
        float z = ai.transform.position.z;
        // The target moves to x 10, level with the AI, so only a path sought again can carry the
        // AI sideways past x 1.5.
        target.position = new Vector3(10, 0, z);          // re-sought every frame
        Frames(1f);
        // After stopChase the position must stay the same through one more second.
        ai.stopChase();
        Vector3 stopped = ai.transform.position;
        Frames(1f);
        // The log must hold exactly this one attack entry, so nothing else fired a probe during
        // the chase.
        ai.actionCall(AIActionType.Attack);

        Assert.Equal(3.5f, z, 1);                         // 0.5 x 3.5 m/s for 2 s
        Assert.True(stopped.x > 1.5f);
        Assert.Equal(stopped, ai.transform.position);
        Assert.Equal(new[] { "attack" }, log);
        Assert.Empty(Host.Exceptions);
    }

    // ---- 59 spiders ----

    /// <summary>A spider body as its prefab holds it (Animator, collider, rigidbody), inactive, with a radar child.</summary>
    static T Spider<T>(Vector3 position, out Collider radar) where T : Component
    {
        // The components are added while the body is inactive; the radar child sits at the body's
        // origin through SetParent(..., false), searchRayder gets its TriggerEventSendTarget, and
        // its SphereCollider is handed back so tests can send contacts to it.
        T spider = Inactive<T>("Spider", position);
        spider.gameObject.AddComponent<Animator>();
        spider.gameObject.AddComponent<BoxCollider>();
        spider.gameObject.AddComponent<Rigidbody>();
        GameObject sensor = new GameObject("Radar");
        sensor.transform.SetParent(spider.transform, false);
        radar = sensor.AddComponent<SphereCollider>();
        Set(spider, "searchRayder", sensor.AddComponent<TriggerEventSendTarget>());
        return spider;
    }

    [Fact]
    public void Job59_BabySpiderSeesThePlayerWindsUpLeapsAndDiesInFire()
    {
        Stage stage = StageBuilder.Build();
        Transform player = stage.PlayerCtrl.transform;
        NewAI_SpiderBabyRoot baby = Spider<NewAI_SpiderBabyRoot>(new Vector3(0, 0, 1.5f), out Collider radar);
        baby.gameObject.SetActive(true);
        Animator ani = baby.GetComponent<Animator>();
        // jump is a state-change node aimed at the baby's GameObject with the state name Jump.
        ActionAIStateChange jump = new GameObject("Jump").AddComponent<ActionAIStateChange>();
        Set(jump, "aiModel", baby.gameObject);
        Set(jump, "stateName", "Jump");
        Host.Step();

        // Sending OnTriggerEnter with the player's collider to the radar is the sighting, and
        // JumpOn read 0.2 s later is the wind-up flag.
        radar.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        Frames(0.2f);
        bool woundUp = ani.GetBool("JumpOn");
        jump.action();                                    // the wind-up animation's end
        Frames(0.6f);
        Vector3 landed = baby.transform.position;
        // trapCatchAction with GameOverType.Fire is expected to set Death and disable the body's
        // collider within 0.1 s.
        baby.trapCatchAction(GameOverType.Fire);
        Frames(0.1f);

        Assert.True(woundUp);
        Assert.True(ani.GetBool("JumpOff"));
        Assert.Equal(-1.5f, landed.z, 1);                 // 3 units on, over the player
        Assert.True(ani.GetBool("Death"));
        Assert.False(baby.GetComponent<Collider>().enabled);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Job59_SpiderRobotSpotsThePlayerAndItsShotBurnsThem()
    {
        Stage stage = StageBuilder.Build();
        Transform player = stage.PlayerCtrl.transform;
        NewAI_SpiderRoot spider = Spider<NewAI_SpiderRoot>(new Vector3(0, 0, -5), out Collider radar);
        // mouth is the mouth flame and starts hidden; shot, a child of the spider with
        // SpiderBullet and ball and hit children, is left inactive as attackStartTran, and the
        // assertions look for a different SpiderBullet, so a copy of it is expected to be fired.
        GameObject mouth = new GameObject("MouthFire");
        mouth.SetActive(false);
        GameObject shot = new GameObject("Shot");
        shot.transform.SetParent(spider.transform, false);
        GameObject ball = new GameObject("Ball");
        GameObject hit = new GameObject("Hit");
        ball.transform.SetParent(shot.transform, false);
        hit.transform.SetParent(shot.transform, false);
        SpiderBullet bullet = shot.AddComponent<SpiderBullet>();
        Set(bullet, "ballParticle", ball);
        Set(bullet, "hitParticle", hit);
        shot.SetActive(false);
        Set(spider, "attackStartTran", shot.transform);
        Set(spider, "attackParticleMouse", mouth);
        spider.gameObject.SetActive(true);
        Host.Step();

        // The radar sighting is expected to set the Attack flag within 0.2 s.
        radar.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        Frames(0.2f);
        bool attacks = spider.GetComponent<Animator>().GetBool("Attack");
        spider.attackThrow();                             // the attack animation's event
        Frames(0.4f);

        Assert.True(attacks);
        Assert.True(mouth.activeSelf);
        // FindObjectsOfType returns only active objects, and the filter also drops bullet, so
        // flown is the copy fired after attackThrow.
        SpiderBullet flown = System.Array.Find(Object.FindObjectsOfType<SpiderBullet>(), b => b != bullet);
        // The fired copy is expected to be unparented, within 0.01 of the player, showing its hit
        // particle, and to have set the player's isGameOber.
        Assert.Null(flown.transform.parent);
        Assert.True(Vector3.Distance(player.position, flown.transform.position) < 0.01f);
        Assert.True(Get<GameObject>(flown, "hitParticle").activeSelf);
        Assert.True(Get<bool>(stage.PlayerCtrl, "isGameOber"));
        Assert.Empty(Host.Exceptions);
    }

    // ---- 60 mummy boss ----

    [Fact]
    public void Job60_MummySearchesDashesAtThePlayerThenFiresAFan()
    {
        // The player stands 10 units ahead of the mummy on z, beyond the dashRange of 6 set below.
        GameObject player = BarePlayer(new Vector3(0, 0, 10));
        List<string> log = new List<string>();
        NewAI_MummyTrans mummy = Inactive<NewAI_MummyTrans>("Mummy", Vector3.zero);
        Animator ani = mummy.gameObject.AddComponent<Animator>();
        // stomp, a grandchild under StompRoot, supplies stompAni and stompTrigger; dashUI is a
        // separate object with a Projector child that the test expects to be visible only while
        // the dash is being readied.
        GameObject stompRoot = new GameObject("StompRoot");
        stompRoot.transform.SetParent(mummy.transform, false);
        GameObject stomp = new GameObject("Stomp");
        stomp.transform.SetParent(stompRoot.transform, false);
        GameObject dashUI = new GameObject("DashUI");
        new GameObject("Projector").AddComponent<Projector>().transform.SetParent(dashUI.transform, false);
        Transform firePivot = new GameObject("FirePivot").transform;
        firePivot.SetParent(mummy.transform, false);
        Set(mummy, "stompAni", stomp.AddComponent<Animator>());
        Set(mummy, "stompTrigger", stomp.AddComponent<SphereCollider>());
        Set(mummy, "runTrigger", mummy.gameObject.AddComponent<BoxCollider>());
        Set(mummy, "dashUITran", dashUI.transform);
        Set(mummy, "firePivot", firePivot);
        Set(mummy, "fireTargetPivot", new GameObject("FireTarget").transform);
        Set(mummy, "fireCreateAction", Probe(log, "fire"));
        // searchWaitTime 0.5 lets the search end within the first second, dashRange 6 with
        // moveSpeed 2 and a linear curve sets the dash checked below, and fireSize 5 with
        // fireAngle 90 sets the fan logged as fire.
        Set(mummy, "searchWaitTime", 0.5f);
        Set(mummy, "dashRange", 6f);
        Set(mummy, "dashAccelTime", 0.5f);
        Set(mummy, "moveSpeed", 2f);
        Set(mummy, "speedCurve", AnimationCurve.Linear(0, 0, 1, 1));
        Set(mummy, "idleWaitTime", 5f);
        Set(mummy, "fireAngle", 90f);
        Set(mummy, "fireSize", 5);
        Set(mummy, "fireTime", 2f);
        ActionAIStateChange run = new GameObject("Run").AddComponent<ActionAIStateChange>();
        Set(run, "aiModel", mummy.gameObject);
        Set(run, "stateName", "Run");
        mummy.gameObject.SetActive(true);
        Host.Step();

        // After lifeStart and one second, the Run flag and the visible dashUI together are read as
        // the dash being readied.
        mummy.lifeStart();
        Frames(1f);
        bool readyToRun = ani.GetBool("Run") && dashUI.activeSelf;
        run.action();                                     // the run-up animation's end
        Frames(5f);
        // After 5 s the dash is expected to have ended between z 6 and 6.5, about the dashRange of
        // 6 from the start and short of the player at z 10.
        float dashed = mummy.transform.position.z;
        Frames(3f);

        Assert.True(readyToRun);
        Assert.InRange(dashed, 6f, 6.5f);
        Assert.False(dashUI.activeSelf);
        // Five fire entries match fireSize 5, and the pivot's final local yaw of 45 is half the
        // fireAngle of 90.
        Assert.Equal(new[] { "fire", "fire", "fire", "fire", "fire" }, log);
        Assert.Equal(45f, firePivot.localEulerAngles.y, 1);
        Assert.Equal(Boss_MummyState.Idle, Get<Boss_MummyState>(mummy, "nowState"));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Job60_MummyWithAFireSizeOfOneFiresOnce()
    {
        List<string> log = new List<string>();
        NewAI_MummyTrans mummy = Inactive<NewAI_MummyTrans>("Mummy", Vector3.zero);
        mummy.gameObject.AddComponent<Animator>();
        GameObject stomp = new GameObject("Stomp");
        stomp.transform.SetParent(mummy.transform, false);
        GameObject dashUI = new GameObject("DashUI");
        new GameObject("Projector").AddComponent<Projector>().transform.SetParent(dashUI.transform, false);
        Set(mummy, "stompAni", stomp.AddComponent<Animator>());
        Set(mummy, "stompTrigger", stomp.AddComponent<SphereCollider>());
        Set(mummy, "runTrigger", mummy.gameObject.AddComponent<BoxCollider>());
        Set(mummy, "dashUITran", dashUI.transform);
        Set(mummy, "firePivot", new GameObject("FirePivot").transform);
        Set(mummy, "fireTargetPivot", new GameObject("FireTarget").transform);
        Set(mummy, "fireCreateAction", Probe(log, "fire"));
        // searchWaitTime and idleWaitTime are both 10, longer than the 5 s the test watches, so
        // the only fire logged comes from the FireRD state.
        Set(mummy, "searchWaitTime", 10f);
        Set(mummy, "idleWaitTime", 10f);
        Set(mummy, "fireSize", 1);
        mummy.gameObject.SetActive(true);
        Host.Step();

        mummy.lifeStart();
        mummy.changeState("FireRD");                      // as after a dash
        Frames(5f);

        // With fireSize 1 exactly one fire is logged, and the mummy is expected back in Idle.
        Assert.Equal(new[] { "fire" }, log);
        Assert.Equal(Boss_MummyState.Idle, Get<Boss_MummyState>(mummy, "nowState"));
        Assert.Empty(Host.Exceptions);
    }

    // ---- 53 giant eagle (new) / 58 rideable scorpion ----

    /// <summary>The new rideable scorpion (Animator, Rigidbody, collider), mounted through SetRideNew as its ride button does.</summary>
    static NewAI_PlayableScorpionTrans RiddenScorpion(Vector3 position)
    {
        // The scorpion is activated and stepped before SetRideNew and stepped again afterwards, so
        // it is mounted and running when returned; dashCurve is a constant 2 from 0 to 1.
        NewAI_PlayableScorpionTrans scorpion = Inactive<NewAI_PlayableScorpionTrans>("Scorpion", position);
        scorpion.gameObject.AddComponent<Animator>();
        scorpion.gameObject.AddComponent<Rigidbody>();
        scorpion.gameObject.AddComponent<BoxCollider>();
        Set(scorpion, "moveSpeed", 3f);
        Set(scorpion, "dashCurve", AnimationCurve.Constant(0, 1, 2));
        scorpion.gameObject.SetActive(true);
        Host.Step();
        scorpion.SetRideNew();
        Host.Step();
        return scorpion;
    }

    [Fact]
    public void Job53_NewEagleDivesAtTheRiddenScorpionAndCarriesItOff()
    {
        Stage stage = StageBuilder.Build();
        Host.Step();
        // The scorpion is mounted at z 5 after the stage has stepped once.
        NewAI_PlayableScorpionTrans scorpion = RiddenScorpion(new Vector3(0, 0, 5));
        // The eagle's model child starts hidden and carries its own Animator and the trigger that
        // receives the scorpion; Claws, as getTargetPivot, is where the prey is expected to end
        // up.
        NewAI_EagleBig eagle = Inactive<NewAI_EagleBig>("Eagle", Vector3.zero);
        Animator eagleAni = eagle.gameObject.AddComponent<Animator>();
        GameObject model = new GameObject("Model");
        model.transform.SetParent(eagle.transform, false);
        model.SetActive(false);
        Transform pivot = new GameObject("Claws").transform;
        pivot.SetParent(model.transform, false);
        Transform warning = new GameObject("Warning").transform;
        Set(eagle, "modelTran", model.transform);
        Set(eagle, "modelAni", model.AddComponent<Animator>());
        Set(eagle, "trigger", model.AddComponent<TriggerEventSendTarget>());
        Set(eagle, "getTargetPivot", pivot);
        Set(eagle, "warningUITran", warning);
        Set(eagle, "warningTime", 1f);
        Set(eagle, "reHuntTime", 0f);
        Set(eagle, "rotateSpeed", 90f);
        Set(eagle, "moveSpeed", 10f);
        Set(eagle, "moveSpeedCurve", AnimationCurve.Constant(0, 1, 1));
        Set(eagle, "startRange", 20f);
        Set(eagle, "attackRange", 3f);
        ActionAIStateChange leave = new GameObject("Leave").AddComponent<ActionAIStateChange>();
        Set(leave, "aiModel", eagle.gameObject);
        Set(leave, "stateName", "End");
        eagle.gameObject.SetActive(true);
        Host.Step();

        // startLife is expected to place the model at (0, 0, -15), the scorpion's z of 5 less the
        // startRange of 20.
        eagle.startLife();
        Vector3 appeared = model.transform.position;
        Frames(1.5f);
        // After the 1 s warning the scorpion's collider is sent into the model's trigger, which is
        // expected to start the dive on both animators.
        model.SendMessage("OnTriggerEnter", scorpion.GetComponent<Collider>());
        Frames(0.4f);
        bool dives = eagleAni.GetBool("Attack") && model.GetComponent<Animator>().GetBool("Attack");
        eagle.attackCheck();                              // the dive animation's event
        // leave sends the eagle the state change named End right after the dive event.
        leave.action();
        Frames(2.5f);

        Assert.Equal(new Vector3(0, 0, -15), appeared);
        Assert.True(dives);
        // The prey is expected to hang from Claws at local zero, with input locked, the model
        // hidden and the state GameOver.
        Assert.Same(pivot, scorpion.transform.parent);
        Assert.Equal(Vector3.zero, scorpion.transform.localPosition);
        Assert.True(Get<bool>(stage.MovePoint, "isInputLock"));
        Assert.False(model.activeSelf);
        Assert.Equal(M_EagleState.GameOver, Get<M_EagleState>(eagle, "nowState"));
        Assert.Empty(Host.Exceptions);
    }

    // ---- 58 scorpions ----

    static ScorpionCtrl ScorpionBody(string name, Vector3 position, bool isPlayer)
    {
        // The body is returned inactive so that callers can add an AI component or set more fields
        // first; isPlayer is true for the mount the taps move and false for the enemy.
        ScorpionCtrl body = Inactive<ScorpionCtrl>(name, position);
        body.gameObject.AddComponent<Animator>();
        body.gameObject.AddComponent<BoxCollider>();
        Set(body, "moveSpeed", 3f);
        Set(body, "isPlayer", isPlayer);
        return body;
    }

    [Fact]
    public void Job58_RiddenScorpionTakesTheTapsWhileTheSmallScorpionPatrolsAmbushesAndStings()
    {
        Stage stage = StageBuilder.Build();
        Transform player = stage.PlayerCtrl.transform;
        // The mount is at (-5, 0, 0); the enemy starts at (10, 0, 10) and patrols A (10, 0, 14)
        // and B (14, 0, 14), with an attackRange of 1.5, the same closeness asserted after the
        // ambush.
        ScorpionCtrl mount = ScorpionBody("Mount", new Vector3(-5, 0, 0), true);
        mount.gameObject.SetActive(true);
        ScorpionCtrl enemyBody = ScorpionBody("SmallScorpion", new Vector3(10, 0, 10), false);
        AI_SmallScorpion enemy = enemyBody.gameObject.AddComponent<AI_SmallScorpion>();
        Transform a = new GameObject("A").transform;
        a.position = new Vector3(10, 0, 14);
        Transform b = new GameObject("B").transform;
        b.position = new Vector3(14, 0, 14);
        Set(enemy, "attackRange", 1.5f);
        Set(enemy, "patrolSet", new List<PatrolSet> { new PatrolSet { patrolPoints = new List<TransformActionSet> {
            new TransformActionSet { target = a }, new TransformActionSet { target = b } } } });
        enemyBody.gameObject.SetActive(true);
        Host.Step();

        Vector3 tap = new Vector3(-5, 0, 4);
        // stage.Click at (-5, 0, 4) is the tap the mount is expected to walk to, 4 units away; the
        // 150 steps below also give the enemy's patrol time to reach both points.
        stage.Click(tap);
        float nearA = 99, nearB = 99;
        for (int i = 0; i < 150; i++)
        {
            Host.Step();
            // Keeping the smallest distance to each point over all steps records whether the
            // patrol came within 0.5 of A and of B at any moment.
            nearA = Mathf.Min(nearA, Vector3.Distance(a.position, enemy.transform.position));
            nearB = Mathf.Min(nearB, Vector3.Distance(b.position, enemy.transform.position));
        }
        Vector3 mountAt = mount.transform.position;
        enemy.settingPlayer();                            // the ambush trigger's action
        Frames(6f);

        Assert.True(Vector3.Distance(tap, mountAt) < 0.5f);
        Assert.True(nearA < 0.5f && nearB < 0.5f);
        Assert.True(Vector3.Distance(player.position, enemy.transform.position) < 1.5f);
        Assert.True(enemy.GetComponent<Animator>().GetBool("AttackCut"));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Job58_OneShotPatrolEventFiresOnceAndThePatrolGoesOnPastItsPoint()
    {
        StageBuilder.Build();
        ScorpionCtrl body = ScorpionBody("SmallScorpion", new Vector3(10, 0, 10), false);
        AI_SmallScorpion enemy = body.gameObject.AddComponent<AI_SmallScorpion>();
        List<string> log = new List<string>();
        // Each point's event is a 0.5 s wait followed by resume, which sends startPatrol to the
        // scorpion and then logs the point's name; isMany is false for P1 and true for P2.
        TransformActionSet Point(string name, Vector3 position, bool isMany)
        {
            ActionCallSendFunction resume = new GameObject(name + "Resume").AddComponent<ActionCallSendFunction>();
            Set(resume, "gameObject", body.gameObject);
            Set(resume, "fuctionName", "startPatrol");
            Set(resume, "wn", new ActionEvent[] { Probe(log, name) });
            ActionWait wait = new GameObject(name + "Wait").AddComponent<ActionWait>();
            Set(wait, "delayTime", 0.5f);
            Set(wait, "wn", new ActionEvent[] { resume });
            Transform target = new GameObject(name).transform;
            target.position = position;
            return new TransformActionSet { target = target, actionEvent = new ActionEvent[] { wait }, enable = true, isMany = isMany };
        }
        List<TransformActionSet> points = new List<TransformActionSet> {
            Point("P1", new Vector3(10, 0, 14), false), Point("P2", new Vector3(14, 0, 14), true) };
        Set(enemy, "patrolSet", new List<PatrolSet> { new PatrolSet { patrolPoints = points } });
        body.gameObject.SetActive(true);

        List<string> visits = new List<string>();
        // 15 * 30 steps leave time for several rounds of the two points.
        for (int i = 0; i < 15 * 30; i++)
        {
            Host.Step();
            // A visit counts when the scorpion comes within 0.5 of a point, unless that point was
            // the last one counted, so lingering at a point counts once.
            foreach (TransformActionSet point in points)
                if (Vector3.Distance(point.target.position, enemy.transform.position) < 0.5f
                    && (visits.Count == 0 || visits[visits.Count - 1] != point.target.name))
                    visits.Add(point.target.name);
        }

        // The first five visits must alternate P1, P2, P1, P2, P1; GetRange is capped by the
        // list's count so that a short list fails the Equal instead of throwing.
        Assert.Equal(new[] { "P1", "P2", "P1", "P2", "P1" }, visits.GetRange(0, Mathf.Min(5, visits.Count)));
        // Assert.Single with an expected value counts only the entries equal to P1: P1's event
        // runs once, while P2's may run on every visit.
        Assert.Single(log, "P1");
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Job58_PatrolSwitchedToASmallerSetGoesOnFromItsFirstPoint()
    {
        StageBuilder.Build();
        ScorpionCtrl body = ScorpionBody("SmallScorpion", new Vector3(10, 0, 10), false);
        AI_SmallScorpion enemy = body.gameObject.AddComponent<AI_SmallScorpion>();
        Transform Point(string name, Vector3 position)
        {
            Transform target = new GameObject(name).transform;
            target.position = position;
            return target;
        }
        // A and B form set 0 and D alone forms set 1; D at x 6 lies on the far side of the start
        // from B.
        Transform a = Point("A", new Vector3(10, 0, 12)), b = Point("B", new Vector3(14, 0, 12)), d = Point("D", new Vector3(6, 0, 12));
        Set(enemy, "patrolSet", new List<PatrolSet> {
            new PatrolSet { patrolPoints = new List<TransformActionSet> { new TransformActionSet { target = a }, new TransformActionSet { target = b } } },
            new PatrolSet { patrolPoints = new List<TransformActionSet> { new TransformActionSet { target = d } } } });
        body.gameObject.SetActive(true);
        Host.Step();

        enemy.partrolSetChanger(1);                       // on its way to A, the next index is 1
        float nearD = 99;
        // The patrol switched to set 1 is expected to come within 0.5 of D within 6 * 30 steps,
        // even though its next index of 1 has no entry in the one-point set.
        for (int i = 0; i < 6 * 30; i++)
        {
            Host.Step();
            nearD = Mathf.Min(nearD, Vector3.Distance(d.position, enemy.transform.position));
        }

        Assert.True(nearD < 0.5f);
        Assert.Empty(Host.Exceptions);
    }

    // ---- 54 boss ----

    [Theory]
    [InlineData(true)]
    [InlineData(false)]                                   // the chase target is optional
    public void Job54_BossChasesThePlayerPunchesInRangeAndIsReArmedBySendTag(bool withChaseTarget)
    {
        // The player is at the origin, and the boss's model and agent start 10 units away at z
        // -10.
        GameObject player = BarePlayer(Vector3.zero);
        List<string> log = new List<string>();
        AI_Boss boss = Inactive<AI_Boss>("Boss", Vector3.zero);
        GameObject model = new GameObject("Model");
        model.transform.SetParent(boss.transform, false);
        model.transform.position = new Vector3(0, 0, -10);
        Animator ani = model.AddComponent<Animator>();
        model.AddComponent<AnimationManager>();
        GameObject agent = new GameObject("Agent");
        agent.transform.SetParent(boss.transform, false);
        agent.transform.position = model.transform.position;
        agent.AddComponent<NavAgent>();
        Set(boss, "modelTran", model.transform);
        if (withChaseTarget)
            Set(boss, "chaseTran", new GameObject("Chase").transform);
        Set(boss, "moveSpeed", 3f);
        Set(boss, "rotateSpeed", 180f);
        Set(boss, "isCheckPlayer", true);
        // The single player entry is expected to fire punch once the distance drops under its
        // range of 3 and to leave the boss in BossState.Attack.
        Set(boss, "playerList", new List<DisCheckAction_Mummy> { new DisCheckAction_Mummy {
            tag = "punch", checkType = CheckType.DOWN, range = 3f, isEnable = true, isMany = true,
            state = BossState.Attack, action = Probe(log, "punch") } });
        // Walk carries the tag BossIdle, so the boss starts in a state with that tag.
        ani.SetStateTag("Walk", "BossIdle");
        ani.Play("Walk");
        ActionResetTargetAction reArm = new GameObject("ReArm").AddComponent<ActionResetTargetAction>();
        // reArm reaches the boss's punch entry through the tag path Move/punch.
        Set(reArm, "componentTag", new List<ComponentTAG> { new ComponentTAG { component = boss, tag = "Move/punch" } });
        boss.gameObject.SetActive(true);
        Host.Step();

        // At moveSpeed 3, the 7 units from z -10 to the 3-unit range take about 2.3 s, within the
        // 4 s waited.
        boss.targetPlayer();
        boss.lifeOn();
        Frames(4f);
        float punchedAt = model.transform.position.z;
        ani.Play("Punch");                                // out of the BossIdle-tagged states
        reArm.action();
        Frames(1f);
        // Only one punch is expected while Punch plays, even after reArm; the second comes once
        // Walk, tagged BossIdle, plays again.
        int whilePunching = log.Count;
        ani.Play("Walk");
        Frames(0.5f);

        Assert.InRange(punchedAt, -3.2f, -2.8f);          // stopped where the punch fired
        Assert.Equal(1, whilePunching);
        Assert.Equal(new[] { "punch", "punch" }, log);
        Assert.Equal(BossState.Attack, Get<BossState>(boss, "bossState"));
        Assert.Empty(Host.Exceptions);
    }

    // ---- 57 gorilla ----

    [Fact]
    public void Job57_GorillaIsHungryUntilGivenABananaThenEatsItAndGrabsThePlayer()
    {
        Stage stage = StageBuilder.Build();
        List<string> log = new List<string>();
        // The gorilla is at (5, 0, 5) and the feed spot at (3, 0, 3), where toFeedSpot is expected
        // to walk the player.
        AI_Gorilla gorilla = Inactive<AI_Gorilla>("Gorilla", new Vector3(5, 0, 5));
        Animator ani = gorilla.gameObject.AddComponent<Animator>();
        Transform feedSpot = new GameObject("FeedSpot").transform;
        feedSpot.position = new Vector3(3, 0, 3);
        ActionMoving toFeedSpot = new GameObject("ToFeedSpot").AddComponent<ActionMoving>();
        Set(toFeedSpot, "targetTran", feedSpot);
        ActionChangeTarget lookAtFood = new GameObject("LookAtFood").AddComponent<ActionChangeTarget>();
        // changeList is found by non-public instance reflection and given a fresh instance of its
        // declared type, so lookAtFood has a list object before it runs.
        System.Reflection.FieldInfo changeList = typeof(ActionChangeTarget).GetField("changeList", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
        changeList.SetValue(lookAtFood, System.Activator.CreateInstance(changeList.FieldType));
        // lookAtFood goes on to the look probe, which the test expects to fire exactly once.
        Set(lookAtFood, "wn", new ActionEvent[] { Probe(log, "look") });
        Set(gorilla, "ikAni", new GameObject("IK").AddComponent<Animator>());
        Set(gorilla, "playerFoodPos", toFeedSpot);
        Set(gorilla, "eatAction", lookAtFood);
        GameObject hand = new GameObject("Hand");
        hand.transform.SetParent(gorilla.transform, false);
        Collider handTrigger = hand.AddComponent<SphereCollider>();
        // Gorilla_Punch sits on the hand beside its SphereCollider and receives the trigger
        // messages sent below.
        Gorilla_Punch punch = hand.AddComponent<Gorilla_Punch>();
        ActionPlayerRotateLock holdPlayer = new GameObject("Hold").AddComponent<ActionPlayerRotateLock>();
        Set(punch, "playerRotateLockAction", holdPlayer);
        gorilla.gameObject.SetActive(true);
        // banana is a TestItem tagged ITEM with itemTag Banana, the item the player hands over.
        TestItem banana = new GameObject("Banana").AddComponent<TestItem>();
        banana.tag = "ITEM";
        Set(banana, "itemTag", "Banana");
        Host.Step();

        gorilla.wakeUp();                                 // empty-handed: the hungry sign
        bool hungry = ani.GetBool("Hungry");
        // setIem gives the player the banana before the second wakeUp, after which the player is
        // expected to reach the feed spot within 3 s.
        stage.PlayerCtrl.setIem(banana);
        gorilla.wakeUp();
        Frames(3f);
        // A BoxCollider is added to the banana only so it can be passed to the hand's
        // OnTriggerEnter.
        gorilla.playFoodAction();
        handTrigger.enabled = true;                       // the animation opens the hand
        hand.SendMessage("OnTriggerEnter", banana.gameObject.AddComponent<BoxCollider>());
        Frames(5.5f);
        // As with the banana, the hand's trigger is turned on by the test itself before the
        // player's collider arrives.
        handTrigger.enabled = true;
        hand.SendMessage("OnTriggerEnter", stage.PlayerCtrl.GetComponent<Collider>());

        Assert.True(hungry);
        Assert.Equal(new[] { "look" }, log);
        // The banana is expected to end as lookAtFood's target and hidden, and the player to hang
        // from the hand with navRotateLockOff set and the hand trigger off again.
        Assert.Same(banana.transform, Get<Transform>(lookAtFood, "targetTran"));
        Assert.True(Vector3.Distance(feedSpot.position, stage.PlayerCtrl.transform.position) < 0.4f);
        Assert.True(ani.GetBool("Banana"));
        Assert.False(banana.gameObject.activeSelf);
        Assert.Same(hand.transform, stage.PlayerCtrl.transform.parent);
        Assert.True(Get<bool>(stage.PlayerCtrl, "navRotateLockOff"));
        Assert.False(handTrigger.enabled);
        Assert.Empty(Host.Exceptions);
    }

    // ---- 56 doberman ----

    [Fact]
    public void Job56_DobermanFiresTheDistanceEventsOfItsCurrentTargetAndAttacksThePlayer()
    {
        Stage stage = StageBuilder.Build();
        Transform player = stage.PlayerCtrl.transform;
        // The player starts at z 10 and the bone at z 4, so at first only the bone entry is in
        // range: 4 < 5 but 10 > 3.
        player.position = new Vector3(0, 0, 10);
        List<string> log = new List<string>();
        Transform bone = new GameObject("Bone").transform;
        bone.position = new Vector3(0, 0, 4);
        GameObject rig = new GameObject("DogRig");
        // The dog sits under a rig carrying the LookAt component, whose Target the test reads to
        // see what the dog looks at.
        MalbersAnimations.Utilities.LookAt looker = rig.AddComponent<MalbersAnimations.Utilities.LookAt>();
        AI_Doberman dog = Inactive<AI_Doberman>("Doberman", Vector3.zero);
        dog.transform.SetParent(rig.transform, false);
        // bite sends callAttack to the dog, so the player entry's effect shows on animal.Attack1
        // rather than in the log.
        ActionCallSendFunction bite = new GameObject("Bite").AddComponent<ActionCallSendFunction>();
        Set(bite, "gameObject", dog.gameObject);
        Set(bite, "fuctionName", "callAttack");
        Set(dog, "chaseTran", bone);
        Set(dog, "chaseList", new List<DisCheckAction> { new DisCheckAction {
            tag = "bone", checkType = CheckType.DOWN, range = 5f, isEnable = true, isMany = true, isOnlyTarget = true, action = Probe(log, "bone") } });
        Set(dog, "playerList", new List<DisCheckAction> { new DisCheckAction {
            tag = "bite", checkType = CheckType.DOWN, range = 3f, isEnable = true, isOnlyTarget = true, action = bite } });
        dog.gameObject.SetActive(true);
        Host.Step();

        dog.targetActionOn();
        dog.setTargetTranLook();
        Frames(0.2f);                                     // bone within 5: fires once
        dog.setPlayerTranLook();
        dog.playerActionOn();
        dog.sendTag("bone");                              // re-armed, but the player is the target now
        Frames(0.2f);
        // With the player 10 away, beyond the 3-unit bite range, no attack is expected yet.
        bool bitFar = dog.animal.Attack1;
        // At z 2 the player is inside 3, so the bite entry is expected to fire callAttack.
        player.position = new Vector3(0, 0, 2);
        Frames(0.2f);
        // Looking back at the bone lets the re-armed bone entry fire the second log entry, and
        // looker.Target ends on the bone.
        dog.setTargetTranLook();
        Frames(0.2f);

        Assert.False(bitFar);
        Assert.True(dog.animal.Attack1);
        Assert.Equal(new[] { "bone", "bone" }, log);
        Assert.Same(bone, looker.Target);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Job56_DobermanWithoutAChaseTargetBitesThePlayerThenFiresTheEventsOfANewChaseTarget()
    {
        // The player is already 2 units away, inside the 3-unit bite range, and the dog has no
        // chaseTran.
        BarePlayer(new Vector3(0, 0, 2));
        List<string> log = new List<string>();
        Transform bone = new GameObject("Bone").transform;
        bone.position = new Vector3(0, 0, 4);
        AI_Doberman dog = Inactive<AI_Doberman>("Doberman", Vector3.zero);
        Set(dog, "chaseList", new List<DisCheckAction> { new DisCheckAction {
            tag = "bone", checkType = CheckType.DOWN, range = 5f, isEnable = true, isOnlyTarget = true, action = Probe(log, "bone") } });
        Set(dog, "playerList", new List<DisCheckAction> { new DisCheckAction {
            tag = "bite", checkType = CheckType.DOWN, range = 3f, isEnable = true, isOnlyTarget = true, action = Probe(log, "bite") } });
        dog.gameObject.SetActive(true);
        Host.Step();

        dog.setPlayerTranLook();
        dog.playerActionOn();
        Frames(0.2f);
        dog.targetActionOn();
        dog.setTargetTran(bone);                          // the chase entries follow the new target
        Frames(0.2f);

        // bite comes first from the player entry; bone follows once setTargetTran supplies a
        // target 4 away, inside 5.
        Assert.Equal(new[] { "bite", "bone" }, log);
        Assert.Empty(Host.Exceptions);
    }

    // ---- 52 giant eagle (old) ----

    [Fact]
    public void Job52_OldEagleCirclesThenHuntsTheRiddenScorpionAndCarriesItUp()
    {
        Stage stage = StageBuilder.Build();
        List<string> log = new List<string>();
        // The mount at the origin is the ridden scorpion, and the eagle's playerTran points at it.
        ScorpionCtrl mount = ScorpionBody("Mount", Vector3.zero, true);
        mount.gameObject.SetActive(true);
        // The eagle's root is 20 up and its model is offset 30 along x from it.
        AI_BigEagle eagle = Inactive<AI_BigEagle>("BigEagle", new Vector3(0, 20, 0));
        GameObject model = new GameObject("EagleModel");
        model.transform.SetParent(eagle.transform, false);
        model.transform.localPosition = new Vector3(30, 0, 0);
        new GameObject("Mesh").AddComponent<SkinnedMeshRenderer>().transform.SetParent(model.transform, false);
        Transform catcher = new GameObject("Catcher").transform;
        catcher.SetParent(model.transform, false);
        // moveTarget sits 5 units along moveCenter's z, and moveCenter is a separate object from
        // the eagle.
        Transform center = new GameObject("MoveCenter").transform;
        Transform ahead = new GameObject("MoveTarget").transform;
        ahead.SetParent(center, false);
        ahead.localPosition = new Vector3(0, 0, 5);
        model.AddComponent<Animator>();
        Set(eagle, "ealgeAnimanager", model.AddComponent<AnimationManager>());
        Set(eagle, "eagleModel", model.transform);
        Set(eagle, "eagleCatcher", catcher);
        Set(eagle, "moveCenter", center);
        Set(eagle, "moveTarget", ahead);
        Set(eagle, "playerTran", mount.transform);
        Set(eagle, "shadowProjecter", new GameObject("Shadow").AddComponent<Projector>());
        // The curves run from 1 to 2 for scale, 1 to 0 for height on the way down and 0 to 1 on
        // the way up.
        Set(eagle, "shadowColor", new[] { Color.clear, Color.black });
        Set(eagle, "scaleChangeCurve", AnimationCurve.Linear(0, 1, 1, 2));
        Set(eagle, "heightDownCurve", AnimationCurve.Linear(0, 1, 1, 0));
        Set(eagle, "heightUpCurve", AnimationCurve.Linear(0, 0, 1, 1));
        Set(eagle, "moveSpeed", 8f);
        Set(eagle, "rotateSpeed", 720f);
        Set(eagle, "huntRange", 10f);
        Set(eagle, "wayRange", 0.5f);
        Set(eagle, "huntStartAction", Probe(log, "hunt"));
        Set(eagle, "huntEndAction", Probe(log, "caught"));
        eagle.gameObject.SetActive(true);
        Host.Step();

        // Two seconds after eagleStart the state is expected to be rotate, read before startChase
        // is called.
        eagle.eagleStart();
        Frames(2f);
        EagleState circling = Get<EagleState>(eagle, "eagleState");
        eagle.startChase();
        float lowest = 99;
        // Steps until both hunt and caught are logged or 300 steps pass, tracking the lowest
        // height the eagle reaches.
        for (int i = 0; i < 300 && log.Count < 2; i++)
        {
            Host.Step();
            lowest = Mathf.Min(lowest, eagle.transform.position.y);
        }
        Frames(0.5f);

        Assert.Equal(EagleState.rotate, circling);
        Assert.Equal(new[] { "hunt", "caught" }, log);
        Assert.True(lowest < 5f);                        // swooped down to the scorpion
        // The mount is expected to end under eagleCatcher with isLive false, input locked and the
        // eagle in End.
        Assert.Same(catcher, mount.transform.parent);
        Assert.False(mount.isLive);
        Assert.True(Get<bool>(stage.MovePoint, "isInputLock"));
        Assert.Equal(EagleState.End, Get<EagleState>(eagle, "eagleState"));
        Assert.Empty(Host.Exceptions);
    }
}
