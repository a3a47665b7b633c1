/// <summary>
/// Kind of deviation; matches work-card rows to the picked deviations.
/// </summary>
public enum DeviationType
{
    CoolantTemperature, Blinkers, Equipment
}
