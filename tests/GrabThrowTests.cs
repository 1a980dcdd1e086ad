/*
 * Builds small stages in code, wires grabbable items, an altar gimmick and a gorilla AI together
 * by setting their fields by name, and then drives them with taps, pad input and hand-sent
 * animation events. Each test activates its objects and steps the host once before the first
 * input. At the end, each test checks where objects ended up, what the move point reports and that
 * no exception was logged. Call, Rock and Stand build the shared pieces: chained story calls, a
 * two-handed item and the trigger child a gimmick's mover walks the player to.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class GrabThrowTests : GameTest
{
    /// <summary>An ActionCallSObjectCallAction that sends type to sEvent, then runs next.</summary>
    static ActionCallSObjectCallAction Call(SEventObject sEvent, ActionType type, params ActionEvent[] next)
    {
        var call = new GameObject("Call" + type).AddComponent<ActionCallSObjectCallAction>();
        FirstScene.Set(call, "sObject", sEvent);
        FirstScene.Set(call, "actionType", type);
        // When next is left out, params gives an empty array rather than null, so wn is always set
        // to an array.
        FirstScene.Set(call, "wn", next);
        return call;
    }

    [Fact]
    public void Job40_GrabbedItemFliesOutAndBackThenIsThrownAtTheTappedTarget()
    {
        Stage stage = StageBuilder.Build();
        PlayerCtrl player = stage.PlayerCtrl;
        GameObject banana = GrabRideTests.Body("Banana", new Vector3(0f, 0.5f, 3f), "SItem");
        var sEvent = banana.AddComponent<SEventObject>();
        var grab = banana.AddComponent<SEventItemGrab>();
        var mover = banana.AddComponent<ActionMoving>();
        // The focus centre sits a metre in front of the banana along z. Its AnimationManager
        // receives the grab clip's events, and its Animator is where the Grab trigger is read
        // back.
        var centerObject = new GameObject("FocusCenter");
        centerObject.transform.position = new Vector3(0f, 0f, 2f);
        Animator grabAni = centerObject.AddComponent<Animator>();
        var center = centerObject.AddComponent<AnimationManager>();
        Transform hand = Find(player, "RightHand").transform;
        Set(grab, "mover", mover);
        Set(grab, "focusCenter", center);
        Set(grab, "itemFocus", hand);
        Set(grab, "grabOnPara", new[] { new AniParameter { name = "Grab", type = ParameterType.Trigger } });
        // The mover's follow-on sends Start to the banana's event object, and the Start slot is
        // the grab.
        Set(mover, "wn", new ActionEvent[] { Call(sEvent, ActionType.Start) });
        // The two tags map the clip's start and end events onto the ActiveOn and Look stages, so
        // the test can play the clip's part by sending those messages itself.
        Set(center, "actions", new List<ActionAniComponent>
        {
            new ActionAniComponent { tag = "GrabOn", action = Call(sEvent, ActionType.ActiveOn) },
            new ActionAniComponent { tag = "GrabEnd", action = Call(sEvent, ActionType.Look) },
        });
        // Every stage slot of the event object, from select-on to end, is switched on and pointed
        // at the same grab component, so each Call above reaches it.
        GrabRideTests.Slots(sEvent, ("isSelectOn", "selectOnAction", grab), ("isStartAction", "startAction", grab), ("isActiveOn", "activeOnAction", grab),
            ("isLookAction", "lookAction", grab), ("isOption", "option", grab), ("isActiveOff", "activeOffAction", grab), ("isEndAction", "endAction", grab));

        GameObject crow = GrabRideTests.Body("Crow", new Vector3(-3f, 0.5f, 4f), "NPC");
        var boomerang = crow.AddComponent<ActionThrowBoomerang>();
        boomerang.model = banana.transform;
        boomerang.target = crow.transform;
        boomerang.speedTime = 1f;
        boomerang.rangeMargin = new Vector3(0.3f, 0f, 0.3f);
        var back = crow.AddComponent<GimmickTests.Probe>();
        Set(boomerang, "wn", new ActionEvent[] { back });
        GameObject basket = GrabRideTests.Body("Basket", new Vector3(3f, 0.5f, 5f), "NPC");
        var throwIt = basket.AddComponent<ActionThrow>();
        Set(throwIt, "throwTran", banana.transform);
        Set(throwIt, "targetTran", basket.transform);
        Set(throwIt, "speed", 4f);
        Set(throwIt, "wn", new ActionEvent[] { Call(sEvent, ActionType.End) });
        // A tapped target is looked up in targetTrans. The crow runs the boomerang directly, while
        // the basket first sends ActiveOff and only then runs the throw, whose own wn sends End.
        Set(sEvent, "targetTrans", new List<STargetAction>
        {
            new STargetAction { target = crow.transform, action = boomerang },
            new STargetAction { target = basket.transform, action = Call(sEvent, ActionType.ActiveOff, throwIt) },
        });
        banana.SetActive(true);
        crow.SetActive(true);
        basket.SetActive(true);
        Host.Step();

        // Tap the banana: the player walks to the focus centre, the grab starts and sends the grab trigger.
        stage.Click(banana.transform.position);
        Frames(3f);
        Assert.Equal(PointState.SItem, stage.MovePoint.getPointState());
        Assert.True(grabAni.GetBool("Grab"));
        // The host's part: the grab clip's events.
        centerObject.SendMessage("animationStart", "GrabOn");
        centerObject.SendMessage("animationEnd", "GrabEnd");
        Frames(0.5f);
        // Once Look has run, the banana hangs from the right hand and the player reports the grab
        // as its held item.
        Assert.Same(hand, banana.transform.parent);
        Assert.Same(grab, player.getItem());

        Vector3 held = banana.transform.position;
        stage.Click(crow.transform.position);
        float nearest = float.MaxValue;
        // The banana only passes the crow on its way out and back, so the loop keeps the closest
        // approach over 45 steps rather than checking a single frame.
        for (int i = 0; i < 45; i++)
        {
            Host.Step();
            nearest = Mathf.Min(nearest, Vector3.Distance(crow.transform.position, banana.transform.position));
        }
        Assert.True(nearest < 0.2f);
        // Coming back means landing on exactly the recorded hand position, and the probe shows the
        // boomerang's follow-on ran once.
        Assert.Equal(held, banana.transform.position);
        Assert.Equal(1, back.Calls);

        // Tapping the basket releases and throws, and afterwards every trace of the grab must be
        // undone: no parent on the banana or the focus centre, no held item, and the move point
        // back on the player and unlocked.
        stage.Click(basket.transform.position);
        Frames(3f);
        Assert.True(Vector3.Distance(basket.transform.position, banana.transform.position) < 0.2f);
        Assert.Null(banana.transform.parent);
        Assert.Null(player.getItem());
        Assert.Null(centerObject.transform.parent);
        Assert.Equal(PointState.Player, stage.MovePoint.getPointState());
        Assert.False(stage.MovePoint.getMoveLockCheck());
        Assert.Empty(Host.Exceptions);
    }

    // A two-handed item lying 3 m ahead of the player, its stand a metre before it.
    static EventObjectItem Rock()
    {
        GameObject rock = GrabRideTests.Body("Rock", new Vector3(0f, 0.25f, 3f), "TRIGGER_ON");
        Stand(rock.transform, new Vector3(0f, -0.25f, -1f));
        var item = rock.AddComponent<EventObjectItem>();
        Set(item, "pointState", PointState.ItemGimmick);
        Set(item, "upType", UP_PosType.TwoHand);
        Set(item, "headFocusOff", true);
        return item;
    }

    [Fact]
    public void Job40_ItemBroughtToTheAltarIsSetOnItsPivotAndStartsBothStories()
    {
        Stage stage = StageBuilder.Build();
        var item = Rock();
        GameObject rock = item.gameObject;
        GameObject altarObject = GrabRideTests.Body("Altar", new Vector3(4f, 0.5f, 3f), "NPC");
        Stand(altarObject.transform, new Vector3(-1.5f, -0.5f, 0f));
        // The altar lists this rock as its one target item, paired with the pivot it is to sit on.
        // The pivot is 0.5 above the altar's centre, so the position check can tell the two apart.
        var pivot = new GameObject("Pivot").transform;
        pivot.position = new Vector3(4f, 1f, 3f);
        var altar = altarObject.AddComponent<EventObjectGimmick>();
        Set(altar, "headFocusOff", true);
        Set(altar, "targetItems", new List<ItemGimmick> { new ItemGimmick { item = item, pivot = pivot } });
        rock.SetActive(true);
        altarObject.SetActive(true);
        // Each story's gimmickAction is swapped for a probe by reflection, so the counts show that
        // placing the rock ran both the rock's story and the altar's story, once each.
        var placed = rock.AddComponent<GimmickTests.Probe>();
        var opened = altarObject.AddComponent<GimmickTests.Probe>();
        typeof(GimmickActionSet).GetField("gimmickAction").SetValue(Get<GimmickActionSet>(item.storyManager, "eventActionSet"), placed);
        typeof(GimmickActionSet).GetField("gimmickAction").SetValue(Get<GimmickActionSet>(altar.storyManager, "eventActionSet"), opened);
        Host.Step();

        stage.Click(rock.transform.position);
        Frames(4f);
        Assert.Equal(PointState.ItemGimmick, stage.MovePoint.getPointState());
        stage.Click(altarObject.transform.position);
        Frames(6f);

        Assert.Same(altarObject.transform, rock.transform.parent);
        Assert.Equal(pivot.position, rock.transform.position);
        Assert.Equal(1, placed.Calls);
        Assert.Equal(1, opened.Calls);
        Assert.Equal(PointState.Player, stage.MovePoint.getPointState());
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Job40_PadAWithAnItemHeldAndNothingOutlinedKeepsTheItem()
    {
        // With joypad set, the item is chosen by handing the rock to joyCheckState as the pad's
        // pick, instead of by a tap.
        Stage stage = StageBuilder.Build(joypad: true);
        GameObject rock = Rock().gameObject;
        rock.SetActive(true);
        Host.Step();
        stage.MovePoint.joyCheckState(rock.transform);
        Frames(4f);
        Assert.Equal(JoyState.Item, stage.MovePoint.getJoyState());

        // BtnA is held for one step while nothing is outlined. The rock must stay parented to the
        // player, and nothing may be outlined afterwards.
        Rewired.ReInput.players.GetPlayer("Player0").SetButton("BtnA", true);
        Host.Step();

        Assert.Same(stage.PlayerCtrl.transform, rock.transform.parent);
        Assert.Empty(Host.Exceptions);
        Assert.False(stage.MovePoint.isOutlineObj());
    }

    [Fact]
    public void Job42_TappedGorillaCallsThePlayerToItsSpotAndGetsHungryWithoutFood()
    {
        Stage stage = StageBuilder.Build();
        GameObject body = GrabRideTests.Body("Gorilla", new Vector3(3f, 0.5f, 3f), "RIDE");
        Animator animator = body.AddComponent<Animator>();
        var gorilla = body.AddComponent<AI_Gorilla>();
        var spot = new GameObject("FeedSpot").transform;
        spot.position = new Vector3(3f, 0f, 1.5f);
        // The gorilla's playerMovePos is a mover that walks the player to the feed spot and, on
        // arrival, sends wakeUp to the gorilla's body. arriveCheck is switched on for that mover.
        var call = new GameObject("Call").AddComponent<ActionMoving>();
        Set(call, "targetTran", spot);
        Set(call, "arriveCheck", true);
        var wakeUp = call.gameObject.AddComponent<ActionCallSendFunction>();
        Set(wakeUp, "fuctionName", "wakeUp");
        Set(wakeUp, "list", new List<GameObject> { body });
        Set(call, "wn", new ActionEvent[] { wakeUp });
        Set(gorilla, "playerMovePos", call);
        Set(gorilla, "ikAni", new GameObject("GorillaIK").AddComponent<Animator>());
        body.SetActive(true);
        Host.Step();

        // No food is set up anywhere, so after the wake-up the body's Animator must show Hungry,
        // with the player within 0.01 of the spot.
        stage.Click(body.transform.position);
        Frames(3f);

        Assert.True(Vector3.Distance(spot.position, stage.PlayerCtrl.transform.position) < 0.01f);
        Assert.True(animator.GetBool("Hungry"));
        Assert.Empty(Host.Exceptions);
    }

    /// <summary>The gimmick's EventTrigger child (its first child), where its mover takes the player.</summary>
    static void Stand(Transform gimmick, Vector3 local)
    {
        var stand = new GameObject("Trigger");
        // Parenting first and setting localPosition afterwards makes the offset relative to the
        // gimmick. Passing false for worldPositionStays keeps the new object's zero transform as
        // its local one.
        stand.transform.SetParent(gimmick, false);
        stand.transform.localPosition = local;
        stand.AddComponent<EventTriggerBase>();
    }
}
