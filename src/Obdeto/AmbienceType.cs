namespace Obdeto
{
    /// <summary>
    /// Ambience of the place the player is in.
    /// </summary>
    public enum AmbienceType
    {
        outside, inside
    }
}
