/// <summary>
/// What a work-card row inspects.
/// </summary>
public enum InspectedObject
{
    Miner, Truck
}
