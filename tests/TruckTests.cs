/*
 * Tests for the haul-truck cab: power sound, headlights, blinkers, switch objects, gauges, hatch
 * and touch input. Each test loads a fresh scene, advances frames with Host.Step, and checks a
 * tuple of states. Use presses a named object in VR and taps it on desktop. Power reads
 * LightSystem.PowerOn. Some tests seed UnityEngine.Random before Load so the broken parts and
 * picked deviations repeat.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TruckTests : SceneTest
{
    static void Use(string button, bool vr)
    {
        if (vr) Press(button); else Tap(button);
    }

    static bool Power => Get<LightSystem>("LightSystem").PowerOn;

    [Fact]
    public void PowerHumFadesAndToggleSoundPlays()
    {
        Load("HaulTruck");
        AudioSource hum = Get<AudioSource>("PowerHum"), toggle = Get<AudioSource>("PowerToggleSound");
        Tap("PowerButton");
        Host.Step(20);
        // After 20 frames the hum plays at volume 0, so it is fading in. The toggle clip is
        // PowerOn and the button's own source plays. After 80 more frames the hum reaches full
        // volume.
        Assert.Equal((true, true, 0f, "PowerOn", true), (Power, hum.isPlaying, hum.volume, toggle.clip.name, Get<AudioSource>("PowerButton").isPlaying));
        Host.Step(80);
        Assert.Equal(1f, hum.volume);

        Tap("PowerButton");
        Host.Step(30);
        // Turning power off fades the hum out. After 100 more frames it is silent and stopped.
        Assert.Equal((false, "PowerOff", true), (Power, toggle.clip.name, hum.volume is > 0 and < 1));
        Host.Step(100);
        Assert.Equal((0f, false), (hum.volume, hum.isPlaying));
    }

    [Fact]
    public void HeadlightsFollowPowerUnlessBroken()
    {
        Load("HaulTruck");
        GameObject beams = Find("HeadlightBeams");
        Material mat = Get<MeshRenderer>("Headlights").material;
        (bool, int) Lit() { Host.Step(); return (beams.activeSelf, mat.GetInt("_isLit")); }
        Assert.Equal((false, 0), Lit());
        Tap("PowerButton");
        Assert.Equal((true, 1), Lit());
        // A broken headlight turns off beams and _isLit even with power on.
        Get<Headlights>("Headlights").IsFine = false;
        Assert.Equal((false, 0), Lit());
    }

    // Seed 3 breaks the left blinker, seed 8 the right one.
    [Theory, InlineData(3, false, "", "|BlinkerTock |R |RBlinkerTick"), InlineData(8, true, "BlinkerTock| LBlinkerTick| L|", "")]
    public void BlinkersCycleAndBrokenSideStaysDark(int seed, bool vr, string left, string right)
    {
        UnityEngine.Random.InitState(seed);
        Load("HaulTruck", vr);
        Blinkers b = Get<Blinkers>("Blinkers");
        AudioSource l = Field<AudioSource>(b, "audioLeft"), r = Field<AudioSource>(b, "audioRight");
        // name[7..] turns "BlinkerL" into "L". The clip name is added only on a frame where that
        // source's startTime equals Time.time.
        string Side(string name, AudioSource a) => (Find(name).activeSelf ? name[7..] : "") + (a.startTime == Time.time ? a.clip.name : "");
        string Watch(string button)
        {
            Use(button, vr);
            // Waits 35 frames, then samples 70 frames into an ordinal sorted set. Duplicates
            // collapse, and the empty frame "|" is dropped.
            Host.Step(35);
            var seen = new SortedSet<string>(StringComparer.Ordinal);
            for (int i = 0; i < 70; i++, Host.Step()) seen.Add(Side("BlinkerL", l) + "|" + Side("BlinkerR", r));
            seen.Remove("|");
            return string.Join(" ", seen);
        }
        // The blinker button cycles off, left, right, off, and lamps show only while powered. For
        // seed 3, "|RBlinkerTick" is a frame where the right lamp is on and its tick started that
        // frame.
        string[] buttons = { "BlinkerButton", "PowerButton", "BlinkerButton", "PowerButton", "PowerButton", "BlinkerButton" };
        Assert.Equal(new[] { "", left, right, "", right, "" }, buttons.Select(Watch));
    }

    [Fact]
    public void SwitchObjectsOnOnlyWhenSwitchedAndPowered()
    {
        Load("HaulTruck");
        bool After(string button) { Tap(button); return Find("WorkLight").activeSelf; }
        // The switch state is kept while power is off: off, on with power, off, on, then off when
        // power drops.
        Assert.Equal((false, true, false, true, false), (After("WorkLightSwitch"), After("PowerButton"), After("WorkLightSwitch"), After("WorkLightSwitch"), After("PowerButton")));
        // The last toggle switched the light on, so the last clip played is SwitchOn.
        Assert.Equal("SwitchOn", Get<AudioSource>("WorkLightToggleSound").clip.name);
    }

    // Seed 9: warm engine, seed 13: cold one; both pick the coolant deviation.
    [Theory, InlineData(9, true, false), InlineData(13, false, true)]
    public void GaugesShowEngineStateAndCoolantDeviation(int seed, bool warm, bool vr)
    {
        UnityEngine.Random.InitState(seed);
        Load("HaulTruck", vr);
        // A fill outside the 0.35 to 0.65 band shows a coolant level off its normal range.
        bool Out(string image) => Get<Image>(image).fillAmount is < .35f or > .65f;
        bool picked = Field<List<Deviation>>(GameManager.Instance, "pickedWorkCardItems").Any(d => d is LiquidTempDeviation);
        Assert.Equal((warm, true, warm, !warm), (Get<VehicleTemperature>("TemperatureGauge").IsWarm, picked, Out("LiquidLevelWarm"), Out("LiquidLevelCold")));

        Transform needle = Find("Needle").transform;
        // Converts the needle's z rotation into clockwise degrees in the range 0 to 360.
        float Turn(int frames) { Host.Step(frames); return (360 - needle.eulerAngles.z) % 360; }
        // Assert.Equal with precision 2 compares the angles rounded to two decimals.
        Assert.Equal(0, Turn(60), 2);
        Use("PowerButton", vr);
        float on = Turn(120);
        Use("PowerButton", vr);
        // A warm engine swings the needle past 30 with power on, and after power off it settles
        // between 1 and 20. A cold engine does neither.
        Assert.Equal((warm, warm), (on > 30, Turn(120) is > 1 and < 20));
    }

    [Theory, InlineData(false), InlineData(true)]
    public void HatchOpensAndClosesOncePerPress(bool vr)
    {
        Load("HaulTruck", vr);
        // Waits 60 frames for the motion to finish and rounds the angle modulo 360.
        float Angle() { Host.Step(60); return MathF.Round(Find("Hatch").transform.eulerAngles.z) % 360; }
        Use("Hatch", vr);
        float open = Angle();
        Use("Hatch", vr);
        Assert.Equal((90f, 0f), (open, Angle()));
    }

    [Fact]
    public void TouchPressesOnlyOnBeganWithinRangeAndNotThroughUi()
    {
        Load("HaulTruck");
        Vector2 crouch = new Vector2(1820, 540);
        Transform player = Find("Player").transform;
        // Moves the player so the point 2 units along the camera ray through crouch lands on
        // PowerButton, putting the button under that screen point.
        player.position += Find("PowerButton").transform.position - Get<Camera>("PlayerCamera").ScreenPointToRay(crouch).GetPoint(2);
        // A touch in the Moved phase must not press anything, so power stays off.
        Input.SetTouches(new Touch { position = crouch, phase = TouchPhase.Moved });
        Host.Step();
        bool moved = Power;
        Touch(crouch);
        bool hidden = Power;
        Click("ContinueButton");
        Touch(crouch);
        // Power stays on after the second Touch, so that touch did not toggle it.
        bool shown = Power;
        player.position = new Vector3(0, 0, -97);
        // At z -97 the button is out of range, so the tap leaves power as it was.
        Tap("PowerButton");
        bool far = Power;
        player.position = Vector3.zero;
        Click("TabletButton");
        // With the tablet open for 40 frames, the tap in range still leaves power on.
        Host.Step(40);
        Tap("PowerButton");
        Assert.Equal((false, true, true, true, true), (moved, hidden, shown, far, Power));
    }
}
