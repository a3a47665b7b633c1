using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
    static string Scene => SceneManager.GetActiveScene().name;

    static void Labels(string name, string text)
    {
        Assert.Equal(text, Text(name));
        // Beyond the named label, every LocalizedText under Scene must show its key's text in the
        // current language.
        Assert.All(Find("Scene").GetComponentsInChildren<LocalizedText>(),
            l => Assert.Equal(LocalizationManager.Instance.GetLocalization(l.Key), l.GetComponent<Text>().text));
    }

    static void Quits(Action act)
    {
        bool quit = false;
        // Quit only raises quitting here, so the handler stands for the exit.
        Application.quitting += () => quit = true;
        act();
        Assert.True(quit);
    }

    /// <summary>
    /// Pressed for one frame and released the next, so the menu sees a single press edge.
    /// </summary>
    static void MenuButton()
    {
        OVRInput.Set(OVRInput.Button.Start, OVRInput.Controller.RTouch, true);
        Host.Step();
        OVRInput.Set(OVRInput.Button.Start, OVRInput.Controller.RTouch, false);
        Host.Step();
    }

    [Fact]
    public void TouchMainMenu()
    {
        Load("MainMenu");
        GameObject list = Find("LanguageContainer");
        Click("LanguageButton");
        bool open = list.activeSelf;
        Click("LanguageButton");
        Assert.Equal((true, false), (open, list.activeSelf));
        Click("LanguageButton");
        Click("EnglishButton");
        Assert.False(list.activeSelf);
        Labels("HaulTruckButtonLabel", "Haul truck");
        Click("LanguageButton");
        Click("FinnishButton");
        Labels("HaulTruckButtonLabel", "Kaivosauto");

        Canvas credits = Get<Canvas>("Credits");
        Click("CreditsButton");
        bool shown = credits.enabled;
        Click("CreditsButton");
        Assert.Equal((true, false), (shown, credits.enabled));
        Quits(() => Click("ExitButton"));

        Get<Button>("HaulTruckButton").onClick.Invoke();
        // The load waits for the end of the frame, so the loading screen shows while the name is
        // still MainMenu.
        Assert.Equal((true, "MainMenu"), (Find("LoadingScreen").activeSelf, Scene));
        Host.Step();
        Assert.Equal("HaulTruck", Scene);
        Assert.NotNull(Find("GameManager"));
    }

    [Fact]
    public void VrMainMenu()
    {
        Load("MainMenu", vr: true);
        GameObject list = Find("VRLanguageList");
        Press("VRLanguageButton");
        bool open = list.activeSelf;
        Press("VREnglishButton");
        Assert.Equal((true, false), (open, list.activeSelf));
        Labels("VRHaulTruckButtonLabel", "Haul truck");
        Press("VRLanguageButton");
        Press("VRFinnishButton");
        Labels("VRHaulTruckButtonLabel", "Kaivosauto");

        Canvas credits = Get<Canvas>("Credits");
        Press("VRLanguageButton");
        Press("VRCreditsButton");
        Assert.Equal((true, false), (credits.enabled, list.activeSelf));
        Press("VRCreditsClose");
        Press("VRLanguageButton");
        Press("VRLanguageButton");
        Assert.Equal((false, false), (credits.enabled, list.activeSelf));
        Quits(() => Press("VRExitButton"));
        Press("VRHaulTruckButton");
        Assert.Equal("HaulTruck", Scene);
    }

    [Fact]
    public void TouchIngameMenu()
    {
        Load("HaulTruck");
        var box = (RectTransform)Find("MenuContainer").transform;
        GameObject cab = Find("CabNamePanel"), engine = Find("EngineNamePanel");
        Click("MenuButton");
        // 30 frames let the panel slide; it ends at y 0 when open and -920 when closed.
        Host.Step(30);
        float open = MathF.Round(box.anchoredPosition.y);
        Click("NamePanelsButton");
        Assert.Equal((true, true, "Piilota nimikyltit"), (cab.activeSelf, engine.activeSelf, Text("NamePanelsButtonLabel")));
        Click("NamePanelsButton");
        Assert.Equal((false, false, "Näytä nimikyltit"), (cab.activeSelf, engine.activeSelf, Text("NamePanelsButtonLabel")));
        Click("MenuCloseButton");
        Host.Step(30);
        Assert.Equal((0f, -920f), (open, MathF.Round(box.anchoredPosition.y)));

        GameObject old = Find("GameManager");
        Click("RestartButton");
        // Restart swaps the GameManager within the click.
        Assert.True(old == null && Find("GameManager") != null);
        Get<Button>("ReturnButton").onClick.Invoke();
        Assert.Equal((true, false, "HaulTruck"), (Find("LoadingScreen").activeSelf, Find("IngameMenu").activeSelf, Scene));
        Host.Step();
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void VrIngameMenu()
    {
        Load("HaulTruck", vr: true);
        Transform head = Find("Head").transform;
        GameObject box = Find("MenuContainerVR"), cab = Find("CabNamePanel");
        bool closed = !box.activeSelf;
        // The head also pitches 20 degrees, yet the menu is expected level at yaw 90, 2 m ahead
        // along +x.
        head.rotation = Quaternion.Euler(20, 90, 0);
        MenuButton();
        Assert.Equal((true, true), (closed, box.activeSelf));
        Assert.Equal(new Vector3(2, 1.5f, 0), Find("IngameVR").transform.position);
        Assert.Equal(90, Find("IngameVR").transform.eulerAngles.y, 1);

        Press("VRFlipHands");
        bool flipped = VRControls.instance.ControllersFlipped;
        Press("VRFlipHands");
        Assert.Equal((true, false), (flipped, VRControls.instance.ControllersFlipped));
        Press("VRNamePanels");
        Assert.Equal((true, "Piilota nimikyltit"), (cab.activeSelf, Text("VRNamePanelsLabel")));
        Press("VRNamePanels");
        Assert.Equal((false, "Näytä nimikyltit"), (cab.activeSelf, Text("VRNamePanelsLabel")));
        Press("VRMenuClose");
        Assert.False(box.activeSelf);
        Press("VRGameInfoClose");
        Assert.Equal((false, true), (Find("GameInfoCanvas").activeSelf, Find("ContinueCanvas").activeSelf));
    }

    [Fact]
    public void VrMenuFadesBeforeLoading()
    {
        // Both menu exits go through the same fade.
        foreach ((string button, string scene) in new[] { ("VRRestart", "HaulTruck"), ("VRMainMenu", "MainMenu") })
        {
            Load("HaulTruck", vr: true);
            GameObject old = Find("GameManager");
            MenuButton();
            Press(button);
            // Fully dark after 29 frames with the old scene still alive; the load lands within 6
            // more.
            Host.Step(29);
            Assert.Equal((1f, false), (Get<OVRScreenFade>("Head").currentAlpha, old == null));
            Host.Step(6);
            Assert.Equal((true, scene), (old == null, Scene));
        }
    }

    [Fact]
    public void RigFollowsXr()
    {
        foreach (bool vr in new[] { false, true })
        {
            Load("HaulTruck", vr);
            Assert.Equal((vr, !vr), (Find("VRRig").activeSelf, Find("TouchRig").activeSelf));
        }
        // On a Windows player the VR menu is chosen without the vr flag.
        Application.platform = RuntimePlatform.WindowsPlayer;
        Load("MainMenu");
        Assert.Equal((true, false), (Find("VRMenu").activeSelf, Find("TouchMenu").activeSelf));
    }
}
