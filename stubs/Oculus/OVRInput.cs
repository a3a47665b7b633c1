// Stand-in for the Oculus integration's controller input: what VRControls reads, per controller, set by the host.
using System.Collections.Generic;
using UnityEngine;

public static class OVRInput
{
    public enum Axis2D { PrimaryThumbstick }

    public enum Axis1D { PrimaryIndexTrigger, PrimaryHandTrigger }

    public enum Button { Start }

    public enum Controller { LTouch, RTouch, Active }

    private static readonly Dictionary<(Axis2D, Controller), Vector2> axes2D = new();
    private static readonly Dictionary<(Axis1D, Controller), float> axes1D = new();
    private static readonly Dictionary<(Button, Controller), bool> buttons = new();

    public static Vector2 Get(Axis2D axis, Controller controller) =>
        axes2D.TryGetValue((axis, controller), out Vector2 value) ? value : Vector2.zero;

    public static float Get(Axis1D axis, Controller controller) =>
        axes1D.TryGetValue((axis, controller), out float value) ? value : 0f;

    // Active: held when either touch controller (or Active itself) holds it.
    public static bool Get(Button button, Controller controller = Controller.Active)
    {
        if (controller == Controller.Active)
            return Held(button, Controller.LTouch) || Held(button, Controller.RTouch) || Held(button, Controller.Active);
        return Held(button, controller);
    }

    private static bool Held(Button button, Controller controller) => buttons.TryGetValue((button, controller), out bool held) && held;

    // Host side: the controllers' state, and ResetHost releasing it all.
    public static void Set(Axis2D axis, Controller controller, Vector2 value) => axes2D[(axis, controller)] = value;

    public static void Set(Axis1D axis, Controller controller, float value) => axes1D[(axis, controller)] = value;

    public static void Set(Button button, Controller controller, bool held) => buttons[(button, controller)] = held;

    public static void ResetHost()
    {
        axes2D.Clear();
        axes1D.Clear();
        buttons.Clear();
    }
}
