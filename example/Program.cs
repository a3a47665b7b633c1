// The start: loads the main menu on the engine stand-in and plays one short round through the
// player's clicks and touches, printing what the screens show. Every result printed is read from
// the game's objects.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        // Host is reset and the scene builders are registered before the first load, so the
        // sceneLoaded handler in Scenes sees MainMenu.
        Host.Reset();
        Scenes.Register();
        Valve.VR.SteamVR_Actions.PreInitialize();
        SceneManager.LoadScene("Scenes/MainMenu");
        Host.Step(2);
        Show("Main menu", "HaulTruckButtonLabel", "LanguageButtonLabel", "CreditsButtonLabel", "ExitButtonLabel");
        // Opening the language list and picking English relabels the menu, and the second Show
        // prints the same five labels for comparison.
        Click("LanguageButton");
        Click("EnglishButton");
        Show("Main menu", "HaulTruckButtonLabel", "LanguageButtonLabel", "CreditsButtonLabel", "ExitButtonLabel");

        Click("HaulTruckButton");
        Host.Step(2);
        Console.WriteLine($"Scene: {SceneManager.GetActiveScene().name}");
        Tablet2D tablet = UnityEngine.Object.FindObjectOfType<Tablet2D>();
        // Rows lists only rows active in the hierarchy, so these two prints show which rows the
        // inspect view leaves visible before and after Continue.
        Console.WriteLine("Work card in the inspect view: " + Rows(tablet));
        Click("ContinueButton");
        Console.WriteLine("Work card after continue: " + Rows(tablet));

        Camera camera = Host.Get<Camera>("PlayerCamera");
        // The power button's world position is projected through PlayerCamera to a screen point
        // and sent as one Began touch. Clearing the touches on the next step ends the press, and
        // thirty more steps give the lights time to respond.
        Input.SetTouches(new Touch { position = camera.WorldToScreenPoint(Host.Find("PowerButton").transform.position), phase = TouchPhase.Began });
        Host.Step();
        Input.SetTouches();
        Host.Step(30);
        Console.WriteLine($"Power: {(UnityEngine.Object.FindObjectOfType<LightSystem>().PowerOn ? "on" : "off")}, headlights: {(Host.Find("HeadlightBeams").activeSelf ? "lit" : "dark")}");

        Image warm = Host.Get<Image>("LiquidLevelWarm"), cold = Host.Get<Image>("LiquidLevelCold");
        Console.WriteLine($"Coolant gauge: warm {warm.fillAmount * 100:F0} %, cold {cold.fillAmount * 100:F0} % (normal 35-65 %)");
        // Both levels must lie in 0.35 to 0.65 inclusive. Warm 0.50 with cold 0.70 gives false,
        // and the coolant row is then marked not ok.
        bool coolantOk = new[] { warm.fillAmount, cold.fillAmount }.All(f => f >= 0.35f && f <= 0.65f);

        Click("TabletButton");
        foreach (TabletObject row in tablet.TabletObjects)
            Click(row.DeviationSO.name + (row.DeviationSO.DeviationType == DeviationType.CoolantTemperature && !coolantOk ? "NotOkButton" : "OkButton"));
        Click("DoneButton");
        Console.WriteLine("Checked work card:");
        foreach (TabletObject row in tablet.TabletObjects)
        {
            string name = row.DeviationSO.name;
            // A row with neither mark active prints a question mark.
            string result = Host.Find(name + "RightMark").activeSelf ? "right" : Host.Find(name + "WrongMark").activeSelf ? "wrong" : "?";
            Console.WriteLine($"  {Host.Get<Text>(name + "Label").text}: marked {(row.IsOk ? "ok" : "not ok")}, {result}");
        }
        Click("CoolantTemperatureInfoButton");
        // AnswerPanel in Scenes names these texts after the panel's parent, TabletContainer.
        Console.WriteLine($"Answer details: {Host.Get<Text>("TabletContainerAnswerPanelAnswer").text} - {Host.Get<Text>("TabletContainerAnswerPanelDetail").text}");
        Click("AnswerCloseButton");

        Click("NextButton");
        // SendButton and DialogueDoneButton are VR buttons that also carry a UI Button in 2D,
        // which is how Click reaches them.
        Click("SendButton");
        Show("Dialogue", "PlayerMessage", "SupervisorReply");
        Click("DialogueDoneButton");
        Host.Step(2);
        Console.WriteLine($"Scene: {SceneManager.GetActiveScene().name}");
    }

    private static void Click(string button)
    {
        // The listener is invoked directly, with no pointer event. One step follows so the click's
        // effects land before the next read.
        Host.Get<Button>(button).onClick.Invoke();
        Host.Step();
    }

    /// <summary>
    /// Takes the Tablet base type. Each row's label is found by its DeviationSO name plus Label.
    /// </summary>
    private static string Rows(Tablet tablet) =>
        string.Join(", ", tablet.TabletObjects.Where(r => r.gameObject.activeInHierarchy).Select(r => Host.Get<Text>(r.DeviationSO.name + "Label").text));

    private static void Show(string screen, params string[] labels) =>
        Console.WriteLine($"{screen}: " + string.Join(" | ", labels.Select(l => Host.Get<Text>(l).text)));
}
