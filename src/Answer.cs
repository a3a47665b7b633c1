/// <summary>
/// Result of checking one work-card row.
/// </summary>
public enum Answer
{
    Right, Wrong
}
