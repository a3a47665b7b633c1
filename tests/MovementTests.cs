using System;
using Obdeto;
using UnityEngine;
using UnityEngine.Audio;
using Valve.VR;
using Xunit;
using static OVRInput;

public class MovementTests : SceneTest
{
    const Controller R = Controller.RTouch, L = Controller.LTouch;

    static void Near(Vector3 e, Vector3 a, float tol = 0.02f) => Assert.True((e - a).magnitude < tol, $"{e} != {a}");
    static Vector2 V(float x, float y) => new Vector2(x, y);

    /// <summary>A finger that begins on the joystick at x (y 250), drags by (dx, dy) for some frames, then lifts.</summary>
    static void Drag(float x, float dx, float dy, int frames)
    {
        // Began sits at the start point (d = 0) so the stick centres there; later phases carry the
        // full offset.
        Touch T(TouchPhase p, float d = 1) => new Touch { position = V(x + dx * d, 250 + dy * d), phase = p };
        Input.SetTouches(T(TouchPhase.Began, 0));
        Host.Step();
        Input.SetTouches(T(TouchPhase.Moved));
        Host.Step(frames);
        Input.SetTouches(T(TouchPhase.Ended));
        Host.Step();
        Input.SetTouches();
        Host.Step(2);
    }

    static void Stick(Controller c, float x, float y, int frames = 2)
    {
        Set(Axis2D.PrimaryThumbstick, c, V(x, y));
        Host.Step(frames);
    }

    /// <summary>Last teleport clips (from>to) and the ambience snapshot.</summary>
    static string Sounds()
    {
        var t = Get<TeleportSound>("TeleportSound");
        // A move into the truck reads "OutsideDirt>InsideTruck|Inside"; a clip not yet set leaves
        // its side empty, as in ">|Outside".
        return Field<AudioSource>(t, "fromSource").clip?.name + ">" + Field<AudioSource>(t, "toSource").clip?.name + "|"
            + Field<AudioMixerSnapshot>(Get<SnapshotTransition>("Ambience"), "insideSnapshot").audioMixer.snapshot.name;
    }

    static void Touch2D()
    {
        Load("HaulTruck");
        Click("ContinueButton");
    }

    [Fact]
    public void JoysticksMoveTurnAndPitchWithStepsUnlessTabletShows()
    {
        Touch2D();
        Transform p = Find("Player").transform, cam = Find("PlayerCamera").transform;
        var step = Get<AudioSource>("Player");
        // The right stick dragged 100 px sideways for 44 frames turns a quarter; held up for 100
        // frames it pitches the camera straight up. Turning alone plays no steps.
        Drag(1670, 100, 0, 44);
        Drag(1670, 0, 100, 100);
        Assert.Equal(90, p.eulerAngles.y, 1);
        Near(Vector3.up, cam.forward);
        Assert.False(step.isPlaying);
        // Facing yaw 90, the left stick forward walks along +x only and plays a Step clip.
        Drag(250, 0, 100, 30);
        Assert.True(p.position.x > 1.5f && Math.Abs(p.position.z) < 0.01f, p.position.ToString());
        Assert.True(step.isPlaying && step.clip.name.StartsWith("Step"));

        // A finger stays on the turning stick while the tablet opens; neither it nor a later walk
        // moves or turns the player.
        Input.SetTouches(new Touch { position = V(1670, 250) });
        Host.Step();
        Input.SetTouches(new Touch { position = V(1770, 350), phase = TouchPhase.Moved });
        Host.Step(5);
        Click("TabletButton");
        var at = (p.position, cam.rotation);
        Host.Step(10);
        Input.SetTouches();
        Drag(250, 0, 100, 30);
        Assert.Equal(at, (p.position, cam.rotation));
    }

    [Fact]
    public void JoystickFollowsItsOwnFingerLetsGoOfOneLiftedWhileLockedAndKeepsTheFall()
    {
        Touch2D();
        var move = Get<Joystick>("JoystickLeft");
        var body = Get<Rigidbody>("Player");
        Touch T(int id, float x, float y, TouchPhase p) => new Touch { fingerId = id, position = V(x, y), phase = p };
        // Finger 0 starts off both sticks, 1 on the left stick, 2 on the right; the left stick
        // must follow finger 1 only.
        Input.SetTouches(T(0, 960, 1060, TouchPhase.Began), T(1, 250, 250, TouchPhase.Began), T(2, 1670, 250, TouchPhase.Began));
        Host.Step();
        Input.SetTouches(T(0, 960, 1060, TouchPhase.Ended), T(1, 250, 350, TouchPhase.Moved), T(2, 1670, 250, TouchPhase.Stationary));
        Host.Step();
        // The stub adds no gravity, so -1 stays only if movement leaves the vertical speed alone.
        body.velocity = new Vector3(0, -1, 0);
        Input.SetTouches(T(1, 250, 350, TouchPhase.Moved), T(2, 1670, 250, TouchPhase.Stationary));
        Host.Step(3);
        Assert.Equal((V(0, 1), -1f), (move.JoystickInput, body.velocity.y));

        Click("TabletButton");
        // Fingers lifted while the tablet locks input must still free the stick, and a new finger
        // 1 starting off it must not drive it.
        Input.SetTouches(T(1, 250, 350, TouchPhase.Ended), T(2, 1670, 250, TouchPhase.Ended));
        Host.Step();
        Input.SetTouches();
        Host.Step();
        Click("TabletCloseButton");
        Input.SetTouches(T(1, 960, 1060, TouchPhase.Began));
        Host.Step();
        Input.SetTouches(T(1, 1000, 1060, TouchPhase.Moved));
        Host.Step(2);
        Assert.Equal(Vector2.zero, move.JoystickInput);
    }

    [Fact]
    public void CrouchTogglesHeightsAndInsideHeight()
    {
        Touch2D();
        var body = Get<CapsuleCollider>("Player");
        var cam = Find("PlayerCamera").transform;
        (float, float, float) H()
        {
            Host.Step(40);
            return (body.height, body.center.y, MathF.Round(cam.localPosition.y, 3));
        }
        Click("CrouchButton");
        // Right after the click the camera is still at 1.7; the 40 frames in H let it ease.
        Assert.Equal(1.7f, cam.localPosition.y, 3);
        Assert.Equal((1.25f, 0.625f, 1.25f), H());
        Assert.True(Get<AudioSource>("CrouchDownSound").isPlaying);
        Click("CrouchButton");
        Assert.Equal((1.85f, 0.925f, 1.85f), H());
        Assert.True(Get<AudioSource>("CrouchUpSound").isPlaying);
        Drag(250, 0, 100, 30);
        Click("EnterTruck");
        // In the truck crouching keeps height 1.25 but raises the centre to 0.7 and the camera to
        // 1.4.
        Assert.Equal((1.25f, 0.7f, 1.4f), H());
    }

    [Fact]
    public void InspectViewTurnsRaisesAndZoomsUntilContinue()
    {
        Load("HaulTruck");
        var miner = Find("Miner").transform;
        var cam = Get<Camera>("InspectCamera");
        Touch T(float x, float y, float dx, float dy) => new Touch { position = V(x, y), deltaPosition = V(dx, dy), phase = TouchPhase.Moved };
        Input.SetTouches(T(500, 500, 250, 0));
        Host.Step();
        // After one finger turns the miner to about 260 degrees, two fingers spreading while
        // moving down zoom to 25 and raise the camera to 1.75; closing while moving up gives 60
        // and 0.25, yaw unchanged.
        Input.SetTouches(T(100, 500, -400, -1000), T(1500, 500, 400, -1000));
        Host.Step();
        Assert.Equal((260f, 1.75f, 25f), (MathF.Round(miner.eulerAngles.y), cam.transform.localPosition.y, cam.fieldOfView));
        Input.SetTouches(T(500, 1500, 400, 1000), T(1100, 1500, -400, 1000));
        Host.Step();
        Assert.Equal((260f, 0.25f, 60f), (MathF.Round(miner.eulerAngles.y), cam.transform.localPosition.y, cam.fieldOfView));

        Input.SetTouches();
        Click("ContinueButton");
        Assert.Equal((false, true, true, false), (Find("InspectView").activeSelf, Find("Joysticks").activeSelf,
            Find("PlayerCamera").activeSelf, GameManager.Instance.EquipmentCheck));
    }

    [Fact]
    public void TouchTruckTeleportKeepsYawAndLocksInside()
    {
        Touch2D();
        var p = Find("Player").transform;
        var move = Get<JoystickMovement>("Player");
        var crouch = Get<Crouch>("Player");
        Drag(250, 0, 100, 30);
        Click("EnterTruck");
        Host.Step(3);
        // Inside the truck the player stands at (0, 1.5, 4) with the yaw it had, cannot walk, but
        // can still turn.
        Near(new Vector3(0, 1.5f, 4), p.position);
        Assert.Equal(90, p.eulerAngles.y, 1);
        Assert.Equal((false, true, "OutsideDirt>InsideTruck|Inside"), (move.CanMove, crouch.IsInside, Sounds()));
        Drag(250, 0, 100, 30);
        Drag(1670, 100, 0, 44);
        Near(new Vector3(0, 1.5f, 4), p.position);
        Assert.Equal(180, p.eulerAngles.y, 1);

        Click("ExitTruck");
        Host.Step(3);
        Near(new Vector3(3, 0, 2), p.position);
        Assert.Equal(180, p.eulerAngles.y, 1);
        Assert.Equal((true, false, "InsideTruck>OutsideDirt|Outside"), (move.CanMove, crouch.IsInside, Sounds()));
    }

    [Fact]
    public void TeleportSignsShowOnlyNearTheirSideExceptDuringCheck()
    {
        Load("HaulTruck");
        GameObject enter = Find("EnterTeleportPanel"), exit = Find("ExitTeleportPanel");
        (bool, bool) Shown(string button = null)
        {
            if (button != null) Click(button);
            Host.Step(3);
            return (enter.activeSelf, exit.activeSelf);
        }
        // All signs show before the check; after it each shows only on its own side, and none at
        // the start spot.
        Assert.Equal((true, true), Shown());
        Assert.Equal((false, false), Shown("ContinueButton"));
        Assert.Equal((false, true), Shown("EnterTruck"));
        Assert.Equal((true, false), Shown("ExitTruck"));
    }

    [Fact]
    public void VRControlsReadsBothRuntimesAndSwapsHands()
    {
        Load("HaulTruck", vr: true);
        var c = VRControls.instance;
        (Vector2, Vector2, float, float, float, bool) Read()
        {
            Host.Step();
            return (c.StickPrimary, c.StickSecondary, c.TriggerPrimary, c.TriggerSecondary, c.GripSecondary, c.MenuButton);
        }
        Set(Axis2D.PrimaryThumbstick, R, V(0.1f, 0.2f));
        Set(Axis2D.PrimaryThumbstick, L, V(0.3f, 0.4f));
        Set(Axis1D.PrimaryHandTrigger, R, 0.1f);
        Set(Axis1D.PrimaryHandTrigger, L, 0.4f);
        Set(Button.Start, L, true);
        Set(Axis1D.PrimaryIndexTrigger, R, 0.2f);
        Set(Axis1D.PrimaryIndexTrigger, L, 0.3f);
        // By default the right hand is primary; menu, grip and secondary trigger come from the
        // left.
        Assert.Equal((V(0.1f, 0.2f), V(0.3f, 0.4f), 0.2f, 0.3f, 0.4f, true), Read());
        Set(Button.Start, L, false);
        Press("VRFlipHands");
        Set(Axis1D.PrimaryIndexTrigger, R, 0.2f);
        Set(Axis1D.PrimaryIndexTrigger, L, 0.3f);
        Assert.Equal((V(0.3f, 0.4f), V(0.1f, 0.2f), 0.3f, 0.2f, 0.1f, false), Read());
        Assert.Same(Find("ControllerL"), c.primaryController);

        c.Set("vrEnvironment", VREnvironment.Valve);
        SteamVR_Actions.default_TouchpadClick.SetValue(SteamVR_Input_Sources.LeftHand, true);
        SteamVR_Actions.default_TouchpadTouch.SetValue(SteamVR_Input_Sources.LeftHand, V(0.5f, 0.6f));
        SteamVR_Actions.default_TouchpadTouch.SetValue(SteamVR_Input_Sources.RightHand, V(0.7f, 0.8f));
        SteamVR_Actions.default_Squeeze.SetValue(SteamVR_Input_Sources.LeftHand, 0.4f);
        SteamVR_Actions.default_Squeeze.SetValue(SteamVR_Input_Sources.RightHand, 0.3f);
        SteamVR_Actions.default_GrabGrip.SetValue(SteamVR_Input_Sources.RightHand, true);
        SteamVR_Actions.default_MenuButton.SetValue(SteamVR_Input_Sources.RightHand, true);
        // Under SteamVR only the clicked left pad reports a stick, and the grip button on the
        // secondary hand gives a full 1.
        Assert.Equal((V(0.5f, 0.6f), Vector2.zero, 0.4f, 0.3f, 1f, true), Read());
        SteamVR_Actions.default_GrabGrip.SetValue(SteamVR_Input_Sources.RightHand, false);
        SteamVR_Actions.default_GrabGrip.SetValue(SteamVR_Input_Sources.LeftHand, true);
        Assert.Equal(0f, Read().Item5);
    }

    [Fact]
    public void VRTeleportArcsToNavMeshFadesMovesAndCancelsOffIt()
    {
        Load("HaulTruck", vr: true);
        Transform rig = Find("Rig").transform, hand = Find("ControllerR").transform, pointer = Find("TeleportPointer").transform;
        var line = Get<LineRenderer>("TeleportLine");
        var fade = Get<OVRScreenFade>("Head");
        int Valid() => Get<MeshRenderer>("PointerMesh").material.GetInt("_isValidPosition");
        // Aimed 10 degrees up, the arc finds no valid spot: the pointer shows invalid and letting
        // go moves nothing.
        hand.rotation = Quaternion.Euler(-10, 0, 0);
        Stick(R, 0, 1, 30);
        Assert.Equal((true, 0), (pointer.gameObject.activeSelf, Valid()));
        Stick(R, 0, 0, 10);
        Assert.Equal((Vector3.zero, false, 0f, ">|Outside"), (rig.position, pointer.gameObject.activeSelf, fade.currentAlpha, Sounds()));

        hand.rotation = Quaternion.Euler(30, 0, 0);
        Stick(R, 0, 1, 30);
        // Aimed 30 degrees down, the arc is 11 points from hand to pointer, rising above 1 m
        // midway.
        Assert.Equal((true, 11, true, 1), (line.gameObject.activeSelf, line.positionCount, pointer.gameObject.activeSelf, Valid()));
        Near(new Vector3(0.3f, 0, 1.34f), pointer.position);
        Near(hand.position, line.GetPosition(0));
        Near(pointer.position, line.GetPosition(10));
        Assert.True(line.GetPosition(5).y > 1);
        Stick(R, 0, 0, 15);
        // 15 frames after release the fade is past half but the rig has not moved yet.
        Assert.True(fade.currentAlpha > 0.5f && !line.gameObject.activeSelf && rig.position == Vector3.zero);
        Assert.Equal("OutsideDirt>OutsideDirt|Outside", Sounds());
        hand.rotation = Quaternion.Euler(10, 0, 0);
        Stick(R, 0, 1, 10);
        Assert.False(pointer.gameObject.activeSelf);
        Stick(R, 0, 0, 30);
        Near(new Vector3(0.3f, 0, 1.34f), rig.position);
    }

    [Fact]
    public void SmoothMovementFollowsSecondaryStickOnceSwitched()
    {
        Load("HaulTruck", vr: true);
        var rig = Find("Rig").transform;
        Set(Button.Start, L, true);
        Host.Step();
        Set(Button.Start, L, false);
        Press("VRMovementType");
        // After switching to smooth movement, the left stick forward for 60 frames moves about 1
        // m.
        Stick(L, 0, 1, 60);
        Near(new Vector3(0, 0, 1), rig.position, 0.05f);
        // Head pitch is ignored: turned to yaw 90 the rig moves along +x.
        Find("Head").transform.rotation = Quaternion.Euler(60, 90, 0);
        Stick(L, 0, 1, 60);
        Near(new Vector3(1, 0, 1), rig.position, 0.05f);
        Stick(L, 0, 0);
        Press("VRMovementType");
        var at = rig.position;
        Stick(L, 0, 1, 30);
        Assert.Equal(at, rig.position);
    }

    [Fact]
    public void SnapTurnTurns45OncePerFlick()
    {
        Load("HaulTruck", vr: true);
        var rig = Find("Rig").transform;
        float Yaw() => MathF.Round(rig.eulerAngles.y);
        // Each flick turns 45 only once; the stick must return to centre before the next.
        Stick(R, 1, 0, 10);
        Assert.Equal(45, Yaw());
        Stick(R, 0, 0);
        Stick(R, 1, 0);
        Assert.Equal(90, Yaw());
        Stick(R, 0, 0);
        Stick(R, -1, 0);
        Assert.Equal(45, Yaw());
        // Holding the left grip blocks turning.
        Set(Axis1D.PrimaryHandTrigger, L, 1);
        Stick(R, 0, 0);
        Stick(R, 1, 0);
        Assert.Equal(45, Yaw());
        Set(Axis1D.PrimaryHandTrigger, L, 0);
        Stick(R, 0, 0);
        Stick(R, 0, 1);
        Stick(R, 1, 0.6f);
        Assert.Equal(45, Yaw());
    }

    [Fact]
    public void VRTruckTeleportLocksRigInsideWithColliders()
    {
        Load("HaulTruck", vr: true);
        var rig = Find("Rig").transform;
        var body = Get<Rigidbody>("Rig");
        GameObject walls = Find("InsideColliders"), pointer = Find("TeleportPointer");
        Press("EnterTruckButton");
        Host.Step(60);
        // Inside, the rig is kinematic with the inside walls on, and the teleport pointer stays
        // off.
        Near(new Vector3(0, 2.5f, 4), rig.position);
        Assert.Equal(90, rig.eulerAngles.y, 1);
        Assert.Equal((true, true, "OutsideDirt>InsideTruck|Inside"), (body.isKinematic, walls.activeSelf, Sounds()));
        Stick(R, 0, 1, 30);
        Assert.False(pointer.activeSelf);
        Stick(R, 0, 0, 60);
        Near(new Vector3(0, 2.5f, 4), rig.position);

        Press("ExitTruckButton");
        Host.Step(60);
        Near(new Vector3(3, 0, 2), rig.position);
        Assert.Equal(180, rig.eulerAngles.y, 1);
        Assert.Equal((false, false, "InsideTruck>OutsideDirt|Outside"), (body.isKinematic, walls.activeSelf, Sounds()));
    }

    [Fact]
    public void VisionBlockDarkensNearGeometryAndClears()
    {
        Load("HaulTruck", vr: true);
        var head = Find("Head").transform;
        float A()
        {
            Host.Step(30);
            return MathF.Round(Get<MeshRenderer>("Head").material.color.a, 2);
        }
        Assert.Equal(0, A());
        // A head 5 cm above the rig darkens to 0.75; back at 1.7 it clears.
        head.localPosition = new Vector3(0, 0.05f, 0);
        Assert.Equal(0.75f, A());
        head.localPosition = new Vector3(0, 1.7f, 0);
        Assert.Equal(0, A());
    }

    [Fact]
    public void SteamVRMenuButtonAnswersByItsSetAndActionName()
    {
        Load("HaulTruck", vr: true);
        VRControls.instance.Set("vrEnvironment", VREnvironment.Valve);
        SteamVR_Actions.default_MenuButton.SetValue(SteamVR_Input_Sources.LeftHand, true);
        Host.Step(2);
        Assert.True(Find("MenuContainerVR").activeSelf);
    }
}
