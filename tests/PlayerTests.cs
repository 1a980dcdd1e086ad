/*
 * Each fact builds a stage with StageBuilder, drives input through Host (mouse taps, an axis on
 * the Rewired player "Player0", reflected private fields), advances time with Frames, and then
 * checks where characters stand and which one MovePoint, GameManager and FollowCam follow. The
 * player is built at the origin, so its position after a walk is the walk itself. Every fact ends
 * by asserting that Host.Exceptions is empty, so an exception in any frame fails it.
 */
using UnityEngine;
using Xunit;

public class PlayerTests : GameTest
{
    [Fact]
    public void Job36_ClickOnTheFloorWalksThePlayerThere()
    {
        Stage stage = StageBuilder.Build();
        // Start runs on the frame after activation, and GameManager's Start unlocks input, so
        // without this step the click would come too early to walk.
        Host.Step();
        Vector3 target = new Vector3(3f, 0f, 2f);
        stage.Click(target);
        Frames(3f);

        Assert.True(Vector3.Distance(target, stage.PlayerCtrl.transform.position) < 0.1f);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Job36_WithTheInGameMenuShownATapOnTheFloorWalksAndOneOnTheHintButtonDoesNot()
    {
        UISceneManager hub = StageUiTests.BootIntoStage();
        Stage stage = StageBuilder.Last;
        GameObject hint = Find(hub, "HintButton");
        Assert.True(hint.activeInHierarchy);
        Vector3 target = new Vector3(3f, 0f, 2f);

        stage.Click(target);
        Frames(3f);
        Assert.True(Vector3.Distance(target, stage.PlayerCtrl.transform.position) < 0.1f);
        // The tap lands at the hint button's position with the player already at target, so the
        // asserts at the end prove the tap did not move the player.
        Host.MousePosition = hint.transform.position;
        Host.PressMouseButton(0);
        Frames(3f);

        Assert.True(Vector3.Distance(target, stage.PlayerCtrl.transform.position) < 0.1f);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Job36_PadStickWalksThePlayerTheWayTheCameraFaces()
    {
        Stage stage = StageBuilder.Build(joypad: true);
        Host.Step();
        // Build(joypad: true) makes MovePoint read this Rewired player, so a full stick push on
        // moveY stands in for the pad.
        Rewired.ReInput.players.GetPlayer("Player0").SetAxis("moveY", 1f);
        Frames(1f);

        Vector3 walked = stage.PlayerCtrl.transform.position;
        Assert.True(walked.magnitude > 1f);
        // The player started at the origin, so its position is the direction it walked; that
        // direction must be within 1 degree of the camera's forward.
        Assert.True(Vector3.Angle(stage.FollowCam.camAngleDir(Vector3.forward), walked) < 1f);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Job45_SwitchHandsInputAndCameraToTheOtherCharacter()
    {
        Stage stage = StageBuilder.Build();
        PlayerCtrl other = StageBuilder.Player("Other", new Vector3(5f, 0f, 0f));
        // This is a static flag, so it keeps any value another test left unless it is set here.
        MovePoint.isGimmickSelect = false;
        // The object stays inactive so PlayerChangeBtn's Awake is deferred until SetActive(true),
        // after its private fields are filled.
        var ui = new GameObject("PlayerChange");
        ui.SetActive(false);
        var button = ui.AddComponent<PlayerChangeBtn>();
        Set(button, "btnImage", ui.AddComponent<UnityEngine.UI.Image>());
        // The private field players holds an array of a type the test cannot name, so the array
        // and its elements are built by reflection.
        var field = typeof(PlayerChangeBtn).GetField("players", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
        var sets = System.Array.CreateInstance(field.FieldType.GetElementType(), 2);
        PlayerCtrl[] players = { stage.PlayerCtrl, other };
        for (int i = 0; i < 2; i++)
        {
            // Passing true lets Activator use a non-public parameterless constructor.
            object set = System.Activator.CreateInstance(field.FieldType.GetElementType(), true);
            Set(set, "player", players[i]);
            Set(set, "camPivot", players[i].transform);
            Set(set, "camSize", 5f);
            Set(set, "camSpeed", 0.3f);
            Set(set, "SectionName", "A");
            Set(set, "lookAtAction", players[i].gameObject.AddComponent<GimmickTests.Probe>());
            sets.SetValue(set, i);
        }
        field.SetValue(button, sets);
        ui.SetActive(true);
        Frames(1f);

        button.playerChange();
        Frames(2f);
        stage.Click(new Vector3(5f, 0f, 3f));
        Frames(2f);

        // After the switch, the click at (5, 0, 3) must move only the other character, while the
        // first one stays at the origin and the move lock is released.
        Assert.Same(other, stage.MovePoint.ctrlPlayer);
        Assert.Same(other.transform, GameManager.instens.getPlayerTran());
        Assert.True(Vector3.Distance(new Vector3(5f, 0f, 3f), other.transform.position) < 0.1f);
        Assert.Equal(Vector3.zero, stage.PlayerCtrl.transform.position);
        Assert.True(stage.FollowCam.checkFollowObj(other.transform));
        Assert.False(stage.MovePoint.getMoveLockCheck());
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Job46_CrouchFootstepGroundAndHandFocusChangeThePlayer()
    {
        Stage stage = StageBuilder.Build();
        Host.Step();
        PlayerCtrl player = stage.PlayerCtrl;
        var animator = player.GetComponent<Animator>();
        var crouch = new GameObject("Crouch").AddComponent<ActionPlayerCeiling>();
        var ground = new GameObject("Ground").AddComponent<ActionPlayerChangeFootSound>();
        // groundType is private, so the grass ground is set through reflection.
        Set(ground, "groundType", GroundType.grass);
        var handle = new GameObject("Handle").transform;
        Host.Step();

        // A call to action toggles crouch: the first call sets the Crouch bool and shows the
        // Ceiling child, and the second clears the bool.
        crouch.action();
        Assert.True(animator.GetBool("Crouch"));
        Assert.True(Find(player, "Ceiling").activeSelf);
        crouch.action();
        Assert.False(animator.GetBool("Crouch"));

        ground.action();
        Assert.Equal(1f, player.GetComponent<FMODUnity.StudioEventEmitter>().GetParameter("grass"));

        player.setFocus(handle, "LeftHandIK", -0.5f);
        Frames(1f);
        var body = player.GetComponent<RootMotion.FinalIK.FullBodyBipedIK>();
        Assert.True(body.enabled);
        Assert.True(body.solver.leftHandEffector.positionWeight > 0.99f);
        // The LeftHandIK focus point must now be a child of handle at handle's position, while the
        // hand effector weight has reached full within a second.
        Assert.Equal(handle.position, handle.Find("LeftHandIK").position);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Job46_AnActionGivenTwiceKeepsItsTagAndANewOneWithThatTagRenamesTheOld()
    {
        Stage stage = StageBuilder.Build();
        PlayerCtrl player = stage.PlayerCtrl;
        var first = player.gameObject.AddComponent<GimmickTests.Probe>();
        var second = player.gameObject.AddComponent<GimmickTests.Probe>();
        var old = new STargetAction { tag = "Jump", action = first };
        Host.Step();

        // Giving the same STargetAction twice must not register it twice, so "Jump" calls first
        // exactly once.
        player.setAction(old);
        player.setAction(old);
        player.actionCall("Jump");
        Assert.Equal(1, first.Calls);
        player.setAction(new STargetAction { tag = "Jump", action = second });
        player.actionCall("Jump");

        Assert.Equal(1, second.Calls);
        // A new action with a tag already in use takes that tag, and the old one is renamed with a
        // 0 suffix.
        Assert.Equal("Jump0", old.tag);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Job43_MirrorDoubleReflectsThePlayerAndTakesControlAtTheMirror()
    {
        Stage stage = StageBuilder.Build();
        PlayerCtrl double_ = StageBuilder.Player("Mirrored", new Vector3(0f, 0f, 10f));
        var mirror = new GameObject("Mirror");
        mirror.SetActive(false);
        mirror.transform.position = new Vector3(0f, 0f, 5f);
        var agent = mirror.AddComponent<MirrorAgent>();
        // The mirror sits at z = 5 and reflects along z. A player at (2, 0, 2) therefore puts the
        // double at (2, 0, 2 × 5 − 2) = (2, 0, 8).
        Set(agent, "checkAxis", new XYZ { z = true });
        Set(agent, "movePointChange", true);
        Set(agent, "mirrorPlayer", double_);
        Set(agent, "mirroOn", mirror.AddComponent<BoxCollider>());
        Set(agent, "originalOn", mirror.AddComponent<BoxCollider>());
        mirror.SetActive(true);
        Host.Step();

        stage.PlayerCtrl.SetDestinationMove(new Vector3(2f, 0f, 2f));
        Frames(2f);
        Assert.True(Vector3.Distance(new Vector3(2f, 0f, 8f), double_.transform.position) < 0.05f);

        // The trigger entry is sent by hand. With movePointChange set, MovePoint's control passes
        // to the double, which takes the PLAYER tag.
        mirror.SendMessage("OnTriggerEnter", stage.PlayerCtrl.GetComponent<Collider>());
        Host.Step();
        Assert.Same(double_, stage.MovePoint.ctrlPlayer);
        Assert.Equal("PLAYER", double_.tag);
        Assert.Empty(Host.Exceptions);
    }
}
