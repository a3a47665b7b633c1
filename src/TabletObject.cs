using UnityEngine;

/// <summary>
/// One row of the work card: the player's mark and, once checked, the result.
/// </summary>
public class TabletObject : MonoBehaviour
{
    [SerializeField] private DeviationSO deviationSO;
    [SerializeField] private GameObject rightMark;
    [SerializeField] private GameObject wrongMark;
    [SerializeField] private GameObject detailsButton;
    private bool isOk = true;
    private Answer answer;
    private string detailedInfo;

    public DeviationSO DeviationSO => deviationSO;
    public bool IsOk { get => isOk; set => isOk = value; }
    public Answer Answer { get => answer; set => answer = value; }
    public string DetailedInfo { get => detailedInfo; set => detailedInfo = value; }

    public void UpdateTableObject()
    {
        rightMark.SetActive(answer == Answer.Right);
        wrongMark.SetActive(answer == Answer.Wrong);
        // Hidden until now: the details exist only once the row is checked.
        detailsButton.SetActive(true);
    }
}
