using System.Reflection;
using UnityEngine;
using Xunit;

public class GrabRideTests : GameTest
{
    /// <summary>An inactive object with a collider (set its fields, then activate it).</summary>
    internal static GameObject Body(string name, Vector3 position, string tag)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        go.transform.position = position;
        go.tag = tag;
        go.AddComponent<BoxCollider>();
        return go;
    }

    /// <summary>Fills an SEventObject's action slots as the inspector does: ("selectOn", action) sets isSelectOn and selectOnAction.</summary>
    internal static void Slots(SEventObject sEvent, params (string flag, string slot, ActionEvent action)[] slots)
    {
        FieldInfo field = typeof(SEventObject).GetField("isActionCheck", BindingFlags.Instance | BindingFlags.NonPublic);
        object check = field.GetValue(sEvent) ?? System.Activator.CreateInstance(field.FieldType, true);
        foreach (var (flag, slot, action) in slots)
        {
            field.FieldType.GetField(flag).SetValue(check, true);
            field.FieldType.GetField(slot).SetValue(check, action);
        }
        field.SetValue(sEvent, check);
    }

    [Fact]
    public void Job39_DraggedLeverSnapsToTheNearestStopAndFiresThatStopsAction()
    {
        Stage stage = StageBuilder.Build();
        GameObject leverObject = Body("Lever", new Vector3(0f, 0.5f, 3f), "SItem");
        var sEvent = leverObject.AddComponent<SEventObject>();
        sEvent.sType = SObjectType.AniRotate;
        var rod = new GameObject("Rod").AddComponent<Animator>();
        rod.Play("Pull", 0, 0f);
        rod.SetStateSpeedParameter("Pull", "RotateSpeed");
        var lever = leverObject.AddComponent<ActionInputAniLever>();
        var stop = leverObject.AddComponent<GimmickTests.Probe>();
        Set(lever, "rotateAni", rod);
        Set(lever, "dragAixs", new XYZ { x = true });
        Set(lever, "rotateSpeed", 1500f);
        Set(lever, "angleActions", new System.Collections.Generic.List<ActionEvent> { null, null, stop });
        var take = leverObject.AddComponent<ActionSetSolidGimmick>();
        Set(take, "sItem", sEvent);
        Slots(sEvent, ("isSelectOn", "selectOnAction", take), ("isInputAction", "inputAction", lever));
        leverObject.SetActive(true);
        Host.Step();

        stage.Click(new Vector3(0f, 0.5f, 3f));
        Frames(0.2f);
        Assert.Equal(PointState.SItem, stage.MovePoint.getPointState());
        Vector3 mouse = stage.ScreenPoint(new Vector3(3f, 0f, -2f));
        Host.MousePosition = mouse;
        Host.SetMouseButton(0, true);
        for (int i = 0; i < 18; i++)
        {
            Host.Step();
            mouse.x -= Screen.width * 0.02f;
            Host.MousePosition = mouse;
        }
        Host.SetMouseButton(0, false);
        Frames(2f);

        Assert.Equal(2f / 3f, rod.GetCurrentAnimatorStateInfo(0).normalizedTime, 3);
        Assert.Equal(0f, rod.GetFloat("RotateSpeed"));
        Assert.Equal(1, stop.Calls);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Job40_PickedUpItemIsThrownAtTheClickedNpc()
    {
        Stage stage = StageBuilder.Build();
        GameObject rock = Body("Rock", new Vector3(0f, 0.25f, 3f), "TRIGGER_ON");
        var stand = new GameObject("Trigger");
        stand.transform.SetParent(rock.transform, false);
        stand.transform.localPosition = new Vector3(0f, -0.25f, -1f);
        stand.AddComponent<EventTriggerBase>();
        var item = rock.AddComponent<EventObjectItem>();
        Set(item, "pointState", PointState.ItemGimmick);
        Set(item, "upType", UP_PosType.TwoHand);
        Set(item, "isThrow", true);
        Set(item, "headFocusOff", true);
        GameObject villager = Body("Villager", new Vector3(3f, 0.5f, 5f), "NPC");
        var npc = villager.AddComponent<EventObjectNPC>();
        rock.SetActive(true);
        villager.SetActive(true);
        var thrown = rock.AddComponent<GimmickTests.Probe>();
        typeof(GimmickActionSet).GetField("gimmickEnd").SetValue(Get<GimmickActionSet>(item.storyManager, "eventActionSet"), thrown);
        Host.Step();

        stage.Click(new Vector3(0f, 0.5f, 3f));
        Frames(4f);
        Assert.Same(stage.PlayerCtrl.transform, rock.transform.parent);
        Assert.Equal(PointState.ItemGimmick, stage.MovePoint.getPointState());

        stage.Click(villager.transform.position);
        Frames(1.5f);
        Rigidbody body = rock.GetComponent<Rigidbody>();
        Assert.Null(rock.transform.parent);
        Assert.True(body.velocity.y > 0f);
        Assert.True(Vector3.Angle(new Vector3(3f, 0f, 3f), new Vector3(body.velocity.x, 0f, body.velocity.z)) < 5f);
        Assert.Equal(PointState.Player, stage.MovePoint.getPointState());
        Frames(2f);
        Assert.Equal(1, thrown.Calls);
        Assert.Null(rock.GetComponent<Rigidbody>());
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Job41_ClickedLadderWalksToItsFootThenClimbsOnEachStepEvent()
    {
        Stage stage = StageBuilder.Build();
        GameObject ladderObject = Body("Ladder", new Vector3(0f, 1f, 3f), "SItem");
        ladderObject.GetComponent<BoxCollider>().size = new Vector3(1f, 2f, 0.2f);
        var foot = new GameObject("Foot").transform;
        foot.position = new Vector3(0f, 0f, 2f);
        var sEvent = ladderObject.AddComponent<SEventObject>();
        var ladder = ladderObject.AddComponent<SEventLadder>();
        var moving = ladderObject.GetComponent<ActionMoving>();
        var call = ladderObject.AddComponent<ActionCallSObjectCallAction>();
        var climbing = ladderObject.AddComponent<GimmickTests.Probe>();
        Set(call, "sObject", sEvent);
        Set(call, "actionType", ActionType.Start);
        Set(moving, "wn", new ActionEvent[] { call });
        Set(ladder, "moving", moving);
        Set(ladder, "upMovingPos", foot);
        Set(ladder, "upCount", 3);
        Set(ladder, "grabONAction", climbing);
        Slots(sEvent, ("isSelectOn", "selectOnAction", ladder), ("isStartAction", "startAction", ladder));
        ladderObject.SetActive(true);
        Host.Step();

        stage.Click(new Vector3(0f, 1f, 3f));
        Frames(3f);
        PlayerCtrl player = stage.PlayerCtrl;
        Assert.Equal(PointState.SItem, stage.MovePoint.getPointState());
        Assert.Equal(1f, player.GetComponent<Animator>().GetFloat("Ladder"));
        Assert.Equal(1, climbing.Calls);
        for (int i = 0; i < 4; i++)
        {
            player.SendMessage("LadderUP");
            Frames(1f);
        }

        Assert.Equal(1.275f, player.transform.position.y, 3);
        Assert.Equal(3f, player.transform.position.z, 1);
        Assert.Equal(0f, player.GetComponent<Animator>().GetFloat("Ladder"));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Job42_ThePlayersScorpionTakesTheTapsAndWalksWhereClicked()
    {
        Stage stage = StageBuilder.Build();
        GameObject mount = Body("Scorpion", new Vector3(0f, 0f, -3f), "RIDE");
        mount.AddComponent<Animator>();
        var scorpion = mount.AddComponent<ScorpionCtrl>();
        Set(scorpion, "isPlayer", true);
        Set(scorpion, "moveSpeed", 3f);
        mount.SetActive(true);
        Host.Step();
        Assert.Equal(PointState.Ride, stage.MovePoint.getPointState());
        Assert.Same(scorpion, stage.MovePoint.getRide());

        Vector3 target = new Vector3(4f, 0f, -3f);
        stage.Click(target);
        Frames(4f);

        Assert.True(Vector3.Distance(target, mount.transform.position) < 0.1f);
        Assert.Equal(Vector3.zero, stage.PlayerCtrl.transform.position);
        Assert.False(scorpion.isMoveCheck());
        Assert.Empty(Host.Exceptions);
    }
    [Fact]
    public void Job42_MountCalledByTheChainTakesTheTapsAndWalksToTheClickedPoint()
    {
        Stage stage = StageBuilder.Build();
        GameObject mount = Body("NewScorpion", new Vector3(0f, 0f, -3f), "RIDE");
        mount.AddComponent<Animator>();
        var scorpion = mount.AddComponent<NewAI_PlayableScorpionTrans>();
        Set(scorpion, "moveSpeed", 3f);
        Set(scorpion, "aIRotateType", AIRotateType.NotRotLimit);
        mount.SetActive(true);
        var mountUp = new GameObject("MountUp").AddComponent<ActionCallSendFunction>();
        Set(mountUp, "fuctionName", "SetRideNew");
        Set(mountUp, "list", new System.Collections.Generic.List<GameObject> { mount });
        Host.Step();

        mountUp.action();
        Host.Step();
        Assert.Equal(PointState.Ride, stage.MovePoint.getPointState());
        stage.Click(new Vector3(4f, 0f, -3f));
        Frames(3f);

        Assert.True(Vector3.Distance(new Vector3(4f, 0f, -3f), mount.transform.position) <= 1.1f);
        Assert.Equal(Vector3.zero, stage.PlayerCtrl.transform.position);
        Assert.Empty(Host.Exceptions);
    }
}
