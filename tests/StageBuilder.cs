// A playable stage as a stage scene holds it (JOBS.md §1.4), built in code for the tests.
using System.Collections.Generic;
using FMODUnity;
using RootMotion.FinalIK;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

/// <summary>
/// The parts of a built stage.
/// </summary>
internal sealed class Stage
{
    public GameManager GameManager;
    public PlayerCtrl PlayerCtrl;
    public MovePoint MovePoint;
    public FollowCam FollowCam;
    public Camera Camera;
    /// <summary>A 100 x 100 floor whose top is y = 0 (layer Default, untagged): clicks on it walk.</summary>
    public BoxCollider Ground;

    /// <summary>The screen point where world lies, for Host.MousePosition.</summary>
    public Vector3 ScreenPoint(Vector3 world)
    {
        return Camera.WorldToScreenPoint(world);
    }

    /// <summary>A tap on the screen point where world lies.</summary>
    public void Click(Vector3 world)
    {
        Host.MousePosition = ScreenPoint(world);
        Host.PressMouseButton(0);
    }
}

/// <summary>
/// Builds the objects of a playable stage: GameManager, the PLAYER (PlayerCtrl with what it requires and reads),
/// MovePoint (collider, pointer Animator, a mask per PointState), the FOLLOWCAM rig with child JoyPadCamDir and the
/// MainCamera (orthographic, with an Animator), a floor and an EventSystem. Objects are built inactive and
/// activated together, so each Awake finds what the scene holds; Start runs on the next frame. GameManager's
/// sectionAction is empty, so Start unlocks input ("test mode") unless a test sets a section chain first.
/// With the hub (Boot()), use Load so that the title's objects (its camera) leave as in a scene change.
/// </summary>
internal static class StageBuilder
{
    /// <summary>The stage built last (also by a registered scene).</summary>
    public static Stage Last;

    /// <summary>Builds the stage in the active scene. joypad: MovePoint reads the Rewired player "Player0".</summary>
    public static Stage Build(bool joypad = false)
    {
        var stage = new Stage();

        var rig = Inactive("FollowCam", "FOLLOWCAM");
        var camObject = new GameObject("Main Camera");
        camObject.tag = "MainCamera";
        camObject.transform.SetParent(rig.transform, false);
        stage.Camera = camObject.AddComponent<Camera>();
        stage.Camera.orthographic = true;
        camObject.AddComponent<Animator>();
        // Looks from the rig's offset (FollowCam.followRange) at the followed point.
        camObject.transform.localRotation = Quaternion.LookRotation(-new Vector3(10f, 15f, -10f));
        var padDir = new GameObject("JoyPadCamDir");
        padDir.transform.SetParent(rig.transform, false);
        padDir.transform.localRotation = Quaternion.Euler(0f, -45f, 0f);
        stage.FollowCam = rig.AddComponent<FollowCam>();

        var ground = Inactive("Ground", "Untagged");
        ground.transform.position = new Vector3(0f, -0.5f, 0f);
        stage.Ground = ground.AddComponent<BoxCollider>();
        stage.Ground.size = new Vector3(100f, 1f, 100f);

        stage.PlayerCtrl = Player("Player", Vector3.zero, false);
        stage.PlayerCtrl.gameObject.tag = "PLAYER";

        var point = Inactive("MovePoint", "MovePoint");
        point.layer = 2;
        var trigger = point.AddComponent<SphereCollider>();
        trigger.isTrigger = true;
        var pointer = new GameObject("Pointer");
        pointer.transform.SetParent(point.transform, false);
        stage.MovePoint = point.AddComponent<MovePoint>();
        stage.MovePoint.aniPointer = pointer.AddComponent<Animator>();
        FirstScene.Set(stage.MovePoint, "inputType", joypad ? InputTypeState.joypad : InputTypeState.mouse);
        foreach (PointState state in System.Enum.GetValues(typeof(PointState)))
        {
            stage.MovePoint.masks.Add(new MoveMask { pointState = state, layer = Physics.DefaultRaycastLayers });
        }

        var manager = Inactive("GameManager", "Untagged");
        stage.GameManager = manager.AddComponent<GameManager>();

        rig.SetActive(true);
        ground.SetActive(true);
        stage.PlayerCtrl.gameObject.SetActive(true);
        point.SetActive(true);
        manager.SetActive(true);
        if (EventSystem.current == null)
        {
            new GameObject("EventSystem").AddComponent<EventSystem>();
        }
        Last = stage;
        return stage;
    }

    /// <summary>
    /// Registers sceneName (default "TEMPLE", GameData's name for StageNum.TEMPLE) to build a stage, as the
    /// hub's changeSceneLoad would find it.
    /// </summary>
    public static void Register(string sceneName = "TEMPLE", bool joypad = false)
    {
        Host.RegisterScene(sceneName, -1, () => Build(joypad));
    }

    /// <summary>Registers and loads sceneName now (what is not DontDestroyOnLoad leaves) and returns its stage.</summary>
    public static Stage Load(string sceneName = "TEMPLE", bool joypad = false)
    {
        Register(sceneName, joypad);
        SceneManager.LoadScene(sceneName);
        return Last;
    }

    /// <summary>
    /// A playable character as the stage's player prefab holds it (untagged): PlayerCtrl with NavMeshAgent,
    /// NavAgent, ThirdPersonCharacter (Rigidbody, CapsuleCollider, Animator with a controller), LookAtIK,
    /// FullBodyBipedIK, dispersePixels, a footstep emitter, the focus IK points HeadIK/LeftHandIK/RightHandIK,
    /// the body points (left hand, right hand, hip, head, spine) and the crouch object "Ceiling".
    /// active: activate now (false leaves it to the caller).
    /// </summary>
    public static PlayerCtrl Player(string name, Vector3 position, bool active = true)
    {
        var body = Inactive(name, "Untagged");
        body.transform.position = position;
        var player = body.AddComponent<PlayerCtrl>();
        body.GetComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController { name = "PlayerController" };
        body.AddComponent<LookAtIK>();
        body.AddComponent<FullBodyBipedIK>();
        body.AddComponent<dispersePixels>().enabled = false;
        FirstScene.Set(player, "studio", body.AddComponent<StudioEventEmitter>());
        var focus = new List<Transform>();
        foreach (string ik in new[] { "HeadIK", "LeftHandIK", "RightHandIK" })
        {
            focus.Add(Child(body, ik).transform);
        }
        FirstScene.Set(player, "focusIKs", focus);
        var bodyPoints = new List<Transform>();
        foreach (string part in new[] { "LeftHand", "RightHand", "Hip", "Head", "Spine" })
        {
            bodyPoints.Add(Child(body, part).transform);
        }
        FirstScene.Set(player, "bodyTran", bodyPoints);
        FirstScene.Set(player, "hip", bodyPoints[2]);
        var ceiling = Child(body, "Ceiling");
        ceiling.SetActive(false);
        FirstScene.Set(player, "ceilingObj", ceiling);
        if (active)
        {
            body.SetActive(true);
        }
        return player;
    }

    static GameObject Inactive(string name, string tag)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        go.tag = tag;
        return go;
    }

    static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go;
    }
}
