/*
 * Tests for the haul-truck scene's work-card tablet, run on both the desktop and VR rigs through
 * shared helpers. Go seeds Random and loads the scene, so each seed picks the same deviations
 * every run. It also sets the prefix p, which On and Use add to object names so one test body
 * drives either rig. Round plays a whole inspection and returns the tablet, and later tests check
 * the marks, details and dialogue it leaves behind. Right gives the verdict each row should get
 * from the answers Round enters.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class TabletTests : SceneTest
{
    /// <summary>
    /// Name prefix for the current rig: empty for desktop objects, "VR" for VR ones. Go must set it
    /// before On or Use run.
    /// </summary>
    private string p;
    /// <summary>
    /// Set by Round before DoneButton is pressed, and checked later by
    /// RowDetailsShowAnswerInCurrentLanguage.
    /// </summary>
    private bool detailsHiddenBeforeDone;

    /// <summary>
    /// Reads GameManager's private pickedWorkCardItems by reflection and reports whether any picked
    /// deviation has type t.
    /// </summary>
    private static bool Has(DeviationType t) => Field<List<Deviation>>(GameManager.Instance, "pickedWorkCardItems").Exists(d => d.DeviationSO.DeviationType == t);
    private bool On(string name) => Find(p + name).activeSelf;
    private void Use(string button) { if (p == "") Click(button); else Press(p + button); }

    /// <summary>
    /// Sets the left-hand trigger and steps two frames so the scene reads it. 1 holds the grip, 0
    /// releases it.
    /// </summary>
    private static void Grip(float v)
    {
        OVRInput.Set(OVRInput.Axis1D.PrimaryHandTrigger, OVRInput.Controller.LTouch, v);
        Host.Step(2);
    }

    /// <summary>
    /// Seeding before Load makes the scene's random choices repeat for a given seed.
    /// </summary>
    private void Go(bool vr, int seed)
    {
        p = vr ? "VR" : "";
        Random.InitState(seed);
        Load("HaulTruck", vr);
    }

    /// <summary>
    /// Leaves the equipment check. VR has to grip the tablet and close the info panel before the
    /// finish button can be pressed.
    /// </summary>
    private void Finish()
    {
        if (p == "") Click("ContinueButton");
        else { Grip(1); Press("VRGameInfoClose"); Press("VRFinishInspect"); }
    }

    // Seed 5 picks the coolant and the blinkers. Equipment and coolant are marked not ok, blinkers not ok then ok.
    private Tablet Round(bool vr)
    {
        Go(vr, 5);
        // In VR the tablet has to be gripped before its buttons can be pressed.
        if (vr) Grip(1);
        Use("EquipmentNotOkButton");
        Finish();
        foreach (string b in new[] { "CoolantTemperatureNotOk", "BlinkersNotOk", "BlinkersOk" }) Use(b + "Button");
        Tablet tablet = vr ? Get<TabletVR>("TabletVR") : Get<Tablet2D>("Tablet2D");
        // Must be sampled before Done. It is true only if no row's info button is active yet.
        detailsHiddenBeforeDone = !tablet.TabletObjects.Any(r => On(r.DeviationSO.name + "InfoButton"));
        Use("DoneButton");
        return tablet;
    }

    /// <summary>
    /// Round answers Blinkers ok last and every other row not ok. So a row counts as right when its
    /// type was picked, except Blinkers, which is right only when not picked. With seed 5 the
    /// coolant row is right and the blinkers row is wrong.
    /// </summary>
    private static bool Right(DeviationType t) => Has(t) == (t != DeviationType.Blinkers);

    // Seed 3 picks the blinkers alone, with the left side broken.
    [Fact]
    public void PickerMakesOnlyPickedDeviationsAppear()
    {
        // Seed 3 picks only the blinkers, with the left side broken.
        Go(false, 3);
        Finish();
        Tap("PowerButton");
        int lit = 0;
        foreach (string side in new[] { "BlinkerL", "BlinkerR" })
        {
            // The blinker button cycles, so the first tap selects the left side and the second the
            // right. Only the working right side should light.
            Tap("BlinkerButton");
            bool on = false;
            // A lamp blinks, so any active frame within 60 frames counts as lit.
            for (int f = 0; f < 60; f++, Host.Step()) on |= Find(side).activeSelf;
            lit += on ? 1 : 0;
        }
        // With coolant not picked, neither fill level should leave the 0.35 to 0.65 band.
        bool outside = new[] { "Warm", "Cold" }.Any(g => Get<Image>("LiquidLevel" + g).fillAmount is < 0.35f or > 0.65f);
        var picked = Field<List<Deviation>>(GameManager.Instance, "pickedWorkCardItems").Select(d => d.DeviationSO.DeviationType);
        Assert.Equal(("Blinkers", false, 1), (string.Join(",", picked), outside, lit));
    }

    [Fact]
    public void PickerCapsCountAtListSizeAndPicksEachOnce()
    {
        Go(false, 0);
        var picker = Get<DeviationPicker>("GameManager").Set("minDeviations", 3);
        var all = Find("Deviations").GetComponentsInChildren<Deviation>().ToList();
        // Empty input gives an empty pick. For the full list, sorting by name makes the check
        // ignore order, and equality shows each deviation is returned exactly once.
        Assert.Empty(picker.GetDeviationObjects(new List<Deviation>()));
        Assert.Equal(all.OrderBy(d => d.name), picker.GetDeviationObjects(all).OrderBy(d => d.name));
    }

    [Theory, InlineData(false), InlineData(true)]
    public void ContinueSwapsMinerRowsForTruckRows(bool vr)
    {
        Go(vr, 5);
        (bool, bool, bool, bool, bool) State() => (On("CoolantTemperatureRow"), On("BlinkersRow"), On("EquipmentRow"), On("DonePanel"), GameManager.Instance.EquipmentCheck);
        // Before continuing, only the equipment row is shown and EquipmentCheck is true. After
        // Finish the truck rows and the done panel take its place.
        Assert.Equal((false, false, true, false, true), State());
        Finish();
        Assert.Equal((true, true, false, true, false), State());
        Assert.False(Find(vr ? "ContinueCanvas" : "InspectView").activeSelf);
    }

    [Theory, InlineData(false), InlineData(true)]
    public void DoneScoresEveryRowAgainstPicked(bool vr)
    {
        foreach (TabletObject row in Round(vr).TabletObjects)
        {
            bool right = Right(row.DeviationSO.DeviationType);
            // Each row must show exactly one mark, and it must agree with Right.
            Assert.Equal((right, !right), (On(row.DeviationSO.name + "RightMark"), On(row.DeviationSO.name + "WrongMark")));
        }
        Assert.Equal((false, true), (On("DonePanel"), On("BackToMenuPanel")));
    }

    [Theory, InlineData(false), InlineData(true)]
    public void RowDetailsShowAnswerInCurrentLanguage(bool vr)
    {
        Tablet tablet = Round(vr);
        LocalizationManager lm = LocalizationManager.Instance;
        // Only VR switches to English. The desktop run keeps the starting language, so it expects
        // different labels.
        if (vr) lm.ChangeLanguge("en");
        string panel = vr ? "TabletModelAnswerPanel" : "TabletContainerAnswerPanel";
        Assert.True(detailsHiddenBeforeDone);
        foreach (TabletObject row in tablet.TabletObjects.Where(r => r.gameObject.activeSelf))
        {
            DeviationSO so = row.DeviationSO;
            Use(so.name + "InfoButton");
            bool right = Right(so.DeviationType);
            // The expected detail is looked up through LocalizationManager. It uses
            // DeviationInfoKey when the type was picked and NoDeviationInfoKey when it was not, so
            // it follows the active language.
            Assert.Equal((true, vr ? (right ? "CORRECT" : "INCORRECT") : (right ? "OIKEIN" : "VÄÄRIN"), lm.GetLocalization(Has(so.DeviationType) ? so.DeviationInfoKey : so.NoDeviationInfoKey)),
                (Find(panel).activeSelf, Text(panel + "Answer"), Text(panel + "Detail")));
            // Closing the panel before the next row keeps one row's text from hiding another's.
            Use("AnswerCloseButton");
            Assert.False(Find(panel).activeSelf);
        }
    }

    [Theory, InlineData(false), InlineData(true)]
    public void DialogueSendsAndReturnsToMenu(bool vr)
    {
        Round(vr);
        Use("NextButton");
        Assert.Equal((false, true, false), (On("WorkCard"), On("Dialogue"), On("PlayerMessage")));
        Use("SendButton");
        Assert.Equal((true, true, true, false), (On("PlayerMessage"), On("SupervisorReply"), On("DialogueDoneButton"), On("SendButton")));
        Use("DialogueDoneButton");
        // The scene change back to MainMenu needs frames to happen before the active scene is
        // read.
        Host.Step(2);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Tablet2DSlidesLocksJoysticksAndPlayerComesToRest()
    {
        Go(false, 0);
        Finish();
        var box = (RectTransform)Find("TabletContainer").transform;
        Transform player = Find("Player").transform;
        (float, bool) Walk(int frames)
        {
            Vector3 at = player.position;
            Host.Step(frames);
            // Rounding y gives whole-number slide positions. Comparing positions shows whether the
            // player moved during those frames.
            return (System.MathF.Round(box.anchoredPosition.y), player.position != at);
        }
        // Starting a touch and then moving it 100 pixels up keeps the on-screen joystick pushed
        // for the rest of the test.
        Input.SetTouches(new Touch { position = new Vector2(250, 250), phase = TouchPhase.Began });
        Host.Step();
        Input.SetTouches(new Touch { position = new Vector2(250, 350), phase = TouchPhase.Moved });
        // While closed, the tablet sits at -1380 and the player walks.
        Assert.Equal((-1380f, true), Walk(10));
        Get<Button>("TabletButton").onClick.Invoke();
        // Two frames after opening, the tablet is partway (-776) and the player still moves.
        // Walk(60) lets the slide finish.
        Assert.Equal((-776f, true), Walk(2));
        Walk(60);
        // Fully open at 0, the player stays still even though the touch is held, so the joysticks
        // are locked.
        Assert.Equal((0f, false), Walk(30));
        Click("TabletCloseButton");
        Host.Step(40);
        // After closing and 40 frames, the tablet is back at -1380 and the same held touch moves
        // the player again.
        Assert.Equal((-1380f, true), Walk(2));
        // Clears the touches so later tests start without input.
        Input.SetTouches();
    }

    [Fact]
    public void TabletVRShowsWhileGripHeldAndStopsMoving()
    {
        Go(true, 0);
        Transform rig = Find("Rig").transform;
        (bool, float, bool) Try()
        {
            // Pushes the right stick right, back to centre, then up, two frames each.
            foreach (Vector2 v in new[] { new Vector2(1, 0), Vector2.zero, new Vector2(0, 1) })
            {
                OVRInput.Set(OVRInput.Axis2D.PrimaryThumbstick, OVRInput.Controller.RTouch, v);
                Host.Step(2);
            }
            return (Find("TabletModel").activeSelf, System.MathF.Round(rig.eulerAngles.y), Find("TeleportPointer").activeSelf);
        }
        Grip(1);
        // While the grip is held, the tablet shows, the rig does not turn and no teleport pointer
        // appears.
        Assert.Equal((true, 0f, false), Try());
        // The stick is centred before the grip is released so that releasing sees no push.
        OVRInput.Set(OVRInput.Axis2D.PrimaryThumbstick, OVRInput.Controller.RTouch, Vector2.zero);
        Grip(0);
        // After release, the rightward push turns the rig to 45 degrees and the upward push shows
        // the teleport pointer.
        Assert.Equal((false, 45f, true), Try());

        // Start is held for one frame, then VRFlipHands is pressed. After that the right trigger
        // alone shows the tablet at ControllerR's position.
        OVRInput.Set(OVRInput.Button.Start, OVRInput.Controller.LTouch, true);
        Host.Step();
        OVRInput.Set(OVRInput.Button.Start, OVRInput.Controller.LTouch, false);
        Press("VRFlipHands");
        OVRInput.Set(OVRInput.Axis1D.PrimaryHandTrigger, OVRInput.Controller.RTouch, 1);
        Host.Step(2);
        Assert.Equal((true, Find("ControllerR").transform.position), (Find("TabletModel").activeSelf, Find("TabletVR").transform.position));
    }
}
