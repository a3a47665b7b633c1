// The engine's scene files, rebuilt in code: when the stand-in loads MainMenu or HaulTruck, this
// creates their objects, sets their serialized fields and adds the UI buttons' persistent
// listeners, as the engine's scene loader would. Art and clips are blank placeholders.
using System;
using System.Collections.Generic;
using Obdeto;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.UI;
using Valve.VR;
using Valve.VR.InteractionSystem;

public static class Scenes
{
    /// <summary>
    /// Parent that Obj uses when none is given. Each Build replaces it, so objects of an earlier
    /// scene never receive new children.
    /// </summary>
    private static Transform root;

    /// <summary>Builds each scene when it is loaded.</summary>
    public static void Register() => UnityEngine.SceneManagement.SceneManager.sceneLoaded += (scene, mode) => Build(scene.name);

    /// <summary>
    /// Runs for every loaded scene. A name other than MainMenu or HaulTruck gets only the
    /// localization manager and an empty root.
    /// </summary>
    private static void Build(string scene)
    {
        // Made with new GameObject rather than Obj, so it sits at top level outside the scene root
        // and is active from the start.
        new GameObject("LocalizationManager").AddComponent<LocalizationManager>();
        var sceneRoot = new GameObject("Scene");
        // The root stays inactive while the tree is built. Awake and OnEnable of the components
        // below therefore wait until every field is set and the root is activated at the end.
        sceneRoot.SetActive(false);
        root = sceneRoot.transform;
        if (scene == "MainMenu") MainMenuScene();
        if (scene == "HaulTruck") HaulTruckScene();
        sceneRoot.SetActive(true);
    }

    private static void MainMenuScene()
    {
        SoundManager();
        var select = Obj("SelectType").AddComponent<SelectType>();
        // Credits gets a canvas that starts disabled. Both the touch menu and the VR credits
        // buttons are given this canvas.
        var credits = Ui("Credits");
        var creditsCanvas = credits.AddComponent<Canvas>();
        creditsCanvas.enabled = false;
        Label("CreditsText", credits, "_credits");
        // Parented to the scene root and hidden, it holds the HaulTruck path for the menu's
        // loadingScreen field.
        var loading = LoadingScreen("Scenes/HaulTruck");

        var touch = Ui("TouchMenu");
        touch.AddComponent<Canvas>();
        var language = Ui("LanguageContainer", touch);
        // Set takes a field name and a value and returns the same component, so one chained
        // statement fills MainMenu.
        touch.AddComponent<MainMenu>()
            .Set("haulTruckButton", UiButton("HaulTruckButton", touch, "_haulTruck"))
            .Set("languageButton", UiButton("LanguageButton", touch, "_language"))
            .Set("languageContainer", language)
            .Set("finnishButton", UiButton("FinnishButton", language, "_finnish"))
            .Set("englishButton", UiButton("EnglishButton", language, "_english"))
            .Set("exitButton", UiButton("ExitButton", touch, "_exit"))
            .Set("creditsButton", UiButton("CreditsButton", touch, "_credits"))
            .Set("creditsContainer", creditsCanvas)
            .Set("loadingScreen", loading);
        // Hidden only after its two language buttons have been made inside it.
        language.SetActive(false);

        var vr = Obj("VRMenu");
        // With truck false, the menu rig gets only the head, hands, pointer and input; teleporting
        // and turning are added only in the truck scene.
        VRRig(vr, false);
        var panel = Obj("VRPanel", vr, new Vector3(0, 1.5f, 2));
        panel.AddComponent<AudioSource>();
        // The language list sits 0.5 below the panel. The panel's own buttons are spaced 0.5 apart
        // on x, from -0.75 to 0.75.
        var vrLanguage = Obj("VRLanguageList", panel, new Vector3(0, -0.5f, 0));
        VrButton<MainMenuSceneSelection>("VRHaulTruckButton", panel, new Vector3(-0.75f, 0, 0), "_haulTruck");
        VrButton<MainMenuShowPanel>("VRLanguageButton", panel, new Vector3(-0.25f, 0, 0), "_language").Set("panel", vrLanguage);
        VrButton<MainMenuLanguageButton>("VRFinnishButton", vrLanguage, new Vector3(-0.25f, 0, 0), "_finnish")
            .Set("languageContainer", vrLanguage).Set("language", MainMenuLanguageButton.Language.fi);
        VrButton<MainMenuLanguageButton>("VREnglishButton", vrLanguage, new Vector3(0.25f, 0, 0), "_english")
            .Set("languageContainer", vrLanguage).Set("language", MainMenuLanguageButton.Language.en);
        VrButton<MainMenuShowCredits>("VRCreditsButton", panel, new Vector3(0.25f, 0, 0), "_credits")
            .Set("creditsCanvas", creditsCanvas).Set("languageContainer", vrLanguage);
        VrButton<CreditsClose>("VRCreditsClose", panel, new Vector3(0.25f, 0.5f, 0), "_close").Set("creditsCanvas", creditsCanvas);
        VrButton<MainMenuExitGame>("VRExitButton", panel, new Vector3(0.75f, 0, 0), "_exit");
        vrLanguage.SetActive(false);
        // Set last, once both the VR and the touch trees exist.
        select.Set("typeVR", vr).Set("type2d", touch);
    }

    private static void HaulTruckScene()
    {
        // The returned manager is kept so the teleport sound can be assigned to its public field
        // below.
        var sounds = SoundManager();
        var teleportSound = Obj("TeleportSound", sounds.gameObject).AddComponent<TeleportSound>();
        // Two sources, one for the place left and one for the place reached. The clips are listed
        // in the same order as the TeleportLocationSound names used by the teleport buttons.
        teleportSound.Set("fromSource", teleportSound.gameObject.AddComponent<AudioSource>())
            .Set("toSource", teleportSound.gameObject.AddComponent<AudioSource>())
            .Set("locationClips", new[] { new AudioClip("OutsideDirt"), new AudioClip("InsideTruck") });
        sounds.teleportSound = teleportSound;
        var mixer = new AudioMixer { name = "Ambience" };
        var ambience = Obj("Ambience");
        // Both snapshots belong to the one Ambience mixer, and SetSceneSnapshot starts the scene
        // with the outside one.
        ambience.AddComponent<SnapshotTransition>()
            .Set("outsideSnapshot", new AudioMixerSnapshot(mixer, "Outside"))
            .Set("insideSnapshot", new AudioMixerSnapshot(mixer, "Inside"));
        ambience.AddComponent<SetSceneSnapshot>().Set("ambienceType", AmbienceType.outside);
        var select = Obj("SelectType").AddComponent<SelectType>();
        Obj("LightSystem").AddComponent<LightSystem>();
        // The box is centred 0.5 below the origin with a height of 1, so its top face lies at y =
        // 0 and spans 100 by 100.
        Obj("Ground", null, new Vector3(0, -0.5f, 0)).AddComponent<BoxCollider>().size = new Vector3(100, 1, 100);
        // The 40 by 40 bounds centred on the origin cover x and z from -20 to 20.
        NavMesh.AddArea(new Bounds(Vector3.zero, new Vector3(40, 0, 40)));

        // Each asset is named after its type, for example CoolantTemperature. Row builds object
        // names from that name, and Program clicks buttons by it. The equipment asset gets a work
        // card row but no object in the truck.
        var coolantSO = Deviation(DeviationType.CoolantTemperature, InspectedObject.Truck, "_coolantTemperature");
        var blinkersSO = Deviation(DeviationType.Blinkers, InspectedObject.Truck, "_blinkers");
        var equipmentSO = Deviation(DeviationType.Equipment, InspectedObject.Miner, "_equipment");

        // Start runs in creation order: the gauges before GameManager picks, the blinkers after.
        var truck = Obj("Truck");
        // GameManager receives this object as deviationsParentObject. The coolant gauge and the
        // blinkers are created as its children.
        var deviations = Obj("Deviations", truck);
        var gauge = Obj("TemperatureGauge", truck, new Vector3(-2, 1.8f, 5));
        gauge.AddComponent<VehicleTemperature>().Set("tempPointer", Obj("Needle", gauge)).Set("warmRot", new Vector3(0, 0, -60));
        var coolant = Obj("CoolantGauge", deviations, new Vector3(-2, 2.2f, 5));
        Image warmLevel = Ui("LiquidLevelWarm", coolant).AddComponent<Image>(), coldLevel = Ui("LiquidLevelCold", coolant).AddComponent<Image>();
        // Both levels start at 0.5, inside the 0.35 to 0.65 band that Program counts as normal.
        warmLevel.fillAmount = coldLevel.fillAmount = 0.5f;
        coolant.AddComponent<LiquidTempDeviation>().Set("deviationSO", coolantSO).Set("liquidLevelWarm", warmLevel).Set("liquidLevelCold", coldLevel);
        Label("CoolantUnit", coolant, "_temperatureUnit");
        var manager = Obj("GameManager");
        manager.AddComponent<GameManager>().Set("deviationsParentObject", deviations);
        manager.AddComponent<DeviationPicker>().Set("maxDeviations", 3);
        manager.AddComponent<DeviationAnswerChecker>();
        var blinkers = Obj("Blinkers", deviations, new Vector3(0, 1, 6));
        blinkers.AddComponent<Blinkers>().Set("blinkerL", Obj("BlinkerL", blinkers)).Set("blinkerR", Obj("BlinkerR", blinkers))
            .Set("audioLeft", blinkers.AddComponent<AudioSource>()).Set("audioRight", blinkers.AddComponent<AudioSource>())
            .Set("blinkerClipA", new AudioClip("BlinkerTick")).Set("blinkerClipB", new AudioClip("BlinkerTock"));
        blinkers.AddComponent<DeviationInvisible>().Set("deviationSO", blinkersSO);

        // TruckButton adds the press sound and the collider. PowerHum is a separate child source,
        // given as powerOnSound.
        var power = TruckButton<PowerButton>("PowerButton", truck, new Vector3(-1, 1.5f, 5));
        var hum = Obj("PowerHum", power.gameObject).AddComponent<AudioSource>();
        hum.clip = new AudioClip("PowerHum");
        power.Set("powerOnSound", hum);
        ToggleSound("PowerToggleSound", power.gameObject, "PowerOn", "PowerOff");
        var headlights = Obj("Headlights", truck, new Vector3(0, 1, 7));
        // Headlights receives this same MeshRenderer as mr, along with the HeadlightBeams child as
        // lights.
        headlights.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Truck/Headlight"));
        headlights.AddComponent<Headlights>().Set("lights", Obj("HeadlightBeams", headlights)).Set("mr", headlights.GetComponent<MeshRenderer>());
        TruckButton<BlinkerButton>("BlinkerButton", truck, new Vector3(0, 1.5f, 5));
        var workLight = Obj("WorkLight", truck, new Vector3(1, 3, 6));
        // ToggleButton takes its targets as a list, which here holds only the work light.
        var workLightSwitch = TruckButton<ToggleButton>("WorkLightSwitch", truck, new Vector3(1, 1.5f, 5)).Set("obj", new List<GameObject> { workLight });
        ToggleSound("WorkLightToggleSound", workLightSwitch.gameObject, "SwitchOn", "SwitchOff");
        TruckButton<Hatch>("Hatch", truck, new Vector3(2, 1, 5)).Set("openAngle", new Vector3(0, 0, 90));
        // One name label per part, at x = -1 for the cab and x = 1 for the engine. Each label has
        // a hidden panel that is handed to NamePanel.
        foreach (string part in new[] { "Cab", "Engine" })
        {
            var label = Obj("NameLabel" + part, truck, new Vector3(part == "Cab" ? -1 : 1, 3, 6));
            var panel = Obj(part + "NamePanel", label);
            panel.SetActive(false);
            label.AddComponent<NamePanel>().Set("panel", panel);
        }

        // Inside stands in the cab facing +x, and outside stands beside the truck facing -z. Both
        // teleport buttons receive the same pair.
        var inside = Obj("InsidePoint", truck, new Vector3(0, 2.5f, 4));
        inside.transform.rotation = Quaternion.Euler(0, 90, 0);
        var outside = Obj("OutsidePoint", truck, new Vector3(3, 0, 2));
        outside.transform.rotation = Quaternion.Euler(0, 180, 0);
        var insideColliders = Obj("InsideColliders", truck, new Vector3(0, 2.5f, 4.6f));
        insideColliders.AddComponent<BoxCollider>().size = new Vector3(1, 1, 0.2f);
        // The cab colliders start inactive, and both teleport buttons share them.
        insideColliders.SetActive(false);
        // A null key skips the label, so neither teleport button gets one. Of the two, only the
        // enter button sets lockMovement.
        var enter = VrButton<TeleportTruck>("EnterTruckButton", truck, new Vector3(2.5f, 1.5f, 3), null);
        enter.Set("transformInside", inside.transform).Set("transformOutside", outside.transform).Set("type", TeleportTruck.buttonType.inside)
            .Set("lockMovement", true).Set("colliders", insideColliders).Set("ambienceType", AmbienceType.inside)
            .Set("teleportFromLocationSound", TeleportLocationSound.outsideDirt).Set("teleportToLocationSound", TeleportLocationSound.insideTruck);
        var exit = VrButton<TeleportTruck>("ExitTruckButton", truck, new Vector3(0.5f, 2.5f, 4.4f), null);
        exit.Set("transformInside", inside.transform).Set("transformOutside", outside.transform).Set("type", TeleportTruck.buttonType.outside)
            .Set("colliders", insideColliders).Set("ambienceType", AmbienceType.outside)
            .Set("teleportFromLocationSound", TeleportLocationSound.insideTruck).Set("teleportToLocationSound", TeleportLocationSound.outsideDirt);
        // Returns the panel rather than the canvas, so each UI button below is made inside the
        // panel that TeleportPanel holds.
        GameObject TeleportSign(string name, Vector3 position)
        {
            var canvas = Obj(name + "TeleportCanvas", truck, position);
            var panel = Obj(name + "TeleportPanel", canvas);
            canvas.AddComponent<TeleportPanel>().Set("canvas", canvas).Set("panel", panel);
            return panel;
        }
        // The enter sign stands outside by the truck, the exit sign in the cab; each is over 4 m from the other side.
        UiButton("EnterTruck", TeleportSign("Enter", new Vector3(4, 1.5f, 1.5f)), "_enterTruck", enter.TeleportInside);
        UiButton("ExitTruck", TeleportSign("Exit", new Vector3(-0.6f, 2.6f, 4.6f)), "_exitTruck", exit.TeleportOutside);
        // The miner stands 10 m ahead on z, and the touch rig places its inspect view at the
        // miner's position.
        var miner = Obj("Miner", null, new Vector3(0, 0, 10));

        // Both rigs get the same three rows. VRTablet and VRMenus look up Rig and VRRig by name,
        // so they must run after VRRig.
        var touch = TouchRig(miner, coolantSO, blinkersSO, equipmentSO);
        var vr = Obj("VRRig");
        VRRig(vr, true);
        VRTablet(coolantSO, blinkersSO, equipmentSO);
        VRMenus();
        select.Set("typeVR", vr).Set("type2d", touch);
    }

    /// <summary>
    /// Builds the 2D player, its controls and its views, and returns the rig root that SelectType
    /// receives as type2d.
    /// </summary>
    private static GameObject TouchRig(GameObject miner, params DeviationSO[] rows)
    {
        var rig = Obj("TouchRig");
        var player = Obj("Player", rig);
        // The camera is 1.85 m up. Program projects its touches through this camera by the name
        // PlayerCamera.
        var camera = Obj("PlayerCamera", player, new Vector3(0, 1.85f, 0)).AddComponent<Camera>();
        camera.tag = "MainCamera";
        player.AddComponent<Rigidbody>();
        var body = player.AddComponent<CapsuleCollider>();
        body.radius = 0.3f;
        var movement = player.AddComponent<JoystickMovement>();
        player.AddComponent<MovementSound>().Set("audioSource", player.AddComponent<AudioSource>())
            .Set("footstepClips", new[] { new AudioClip("Step1"), new AudioClip("Step2") });
        var crouch = player.AddComponent<Crouch>().Set("collider", body).Set("camera", camera)
            .Set("crouchDown", Sound("CrouchDownSound", player)).Set("crouchUp", Sound("CrouchUpSound", player));
        Obj("CameraFocus", rig).AddComponent<CameraFocus>();

        var canvas = Ui("Canvas2D", rig);
        canvas.AddComponent<Canvas>();
        var joysticks = Ui("Joysticks", canvas);
        // Made before the sticks because each joystick is given the crouch button's transform.
        var crouchButton = UiButton("CrouchButton", joysticks, "_crouch", crouch.ToggleCrouch);
        // Place sets the world position from x and y with z at 0, plus a square size. This gives a
        // 150 by 150 button at x 1820, y 540.
        Place(crouchButton, 1820, 540, 150);
        // Each stick is a 300 by 300 container at y = 250 with a Knob child. The left stick
        // becomes joystickMove and the right one joystickLook.
        Joystick Stick(string name, float x, bool left)
        {
            var container = Place(Ui(name, joysticks), x, 250, 300);
            return container.AddComponent<Joystick>().Set("container", container.transform).Set("joystick", Ui(name + "Knob", container).transform)
                .Set("crouchButton", crouchButton.transform).Set("playerCamera", camera).Set("isOnLeftSide", left);
        }
        var move = Stick("JoystickLeft", 250, true);
        var look = Stick("JoystickRight", 1670, false);
        movement.Set("playerCamera", camera).Set("joystickMove", move).Set("joystickLook", look);

        var tablet = Tablet2D(canvas, rows);
        // The work card and menu buttons only set IsVisible to true. Closing goes through buttons
        // inside each view.
        var tabletButton = Place(UiButton("TabletButton", canvas, "_workCard", () => tablet.IsVisible = true), 1820, 980, 150);
        var menu = Ui("IngameMenu", canvas).AddComponent<IngameMenu2D>();
        var menuButton = Place(UiButton("MenuButton", canvas, "_menu", () => menu.IsVisible = true), 100, 980, 150);
        var container = Ui("MenuContainer", menu.gameObject);
        UiButton("MenuCloseButton", container, "_continue", () => menu.IsVisible = false);
        UiButton("ReturnButton", container, "_backToMenu", menu.ReturnToMenu);
        UiButton("RestartButton", container, "_restart", menu.RestartScene);
        UiButton("NamePanelsButton", container, "_showNamePanels", menu.ShowNamePanels);
        // NamePanelsButtonLabel exists because UiButton names its label after the button, so this
        // lookup must follow that button's creation.
        menu.Set("containerPos", container.transform).Set("namePanelButtonText", Host.Get<Text>("NamePanelsButtonLabel"))
            .Set("loadingScreen", LoadingScreen("Scenes/MainMenu", canvas));
        // TabletContainer was made by Tablet2D above, so the lookup finds it. The list holds every
        // on-screen control plus the tablet.
        Obj("UICheck", rig).AddComponent<UICheck>().Set("uiRects", new List<RectTransform>
        {
            (RectTransform)move.transform, (RectTransform)look.transform, (RectTransform)crouchButton.transform,
            (RectTransform)tabletButton.transform, (RectTransform)menuButton.transform, (RectTransform)Host.Find("TabletContainer").transform,
        });

        // The inspect camera stands 2 m to the miner's -x side and 1 m up. It is turned 90 degrees
        // about y, so it looks along +x at the miner.
        var inspect = Obj("InspectView", rig, miner.transform.position);
        var inspectCamera = Obj("InspectCamera", inspect, new Vector3(-2, 1, 0)).AddComponent<Camera>();
        inspectCamera.tag = "MainCamera";
        inspectCamera.transform.rotation = Quaternion.Euler(0, 90, 0);
        var player2d = inspect.AddComponent<InspectPlayer2d>();
        // Continue calls SetGameObjectsActived(true). Its button lives on InspectCanvas inside the
        // inspect view.
        var next = UiButton("ContinueButton", Ui("InspectCanvas", inspect), "_continue", () => player2d.SetGameObjectsActived(true));
        player2d.Set("character", miner).Set("camera", inspectCamera).Set("joysticks", joysticks)
            .Set("playerCamera", camera.gameObject).Set("continueButton", next);
        return rig;
    }

    /// <summary>
    /// The tablet object and its container are both 1000 by 1000 squares placed at 960, 540.
    /// </summary>
    private static Tablet2D Tablet2D(GameObject canvas, DeviationSO[] rows)
    {
        var go = Place(Ui("Tablet2D", canvas), 960, 540, 1000);
        go.AddComponent<AudioSource>();
        var tablet = go.AddComponent<Tablet2D>();
        var container = Place(Ui("TabletContainer", go), 960, 540, 1000);
        UiButton("TabletCloseButton", container, "_close", () => tablet.IsVisible = false);
        var workCard = Ui("WorkCard", container);
        var objects = new List<TabletObject>();
        foreach (DeviationSO so in rows)
            objects.Add(Row(workCard, so, false, (row, name) => UiButton(name, row.gameObject, "_details", () => tablet.ShowSummaryPanel(row))));
        var donePanel = Ui("DonePanel", workCard);
        var backPanel = Ui("BackToMenuPanel", workCard);
        backPanel.SetActive(false);
        // The dialogue and the answer panel are built inside the container, so the answer panel is
        // named TabletContainerAnswerPanel.
        var dialogue = Dialogue(container, false);
        var answer = AnswerPanel(container);
        answer.gameObject.AddComponent<Tablet2DHideAnswer>();
        UiButton("AnswerCloseButton", answer.gameObject, "_close", answer.GetComponent<Tablet2DHideAnswer>().HideObject);
        // DoneButton and NextButton get no listener here; the tablet receives them as doneButton
        // and continueButton.
        tablet.Set("uiContainer", container.transform)
            .Set("doneButton", UiButton("DoneButton", donePanel, "_done"))
            .Set("continueButton", UiButton("NextButton", backPanel, "_next"));
        SetTablet(tablet, workCard, dialogue, objects, donePanel, backPanel, answer);
        return tablet;
    }

    private static void VRTablet(params DeviationSO[] rows)
    {
        // Looks up Rig by name, so VRRig must have run first. The tablet is placed under that rig.
        var go = Obj("TabletVR", Host.Find("Rig"));
        var tablet = go.AddComponent<TabletVR>();
        var model = Obj("TabletModel", go, new Vector3(0, 0.2f, 0.2f));
        model.AddComponent<AudioSource>();
        var workCard = Obj("VRWorkCard", model);
        var objects = new List<TabletObject>();
        for (int i = 0; i < rows.Length; i++)
        {
            // Each details button is a TabletAnswer placed 0.45 left of its row and told which row
            // it belongs to.
            var row = Row(workCard, rows[i], true, (r, name) => VrButton<TabletAnswer>(name, r.gameObject, new Vector3(-0.45f, 0, 0), "_details").Set("tabletObject", r));
            // Rows stack downward 0.15 apart: i = 0, 1 and 2 give y = 0.3, 0.15 and 0.
            row.transform.localPosition = new Vector3(0, 0.3f - 0.15f * i, 0);
            objects.Add(row);
        }
        var donePanel = Obj("VRDonePanel", workCard);
        var backPanel = Obj("VRBackToMenuPanel", workCard);
        backPanel.SetActive(false);
        VrButton<TabletDone>("VRDoneButton", donePanel, new Vector3(0, -0.2f, 0), "_done").Set("tablet", tablet);
        var dialogue = Dialogue(model, true);
        // The next button receives both the dialogue canvas and the work card canvas.
        VrButton<TabletContinue>("VRNextButton", backPanel, new Vector3(0, -0.2f, 0), "_next").Set("dialogueCanvas", dialogue).Set("tabletCanvas", workCard);
        var answer = AnswerPanel(model);
        // The answer panel sits 0.5 to the right of the tablet model.
        answer.transform.localPosition = new Vector3(0.5f, 0, 0);
        VrButton<TabletClosePanel>("VRAnswerCloseButton", answer.gameObject, Vector3.zero, "_close").Set("panel", answer.gameObject);
        tablet.Set("tabletModel", model);
        SetTablet(tablet, workCard, dialogue, objects, donePanel, backPanel, answer);
    }

    /// <summary>
    /// Sets the fields both tablets share. Each call makes its own Scrollbar under that tablet's
    /// object.
    /// </summary>
    private static void SetTablet(Tablet tablet, GameObject workCard, GameObject dialogue, List<TabletObject> rows, GameObject done, GameObject back, AnswerDetailPanel answer)
    {
        tablet.Set("workCardCanvas", workCard).Set("dialogueCanvas", dialogue).Set("tabletObjects", rows)
            .Set("doneButtonPanel", done).Set("backToMenuPanel", back)
            .Set("verticalScrollBar", Ui("Scrollbar", tablet.gameObject).AddComponent<Scrollbar>()).Set("summaryPanel", answer);
    }

    /// <summary>A work card row with its ok and not-ok buttons (in VR with colliders, pressed through VRPointer) and its details button, hidden until checked.</summary>
    private static TabletObject Row(GameObject workCard, DeviationSO so, bool vr, Func<TabletObject, string, Component> details)
    {
        // VR rows are prefixed, so the 2D CoolantTemperature objects and the VR
        // VRCoolantTemperature objects never share a name.
        string name = (vr ? "VR" : "") + so.name;
        var row = Ui(name + "Row", workCard);
        // The key is the name with its first letter lowered: CoolantTemperature gives
        // _coolantTemperature.
        Label(name + "Label", row, "_" + char.ToLower(so.name[0]) + so.name.Substring(1));
        var right = Obj(name + "RightMark", row);
        var wrong = Obj(name + "WrongMark", row);
        // Both marks start hidden. Program reads which one is active after Done.
        right.SetActive(false);
        wrong.SetActive(false);
        // Both variants use TabletOption2D; the ok and not-ok buttons call its SetOk and SetNotOk.
        var option = row.AddComponent<TabletOption2D>();
        var ok = UiButton(name + "OkButton", row, "_correct", option.SetOk);
        var notOk = UiButton(name + "NotOkButton", row, "_incorrect", option.SetNotOk);
        // In VR the two buttons move right of the label, to x 0.15 and 0.45, and get colliders.
        if (vr)
        {
            ok.transform.localPosition = new Vector3(0.15f, 0, 0);
            notOk.transform.localPosition = new Vector3(0.45f, 0, 0);
            Collider(ok.gameObject);
            Collider(notOk.gameObject);
        }
        var tabletObject = row.AddComponent<TabletObject>().Set("deviationSO", so).Set("rightMark", right).Set("wrongMark", wrong);
        // The caller's factory runs after the TabletObject exists, so the details button can refer
        // to it. Its name ends in InfoButton.
        var button = details(tabletObject, name + "InfoButton").gameObject;
        button.SetActive(false);
        return tabletObject.Set("detailsButton", button);
    }

    private static AnswerDetailPanel AnswerPanel(GameObject parent)
    {
        // Names come from the parent: TabletContainer gives TabletContainerAnswerPanel, with texts
        // TabletContainerAnswerPanelAnswer and TabletContainerAnswerPanelDetail. The panel is
        // hidden on creation.
        var panel = Ui(parent.name + "AnswerPanel", parent);
        var answer = panel.AddComponent<AnswerDetailPanel>()
            .Set("answerText", Ui(panel.name + "Answer", panel).AddComponent<Text>())
            .Set("detailText", Ui(panel.name + "Detail", panel).AddComponent<Text>());
        panel.SetActive(false);
        return answer;
    }

    /// <summary>The dialogue view; its buttons are VR buttons, and in 2D UI buttons select them.</summary>
    private static GameObject Dialogue(GameObject parent, bool vr)
    {
        string prefix = vr ? "VR" : "";
        var dialogue = Obj(prefix + "Dialogue", parent);
        // Deactivates and returns its argument, so hiding fits inline.
        GameObject Hidden(GameObject go) { go.SetActive(false); return go; }
        var message = Hidden(Label(prefix + "PlayerMessage", dialogue, "_messageToSupervisor").gameObject);
        var reply = Hidden(Label(prefix + "SupervisorReply", dialogue, "_supervisorReply").gameObject);
        // The send button sits 0.2 below the dialogue's origin and the done button 0.4 below.
        var send = VrButton<TabletDialogueSendMessage>(prefix + "SendButton", dialogue, new Vector3(0, -0.2f, 0), "_send");
        var done = VrButton<TabletDialogueDone>(prefix + "DialogueDoneButton", dialogue, new Vector3(0, -0.4f, 0), "_done");
        if (!vr)
        {
            // In 2D, a UI Button on the same object calls the VR button's Select.
            send.gameObject.AddComponent<Button>().onClick.AddListener(send.Select);
            done.gameObject.AddComponent<Button>().onClick.AddListener(done.Select);
        }
        // The TabletDialogue on the dialogue object holds both messages and both buttons. The done
        // button is hidden while the send button stays active.
        send.Set("sendSound", Sound(prefix + "SendSound", dialogue))
            .Set("tabletDialogue", dialogue.AddComponent<TabletDialogue>().Set("playerMessage", message).Set("supervisorReply", reply)
                .Set("doneButton", Hidden(done.gameObject)).Set("sendButton", send.gameObject));
        return Hidden(dialogue);
    }

    /// <summary>
    /// Builds a VR rig named Rig under type. truck is false for the main menu and true in the haul
    /// truck, where teleporting, turning and vision blocking are added.
    /// </summary>
    private static void VRRig(GameObject type, bool truck)
    {
        // Both scenes use the name Rig, and VRTablet looks it up by that name.
        var rig = Obj("Rig", type);
        var head = Obj("Head", rig, new Vector3(0, 1.7f, 0));
        head.AddComponent<Camera>().tag = "MainCamera";
        head.AddComponent<OVRScreenFade>();
        var left = Obj("ControllerL", rig, new Vector3(-0.3f, 1.2f, 0.3f));
        var right = Obj("ControllerR", rig, new Vector3(0.3f, 1.2f, 0.3f));
        var leftHand = left.AddComponent<Hand>();
        var rightHand = right.AddComponent<Hand>();
        // Both hands share one grab action.
        leftHand.grabGripAction = rightHand.grabGripAction = SteamVR_Actions.default_GrabGrip;
        rig.AddComponent<VRPointer>();
        // VRInput is parented to the scene root, not to type.
        Obj("VRInput").AddComponent<VRControls>().Set("vrEnvironment", VREnvironment.Oculus)
            .Set("controllerL", left).Set("controllerR", right).Set("leftHand", leftHand).Set("rightHand", rightHand);
        if (!truck) return;

        // The head gets a 0.2 m trigger cube.
        var headTrigger = head.AddComponent<BoxCollider>();
        headTrigger.size = new Vector3(0.2f, 0.2f, 0.2f);
        headTrigger.isTrigger = true;
        head.AddComponent<VisionBlock>().fadeColor = Color.black;
        rig.AddComponent<Rigidbody>();
        var pointer = Obj("TeleportPointer", type);
        Obj("PointerMesh", pointer).AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Teleport/Pointer"));
        Obj("TeleportLine", type).AddComponent<TeleportLine>();
        // Set returns the Locomotion, so vREnvironment is assigned on it directly.
        rig.AddComponent<Locomotion>().Set("vrCamera", head.GetComponent<Camera>()).Set("_teleportPointer", pointer).vREnvironment = VREnvironment.Oculus;
        rig.AddComponent<SnapTurn>();
    }

    private static void VRMenus()
    {
        // Looks up VRRig by name, so this must follow the Obj call that created it.
        var type = Host.Find("VRRig");
        var menu = Obj("IngameVR", type, new Vector3(0, 1.5f, 2));
        menu.AddComponent<Canvas>();
        var container = Obj("MenuContainerVR", menu);
        container.AddComponent<AudioSource>();
        menu.AddComponent<IngameVR>().Set("menuContainer", container).Set("hmd", Host.Find("Head"));
        // Six buttons spaced 0.3 apart, from -0.75 to 0.75.
        VrButton<IngameVR_Close>("VRMenuClose", container, new Vector3(-0.75f, 0, 0), "_continue");
        VrButton<IngameVR_Flip>("VRFlipHands", container, new Vector3(-0.45f, 0, 0), "_switchHands");
        VrButton<IngameVR_Menu>("VRMainMenu", container, new Vector3(-0.15f, 0, 0), "_backToMenu");
        VrButton<IngameVR_Restart>("VRRestart", container, new Vector3(0.15f, 0, 0), "_restart");
        var names = VrButton<InGameVR_NamePanels>("VRNamePanels", container, new Vector3(0.45f, 0, 0), "_showNamePanels");
        // The lookup works because VrButton named the label VRNamePanelsLabel.
        names.Set("buttonText", Host.Get<Text>("VRNamePanelsLabel"));
        VrButton<ChangeMovementType>("VRMovementType", container, new Vector3(0.75f, 0, 0), "_movementType");

        var info = Obj("GameInfoCanvas", type, new Vector3(0, 1.5f, 1.5f));
        Label("GameInfoText", info, "_gameInfo");
        // Both canvases stand 1.5 m ahead. The continue canvas starts hidden, and the info close
        // button is given both canvases.
        var next = Obj("ContinueCanvas", type, new Vector3(0, 1.5f, 1.5f));
        VrButton<GameInfoVR_Close>("VRGameInfoClose", info, new Vector3(0, -0.3f, 0), "_continue").Set("gameInfoCanvas", info).Set("continueCanvas", next);
        VrButton<FinishInspectVR>("VRFinishInspect", next, new Vector3(0, -0.3f, 0), "_continue").Set("continueCanvas", next);
        next.SetActive(false);
    }

    /// <summary>
    /// The manager gets its own source and three clips. It is returned so HaulTruck can attach the
    /// teleport sound to it.
    /// </summary>
    private static UISoundManager SoundManager()
    {
        var go = Obj("UISoundManager");
        return go.AddComponent<UISoundManager>().Set("audioSource", go.AddComponent<AudioSource>())
            .Set("buttonClickClip", new AudioClip("ButtonClick")).Set("menuOpenClip", new AudioClip("MenuOpen")).Set("menuCloseClip", new AudioClip("MenuClose"));
    }

    /// <summary>
    /// A null parent puts the screen under the scene root, and it is hidden on creation.
    /// </summary>
    private static GameObject LoadingScreen(string scenePath, GameObject parent = null)
    {
        var loading = Ui("LoadingScreen", parent);
        loading.AddComponent<LoadingScreen>().Set("scenePath", scenePath);
        Label("LoadingText", loading, "_loading");
        loading.SetActive(false);
        return loading;
    }

    /// <summary>
    /// Both keys derive from one base: _blinkers gives _blinkersDeviation and _blinkersOk.
    /// </summary>
    private static DeviationSO Deviation(DeviationType type, InspectedObject inspected, string key)
    {
        var so = ScriptableObject.CreateInstance<DeviationSO>().Set("deviationType", type).Set("inspectedObject", inspected)
            .Set("deviationInfoKey", key + "Deviation").Set("noDeviationInfoKey", key + "Ok");
        so.name = type.ToString();
        return so;
    }

    /// <summary>
    /// Uses BrakePedalSound with one clip for on and one for off.
    /// </summary>
    private static void ToggleSound(string name, GameObject parent, string on, string off)
    {
        var go = Obj(name, parent);
        go.AddComponent<AudioSource>();
        go.AddComponent<BrakePedalSound>().Set("onClips", new[] { new AudioClip(on) }).Set("offClips", new[] { new AudioClip(off) });
    }

    /// <summary>
    /// The press sound and the collider are added before T.
    /// </summary>
    private static T TruckButton<T>(string name, GameObject parent, Vector3 position) where T : Button3D
    {
        var go = Obj(name, parent, position);
        go.AddComponent<AudioSource>().clip = new AudioClip("ButtonPress");
        Collider(go);
        return go.AddComponent<T>();
    }

    /// <summary>
    /// A null key skips the label. Otherwise the label is named after the button plus Label.
    /// </summary>
    private static T VrButton<T>(string name, GameObject parent, Vector3 position, string key) where T : VRButton
    {
        var go = Obj(name, parent, position);
        Collider(go);
        if (key != null) Label(name + "Label", go, key);
        return go.AddComponent<T>();
    }

    /// <summary>
    /// Every pressable truck or VR button gets the same 0.25 by 0.1 by 0.05 box.
    /// </summary>
    private static void Collider(GameObject go) => go.AddComponent<BoxCollider>().size = new Vector3(0.25f, 0.1f, 0.05f);

    /// <summary>
    /// Two clips named after the object: CrouchDownSound gives CrouchDownSound1 and
    /// CrouchDownSound2.
    /// </summary>
    private static SoundEffect Sound(string name, GameObject parent)
    {
        var go = Obj(name, parent);
        go.AddComponent<AudioSource>();
        return go.AddComponent<SoundEffect>().Set("clips", new[] { new AudioClip(name + "1"), new AudioClip(name + "2") });
    }

    /// <summary>
    /// The listener is optional. The label is named after the button, and lookups elsewhere by name
    /// rely on this.
    /// </summary>
    private static Button UiButton(string name, GameObject parent, string key, UnityAction onClick = null)
    {
        var go = Ui(name, parent);
        var button = go.AddComponent<Button>();
        if (onClick != null) button.onClick.AddListener(onClick);
        Label(name + "Label", go, key);
        return button;
    }

    /// <summary>
    /// LocalizedText carries the key for the new Text.
    /// </summary>
    private static Text Label(string name, GameObject parent, string key)
    {
        var go = Ui(name, parent);
        var text = go.AddComponent<Text>();
        go.AddComponent<LocalizedText>().Key = key;
        return text;
    }

    /// <summary>
    /// The generic overload returns the component so calls can be chained.
    /// </summary>
    private static T Place<T>(T ui, float x, float y, float size) where T : Component
    {
        Place(ui.gameObject, x, y, size);
        return ui;
    }

    /// <summary>
    /// Sets a world position with z = 0 and a square sizeDelta. The cast throws
    /// InvalidCastException unless the object has a RectTransform, so only objects made by Ui can
    /// be placed.
    /// </summary>
    private static GameObject Place(GameObject ui, float x, float y, float size)
    {
        ui.transform.position = new Vector3(x, y, 0);
        ((RectTransform)ui.transform).sizeDelta = new Vector2(size, size);
        return ui;
    }

    /// <summary>
    /// Passing RectTransform to the GameObject constructor gives the object a RectTransform in
    /// place of a plain Transform.
    /// </summary>
    private static GameObject Ui(string name, GameObject parent = null) => Obj(name, parent, default, typeof(RectTransform));

    private static GameObject Obj(string name, GameObject parent = null, Vector3 position = default, params Type[] types)
    {
        var go = new GameObject(name, types);
        // Unity's bool test also treats a destroyed parent as null, which falls back to the scene
        // root.
        go.transform.SetParent(parent ? parent.transform : root);
        go.transform.localPosition = position;
        return go;
    }
}
