using UnityEngine;

/// <summary>
/// Serializable entry pairing a lookup key with its fi, en and sv texts.
/// </summary>
[System.Serializable]
public class LocalizationItem
{
    public string key;
    [TextArea(1, 20)] public string fi;
    [TextArea(1, 20)] public string en;
    [TextArea(1, 20)] public string sv;

}
