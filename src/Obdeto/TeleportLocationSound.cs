namespace Obdeto
{
    /// <summary>
    /// Place whose sound plays on teleport; indexes TeleportSound's clips.
    /// </summary>
    public enum TeleportLocationSound
    {
        outsideDirt, insideTruck
    }
}
