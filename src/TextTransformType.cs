/// <summary>
/// Case change LocalizedText applies to its translated text.
/// </summary>
public enum TextTransformType
{
    None, Uppercase, Lowercase, Capitalize
}
