using System.Collections.Generic;

/// <summary>
/// Serializable wrapper that holds the list of LocalizationItem entries.
/// </summary>
[System.Serializable]
public class LocalizationData
{
    public List<LocalizationItem> items;
}
