/*
 * Shows a result panel: a localized, upper-cased "correct" or "incorrect" heading and a localized
 * detail text looked up by key.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnswerDetailPanel : MonoBehaviour
{
    [SerializeField] private Text answerText;
    [SerializeField] private Text detailText;

    public void SetPanel(Answer answer, string detail)
    {
        // Any answer other than Answer.Right gets the incorrect heading.
        if (answer == Answer.Right)
            answerText.text = LocalizationManager.Instance.GetLocalization("_correct").ToUpper();
        else
            answerText.text = LocalizationManager.Instance.GetLocalization("_incorrect").ToUpper();

        detailText.text = LocalizationManager.Instance.GetLocalization(detail);
        gameObject.SetActive(true);
    }
}
