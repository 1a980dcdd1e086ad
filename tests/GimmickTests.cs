/*
 * Exercises the game's puzzle gimmicks (sliding pieces and crates, grid boxes, rotating dials and
 * rings, and buttons) by building each one in code, often on a stage from StageBuilder. Tests
 * drive them with clicks, mouse drags, pad input or sent trigger messages, then check positions,
 * angles, pointer state and how often story actions ran. The helpers create each gimmick inactive,
 * so a test can fill its fields through Set or SetEnum before activation runs its setup. Worked
 * adds the stand the player walks to, and StoryAction plugs a Probe or another action into a slot
 * of the gimmick's action set. Every test ends by asserting that Host recorded no exceptions.
 */
using UnityEngine;
using Xunit;

public class GimmickTests : GameTest
{
    /// <summary>An action node that counts its calls (what a scene's chain would do next).</summary>
    public class Probe : ActionEvent
    {
        public int Calls;

        /// <summary>
        /// Counts before calling the base action, so the count is already recorded whatever the
        /// rest of the chain does.
        /// </summary>
        public override void action()
        {
            Calls++;
            base.action();
        }
    }

    /// <summary>
    /// Adds a new T to the gimmick's own GameObject and stores it in the public field named by slot
    /// on the action set. That action set is read from the gimmick's StoryManagerBase field
    /// "eventActionSet". Each call in these tests comes after the gimmick has been activated.
    /// </summary>
    static T StoryAction<T>(EventObject gimmick, string slot) where T : ActionEvent
    {
        var action = gimmick.gameObject.AddComponent<T>();
        GimmickActionSet set = Get<GimmickActionSet>(gimmick.GetComponent<StoryManagerBase>(), "eventActionSet");
        // GetField returns null for a name that is not a public instance field, so a mistyped slot
        // fails here with a NullReferenceException.
        typeof(GimmickActionSet).GetField(slot).SetValue(set, action);
        return action;
    }

    /// <summary>Sets an enum field by member name (for enums internal to the game).</summary>
    static void SetEnum(object target, string field, string member)
    {
        // Searches from the runtime type up through its bases with DeclaredOnly, because a private
        // field declared in a base class does not show up in a lookup on the derived type. If no
        // type declares the field, nothing is set and the method returns quietly.
        for (var type = target.GetType(); type != null; type = type.BaseType)
        {
            var info = type.GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly);
            if (info != null)
            {
                // Enum.Parse throws ArgumentException when member is not a name in the field's
                // enum.
                info.SetValue(target, System.Enum.Parse(info.FieldType, member));
                return;
            }
        }
    }

    /// <summary>An inactive gimmick with a collider: set its fields, then activate it.</summary>
    static T Gimmick<T>(string name, Vector3 position, string tag = "Untagged") where T : EventObject
    {
        var go = new GameObject(name);
        // Unity does not run Awake or OnEnable on components of an inactive object, so fields set
        // before SetActive(true) are in place when the gimmick initialises.
        go.SetActive(false);
        go.transform.position = position;
        go.tag = tag;
        go.AddComponent<BoxCollider>();
        return go.AddComponent<T>();
    }

    /// <summary>An inactive gimmick (see Gimmick) that the player takes from a stand one unit before it (-z), putting the pointer in state.</summary>
    static T Worked<T>(string name, Vector3 position, string tag, PointState state) where T : EventObject
    {
        T gimmick = Gimmick<T>(name, position, tag);
        var stand = new GameObject("Trigger");
        // With worldPositionStays false, the local offset is relative to the gimmick: for a
        // gimmick at (0, 0, 3) the stand lands at world (0, 0, 2).
        stand.transform.SetParent(gimmick.transform, false);
        stand.transform.localPosition = new Vector3(0f, 0f, -1f);
        stand.AddComponent<EventTriggerBase>();
        // Sets the pointer state that taking this gimmick should produce, which Push checks for
        // PointState.MoveGimmick.
        Set(gimmick, "pointState", state);
        return gimmick;
    }

    /// <summary>The player takes the move gimmick at (0, 0, 3) from its stand, then clicks where it is to go.</summary>
    static void Push(Stage stage, Vector3 to)
    {
        // Clicks half a unit above the gimmick's origin, then allows 3 s for the player to reach
        // the stand and take the piece.
        stage.Click(new Vector3(0f, 0.5f, 3f));
        Frames(3f);
        // Guards the second click: if the take did not happen, the target click would be read as
        // an ordinary move.
        Assert.Equal(PointState.MoveGimmick, stage.MovePoint.PointState);
        stage.Click(to);
    }

    [Fact]
    public void Job37_PushedPieceSnapsOntoItsEndPointAndTheAnswerFiresItsAction()
    {
        Stage stage = StageBuilder.Build();
        var piece = Worked<EventObjectMoveGimmick>("Piece", new Vector3(0f, 0f, 3f), "MOVEGIMMICK", PointState.MoveGimmick);
        Set(piece, "useXYZ", new XYZ { z = true });
        Set(piece, "moveUnit", 0.5f);
        piece.gameObject.SetActive(true);
        Probe solved = StoryAction<Probe>(piece, "gimmickAction");
        var end = new GameObject("End");
        end.transform.position = new Vector3(0f, 0f, 6f);
        // Layer 2 is Unity's Ignore Raycast layer, so raycasts using the default mask pass through
        // the end marker.
        end.layer = 2;
        end.AddComponent<BoxCollider>().isTrigger = true;
        var trigger = end.AddComponent<EventTriggerMoveEnd>();
        // Pairs the end point with the gimmick that is expected to finish on it.
        Set(trigger, "moveEndPos", new[] { new MoveEndPoint { endPoint = end.transform, endGimmick = piece.transform } });
        Host.Step();

        Push(stage, new Vector3(0f, 0f, 6f));
        Frames(2f);
        // Checks the slide only to one decimal, before the end trigger snaps the piece into place.
        Assert.Equal(6f, piece.transform.position.z, 1);
        // Delivers the trigger call directly instead of waiting for physics to detect the overlap.
        end.SendMessage("OnTriggerEnter", piece.GetComponent<Collider>());
        Frames(3f);

        Assert.Equal(PointState.Player, stage.MovePoint.PointState);
        // Exact equality: after the trigger the piece sits on the end point itself, not merely
        // near it.
        Assert.Equal(new Vector3(0f, 0f, 6f), piece.transform.position);
        Assert.Equal(1, solved.Calls);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Job37_GridBoxesKeepTheirCellsAndStopBeforeTheBoxAcrossTheirTrack()
    {
        var board = new GameObject("Board");
        // Left inactive so boxList and unitM are set before the checker initialises.
        board.SetActive(false);
        var checker = board.AddComponent<SEventMoveChecker>();
        BoxChildSet Box(string name, Vector3 at, bool alongX, Vector2Int weightX)
        {
            var box = new GameObject(name).transform;
            box.SetParent(board.transform, false);
            box.localPosition = at;
            // Each box may move across cells 0 to 10 along exactly one axis, x when alongX is true
            // and z otherwise.
            return new BoxChildSet { target = box, moveRange = new Vector2Int(0, 10), weightX = weightX, useAxis = new XYZ { x = alongX, z = !alongX } };
        }
        BoxChildSet across = Box("Across", new Vector3(12f, 0f, 4f), false, Vector2Int.zero);    // line x 6, cell z 2
        BoxChildSet post = Box("Post", new Vector3(10f, 0f, 0f), false, Vector2Int.zero);        // line x 5, cell z 0
        BoxChildSet crate = Box("Crate", new Vector3(6f, 0f, 4f), true, new Vector2Int(0, 1));  // cells x 3 and 4 on line z 2
        Set(checker, "boxList", new System.Collections.Generic.List<BoxChildSet> { across, post, crate });
        // A cell is 2 units, so a local x of 6 is cell 3 and a z of 4 is cell 2, as the comments
        // above show.
        Set(checker, "unitM", 2f);
        board.SetActive(true);
        Host.Step();

        // Activation leaves boxes that already sit on cell boundaries where they are.
        Assert.Equal(new Vector3(6f, 0f, 4f), crate.target.localPosition);
        Assert.Equal(new Vector3(12f, 0f, 4f), across.target.localPosition);
        // The requested x of 14.5 is 7.25 cells, beyond Across at cell 6, so the result must stop
        // short.
        Vector3 to = checker.realPosCal(new Vector3(14.5f, 0f, 4f), crate.useAxis, 0f, crate.target, Vector3.zero);
        Assert.Equal(8f, to.x);                           // cell 4, so that its far cell 5 stays short of cell 6
        crate.target.localPosition = new Vector3(7f, 0f, 4f);
        checker.movePause(crate.target);                  // stopped between cells: its far edge claims cell 5

        // Index 2 matches the crate's z cell (4 / 2).
        Assert.Same(crate, post.block[2]);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Job37_PieceDraggedToANegativeCoordinateSnapsToTheNearestStep()
    {
        Stage stage = StageBuilder.Build();
        var piece = Worked<EventObjectMoveGimmick>("Piece", new Vector3(0f, 0f, 3f), "MOVEGIMMICK", PointState.MoveGimmick);
        Set(piece, "useXYZ", new XYZ { z = true });
        Set(piece, "moveUnit", 0.5f);
        piece.gameObject.SetActive(true);
        Host.Step();

        // With a step of 0.5, -1.4 is -2.8 steps; the nearest whole step is -3, which gives -1.5.
        Push(stage, new Vector3(0f, 0f, -1.4f));
        Frames(3f);

        Assert.Equal(-1.5f, piece.transform.position.z, 1);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Job37_PieceTakenAgainAfterASmoothReleaseSlowsThePlayerAgain()
    {
        Stage stage = StageBuilder.Build();
        var piece = Worked<EventObjectMoveGimmick>("Piece", new Vector3(0f, 0f, 3f), "MOVEGIMMICK", PointState.MoveGimmick);
        // A test-held instance, so the test can later confirm that the fade did not change its
        // value.
        var slow = new SpeedReduction { reductionSpeed = 0.4f };
        Set(piece, "useXYZ", new XYZ { z = true });
        Set(piece, "moveUnit", 0.5f);
        Set(piece, "speedReduction", slow);
        piece.gameObject.SetActive(true);
        Host.Step();

        stage.Click(new Vector3(0f, 0.5f, 3f));
        Frames(3f);
        // With a reductionSpeed of 0.4, the player's speed reads 0.6 while the piece is held.
        Assert.Equal(0.6f, Get<float>(stage.PlayerCtrl, "playerSpeed"), 3);
        piece.selectCancle(false);                                         // the slow-down fades out over 2 s
        // Waits 2.5 s, longer than the 2 s fade, so the fade has finished before the piece is
        // released.
        Frames(2.5f);
        stage.Click(stage.PlayerCtrl.transform.position + Vector3.up);   // a tap on the player lets go of the piece
        Frames(1f);
        stage.Click(new Vector3(0f, 0.5f, 3f));
        Frames(3f);

        Assert.Equal(PointState.MoveGimmick, stage.MovePoint.PointState);
        // Taking the piece a second time applies the same 0.6 again, not some leftover speed from
        // the earlier fade.
        Assert.Equal(0.6f, Get<float>(stage.PlayerCtrl, "playerSpeed"), 3);
        Assert.Equal(0.4f, slow.reductionSpeed, 3);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Job37_PushedCrateSlidesToTheChosenPointCarryingThePlayer()
    {
        Stage stage = StageBuilder.Build();
        var crate = Worked<EventObjectMoveBox>("Crate", new Vector3(0f, 0f, 3f), "MOVEGIMMICK", PointState.MoveGimmick);
        Set(crate, "moveStyle", MoveStyle.moveBox);
        // Three flags, with only the last one false.
        Set(crate, "moveRock", new[] { true, true, false });
        crate.gameObject.SetActive(true);
        Host.Step();

        Push(stage, new Vector3(0f, 0f, 8f));
        // Allows 4 s for the slide; movingCheck false shows the crate has stopped, and the player
        // is parented to it so it rode along.
        Frames(4f);

        Assert.False(crate.movingCheck);
        Assert.Equal(8f, crate.transform.position.z, 3);
        Assert.Same(crate.transform, stage.PlayerCtrl.transform.parent);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Job38_DraggedDialSnapsToTheNearestStepAndAllStepsMatchingSolvesIt()
    {
        Stage stage = StageBuilder.Build();
        var dial = Gimmick<EventObjectRotateParant>("Dial", new Vector3(0f, 0f, 3f));
        var turned = Gimmick<EventObjectRotateBox>("Ring0", Vector3.zero);
        var still = Gimmick<EventObjectRotateBox>("Ring1", Vector3.zero);
        turned.transform.SetParent(dial.transform, false);
        still.transform.SetParent(dial.transform, false);
        // Ring0 starts three quarter turns (270°) from zero, while Ring1 stays at 0°.
        turned.transform.localEulerAngles = new Vector3(0f, 270f, 0f);
        Set(turned, "rotateRock", new XYZ { y = true });
        Set(dial, "rotateObj", new[] { turned, still });
        var handle = Gimmick<EventObjectButton>("Handle", new Vector3(0f, 0f, 2f));
        Set(handle, "nextGimmick", turned);
        Set(handle, "playerCtrl", stage.PlayerCtrl);
        turned.gameObject.SetActive(true);
        still.gameObject.SetActive(true);
        dial.gameObject.SetActive(true);
        handle.gameObject.SetActive(true);
        Probe solved = StoryAction<Probe>(dial, "gimmickAction");
        Host.Step();
        // Gives control of the ring as the handle would, without the player needing to walk there.
        turned.nextGimmickReady(handle);

        // Starts the drag at the screen point of (2, 0, -2), then moves the pointer left by 2.5%
        // of the screen width on each of 19 frames (47.5% in total) with the button held.
        Vector3 mouse = stage.ScreenPoint(new Vector3(2f, 0f, -2f));
        Host.MousePosition = mouse;
        Host.SetMouseButton(0, true);
        for (int i = 0; i < 19; i++)
        {
            Host.Step();
            mouse.x -= Screen.width * 0.025f;
            Host.MousePosition = mouse;
        }
        Host.Step();
        Host.SetMouseButton(0, false);
        Frames(3f);

        // With both rings back on step 0, the dial counts as solved and fires its action exactly
        // once.
        Assert.Equal(0, turned.angleNum);
        Assert.Equal(0f, turned.transform.localEulerAngles.y, 3);
        Assert.Equal(1, solved.Calls);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Job38_CrankRidesDownThenHandsControlToItsDialWhichSnapsToAStep()
    {
        Stage stage = StageBuilder.Build();
        var dial = Gimmick<EventObjectRotateParant>("Dial", new Vector3(3f, 0f, 3f));
        var ring = Gimmick<EventObjectRotateBox>("Ring", Vector3.zero);
        ring.transform.SetParent(dial.transform, false);
        // 50° lies between the 0° and 90° steps.
        ring.transform.localEulerAngles = new Vector3(0f, 50f, 0f);
        Set(dial, "rotateObj", new[] { ring });
        var crank = Worked<EventObjectDownButton>("Crank", new Vector3(0f, 0f, 3f), "TRIGGER_ON", PointState.ButtonGimmick);
        Set(crank, "moveRange", new Vector3(0f, -0.5f, 0f));
        Set(crank, "nextGimmick", ring);
        ring.gameObject.SetActive(true);
        dial.gameObject.SetActive(true);
        crank.gameObject.SetActive(true);
        // Puts the unlock action into the ring's gimmickReady slot, which runs when the crank
        // hands the ring control.
        var unlock = StoryAction<ActionMoveLock>(ring, "gimmickReady");    // the scene's chain frees the input for the dial
        Set(unlock, "isUseCheck", true);
        Set(unlock, "onlyLook", true);
        Host.Step();

        stage.Click(new Vector3(0f, 0.5f, 3f));
        Frames(5f);
        Assert.InRange(crank.transform.position.y, -0.5f, -0.4f);            // stops within 0.1 of its range
        Assert.Equal(PointState.RotateGimmick, stage.MovePoint.PointState);
        Assert.Same(ring, stage.MovePoint.rotateGimmic);
        stage.Click(new Vector3(-3f, 0f, -2f));                            // a tap: the dial settles on its nearest step
        Frames(3f);

        // 50° is nearer 90° than 0°, so the ring settles on step 1.
        Assert.Equal(1, ring.angleNum);
        Assert.Equal(90f, ring.transform.localEulerAngles.y, 3);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Job38_EighthStepRingSettlesOnTheStepItReadsBackJustUnder()
    {
        Stage stage = StageBuilder.Build();
        var dial = Gimmick<EventObjectRotateParant>("Dial", new Vector3(0f, 0f, 3f));
        var ring = Gimmick<EventObjectRotateBox>("Ring", Vector3.zero);
        ring.transform.SetParent(dial.transform, false);
        ring.transform.localEulerAngles = new Vector3(0f, 220f, 0f);
        // With 45° steps, 220° is 4.89 steps; the nearest is step 5, which is 225°.
        Set(ring, "standardAngle", 45f);
        Set(dial, "rotateObj", new[] { ring });
        var handle = Gimmick<EventObjectButton>("Handle", new Vector3(0f, 0f, 2f));
        Set(handle, "nextGimmick", ring);
        Set(handle, "playerCtrl", stage.PlayerCtrl);
        ring.gameObject.SetActive(true);
        dial.gameObject.SetActive(true);
        handle.gameObject.SetActive(true);
        Host.Step();
        ring.nextGimmickReady(handle);

        stage.Click(new Vector3(-3f, 0f, -2f));                            // a tap: the ring settles on its nearest step
        Frames(3f);

        Assert.Equal(5, ring.angleNum);
        Assert.Equal(225f, ring.transform.localEulerAngles.y, 3);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Job38_AutoBoxTurnsAWholeQuarterAndCountsIt()
    {
        StageBuilder.Build();
        var box = Gimmick<EventObjectRotateBoxAuto>("AutoBox", new Vector3(0f, 0f, 3f));
        Set(box, "rotateRock", new XYZ { y = true });
        // Asks for one step per automatic turn, which comes to one quarter turn here.
        box.angleCount = 1;
        box.gameObject.SetActive(true);
        Host.Step();

        box.autoRotateBox();
        Frames(2f);

        // The turn adds one to angleNum and ends on exactly 90°.
        Assert.Equal(1, box.angleNum);
        Assert.Equal(90f, box.transform.localEulerAngles.y, 3);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Job44_PadBOnAGimmickWithoutAStandLeavesThePadIdle()
    {
        // Builds the stage with pad input enabled so that inputJoyBtn can be driven.
        StageBuilder.Build(joypad: true);
        // Built with Gimmick rather than Worked, so it has no stand child.
        var button = Gimmick<EventObjectButton>("Button", new Vector3(0f, 0f, 3f), "TRIGGER_ON");
        button.gameObject.SetActive(true);
        Host.Step();

        // Pressing B must hand back the same Idle state rather than starting a walk to a stand
        // that does not exist.
        Assert.Equal(JoyState.Idle, button.inputJoyBtn(BtnType.B, JoyState.Idle));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Job44_PressureButtonSinksWhileABoxStandsOnItAndFiresItsAction()
    {
        StageBuilder.Build();
        // Steps once after the build and before the button exists.
        Host.Step();
        var button = Gimmick<EventObjectButton>("Button", Vector3.zero);
        var model = new GameObject("Model");
        model.transform.SetParent(button.transform, false);
        // buttonType's enum cannot be named from the tests, so it is set by member name.
        SetEnum(button, "buttonType", "allDown");
        Set(button, "model", model.transform);
        // The model sinks 0.2 units while pressed; delayTime is 0.5 s, well within the 1 s waits
        // below.
        Set(button, "movePos", new Vector3(0f, -0.2f, 0f));
        Set(button, "delayTime", 0.5f);
        button.gameObject.SetActive(true);
        Probe pressed = StoryAction<Probe>(button, "gimmickAction");
        Probe released = StoryAction<Probe>(button, "activeOff");
        var box = new GameObject("Box").AddComponent<BoxCollider>();

        // A plain collider entering is enough to press the button.
        button.SendMessage("OnTriggerEnter", box);
        Frames(1f);
        // The button sits at the origin, so the model's world y equals its offset.
        Assert.Equal(-0.2f, model.transform.position.y, 3);
        Assert.Equal(1, pressed.Calls);

        // Leaving lifts the model back to 0 and runs the activeOff action once, separate from the
        // press action.
        button.SendMessage("OnTriggerExit", box);
        Frames(1f);
        Assert.Equal(0f, model.transform.position.y, 3);
        Assert.Equal(1, released.Calls);
        Assert.Empty(Host.Exceptions);
    }
}
