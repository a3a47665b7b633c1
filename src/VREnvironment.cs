/// <summary>
/// Headset runtime whose input VRControls reads; None reads nothing.
/// </summary>
public enum VREnvironment
{
    None, Oculus, Valve
}
