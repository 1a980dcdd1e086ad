using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class AiTests : GameTest
{
    // ---- helpers ----

    /// <summary>A player stand-in (tag PLAYER, collider) and the GameManager that finds it.</summary>
    static GameObject BarePlayer(Vector3 position)
    {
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
        probe.setCallBack(() => log.Add(name));
        return probe;
    }

    static T Inactive<T>(string name, Vector3 position) where T : Component
    {
        GameObject go = new GameObject(name);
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
            doors[i] = new GameObject("Door" + i).AddComponent<EventTriggerDoor>();
            doors[i].gameObject.AddComponent<BoxCollider>().isTrigger = true;
            ActionCallSendFunction passed = new GameObject("Passed" + i).AddComponent<ActionCallSendFunction>();
            Set(passed, "gameObject", cobra.gameObject);
            Set(passed, "fuctionName", "checkOut");
            Set(doors[i], "targets", new List<Transform> { player.transform });
            Set(doors[i], "isMany", true);
            Set(doors[i], "checkType", new checkTriggerType { enter = true, isManyEnter = true, exit = true, isManyExit = true, actionExit = passed });
            Set(cobra, doorFields[i], doors[i]);
        }
        Set(cobra, "breakOver", Probe(log, "break"));
        Set(cobra, "caseOver", Probe(log, "caught"));
        Set(cobra, "endAction", Probe(log, "end"));
        Host.Step();
        Collider body = player.GetComponent<Collider>();

        doors[0].SendMessage("OnTriggerEnter", body);
        cobra.checkPlayer();                              // player still on the first door
        doors[0].SendMessage("OnTriggerExit", body);
        cobra.checkPlayer();                              // passed: the check moves on
        cobra.checkPlayer();                              // second door not passed yet
        for (int i = 1; i < 3; i++)
        {
            doors[i].SendMessage("OnTriggerEnter", body);
            doors[i].SendMessage("OnTriggerExit", body);
        }
        cobra.checkPlayer();
        cobra.checkPlayer();

        Assert.Equal(new[] { "break", "caught", "end" }, log);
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
        Set(ai, "gimmickActions", new AIActionSet { attack = Probe(log, "attack") });
        ai.setTarget(target);
        Host.Step();
        SpeedReduction slow = new SpeedReduction { reductionSpeed = 0.2f };
        ai.reductionSpeedAdd(slow);
        ai.reductionSpeedAdd(slow);                       // the same reduction counts once
        ai.reductionSpeedAdd(new SpeedReduction { reductionSpeed = 0.3f });

        ai.goingTarget(-1f);
        Frames(2f);
        float z = ai.transform.position.z;
        target.position = new Vector3(10, 0, z);          // re-sought every frame
        Frames(1f);
        ai.stopChase();
        Vector3 stopped = ai.transform.position;
        Frames(1f);
        ai.actionCall(AIActionType.Attack);

        Assert.Equal(3.5f, z, 1);                         // 0.5 x 3.5 m/s for 2 s
        Assert.True(stopped.x > 1.5f);
        Assert.Equal(stopped, ai.transform.position);
        Assert.Equal(new[] { "attack" }, log);
        Assert.Empty(Host.Exceptions);
    }
}
