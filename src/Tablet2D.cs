/*
 * A 2D tablet whose UI container slides into view while IsVisible is set and slides back to 1380
 * units below when it is cleared, each frame moving a quarter of the remaining distance. Awake
 * wires the done and continue buttons, and the done handler checks answers with the game manager
 * before the base handling runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tablet2D : Tablet
{
    [SerializeField] private RectTransform uiContainer;
    [SerializeField] private Button doneButton;
    [SerializeField] private Button continueButton;
    private bool isVisible;

    public bool IsVisible { get => isVisible; set => isVisible = value; }

    void Awake()
    {
        if (uiContainer != null)
            uiContainer.anchoredPosition = Vector3.down * 1380;

        if (doneButton != null)
            doneButton.onClick.AddListener(DoneButtonClicked);

        if (continueButton != null)
            continueButton.onClick.AddListener(NextButtonClicked);

        AudioSource = GetComponent<AudioSource>();
    }

    void Update()
    {
        UpdateContainerPosition();
    }

    private void UpdateContainerPosition()
    {
        // From -1380 the container moves to -1035, then about -776, getting closer without ever
        // landing exactly on zero.
        if (isVisible)
            uiContainer.anchoredPosition = Vector3.Lerp(uiContainer.anchoredPosition, Vector3.zero, 0.25f);
        else
            uiContainer.anchoredPosition = Vector3.Lerp(uiContainer.anchoredPosition, Vector3.down * 1380, 0.25f);
    }

    public override void DoneButtonClicked()
    {
        GameManager.Instance.CheckAnswers(this);

        base.DoneButtonClicked();
    }


}
