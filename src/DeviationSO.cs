using UnityEngine;

/// <summary>
/// Data of one deviation: its type, what it belongs to, and the localization keys of the detail
/// text shown when it is present and when it is not.
/// </summary>
public class DeviationSO : ScriptableObject
{
    [SerializeField] private DeviationType deviationType;
    [SerializeField] private InspectedObject inspectedObject;
    [SerializeField] private string deviationInfoKey;
    [SerializeField] private string noDeviationInfoKey;

    public DeviationType DeviationType => deviationType;
    public InspectedObject InspectedObject => inspectedObject;
    public string DeviationInfoKey => deviationInfoKey;
    public string NoDeviationInfoKey => noDeviationInfoKey;
}
