/*
 * Slides a 2D menu container in and out: each frame anchoredPosition moves a quarter of the way
 * toward zero when IsVisible is true, or toward 920 units down when false, and Start places it
 * hidden. Button handlers show a loading screen and disable this object, reload the HaulTruck
 * scene, or toggle name panels by swapping the label and raising the static ShowNamePanelsClicked
 * event.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;

public class IngameMenu2D : MonoBehaviour
{
    [SerializeField] RectTransform containerPos;
    [SerializeField] bool isVisible;
    [SerializeField] Text namePanelButtonText;
    public static UnityAction ShowNamePanelsClicked;
    private bool showNamePanel;

    [SerializeField] private GameObject loadingScreen;

    public bool IsVisible { get => isVisible; set => isVisible = value; }

    private void Start()
    {
        containerPos.anchoredPosition = Vector3.down * 920.0f;
    }

    private void Update()
    {
        UpdateMenuPosition();
    }

    private void UpdateMenuPosition()
    {
        if (isVisible)
        {
            // With a 0.25 factor per frame, a menu at -920 reaches -690, then -517.5, and
            // approaches zero without an exact end.
            containerPos.anchoredPosition = Vector3.Lerp(containerPos.anchoredPosition, Vector3.zero, 0.25f);
        }
        else
        {
            containerPos.anchoredPosition = Vector3.Lerp(containerPos.anchoredPosition, Vector3.down * 920.0f, 0.25f);
        }
    }

    public void ReturnToMenu()
    {
        loadingScreen.SetActive(true);
        // Disabling this object also stops its Update, so the menu stops animating where it is.
        gameObject.SetActive(false);
    }

    public void RestartScene()
    {
        SceneManager.LoadScene("Scenes/HaulTruck");
    }

    public void ShowNamePanels()
    {
        // The label is chosen from the state before the flip below, so it names the next action.
        if (showNamePanel)
        {
            namePanelButtonText.text = LocalizationManager.Instance.GetLocalization("_showNamePanels");
        }
        else
        {
            namePanelButtonText.text = LocalizationManager.Instance.GetLocalization("_hideNamePanels");
        }

        showNamePanel = !showNamePanel;
        // Throws if no listener has been added to the static event.
        ShowNamePanelsClicked.Invoke();
    }
}
