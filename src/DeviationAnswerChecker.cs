using UnityEngine;

/// <summary>
/// Scores one work-card row and sets the detail text key shown for it.
/// </summary>
public class DeviationAnswerChecker : MonoBehaviour
{
    /// <summary>
    /// The deviation is present, so the row is right when marked not ok.
    /// </summary>
    public void CheckUserAnswer(TabletObject tabletObject, Deviation deviation)
    {
        tabletObject.Answer = tabletObject.IsOk ? Answer.Wrong : Answer.Right;
        tabletObject.DetailedInfo = deviation.DeviationSO.DeviationInfoKey;
    }

    /// <summary>
    /// Nothing is wrong, so the row is right when marked ok.
    /// </summary>
    public void CheckEmptyDeviation(TabletObject tabletObject)
    {
        tabletObject.Answer = tabletObject.IsOk ? Answer.Right : Answer.Wrong;
        tabletObject.DetailedInfo = tabletObject.DeviationSO.NoDeviationInfoKey;
    }
}
