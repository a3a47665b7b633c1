/*
 * Wires the 2D main menu's buttons to their actions in Awake. The language and credits buttons
 * toggle their panels. The language choices reload the localization and close the language panel.
 * The start button only shows the loading screen, and exit quits the application. Each action
 * plays a UI sound.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Obdeto;

public class MainMenu : MonoBehaviour
{
    [SerializeField]
    private Button haulTruckButton;
    [SerializeField]
    private Button languageButton;
    [SerializeField]
    private GameObject languageContainer;
    [SerializeField]
    private Button finnishButton;
    [SerializeField]
    private Button englishButton;
    [SerializeField]
    private Button exitButton;
    [SerializeField]
    private Button creditsButton;
    [SerializeField]
    private Canvas creditsContainer;
    [SerializeField]
    private GameObject loadingScreen;

    private void Awake()
    {
        haulTruckButton.onClick.AddListener(ChangeScene);
        languageButton.onClick.AddListener(ShowLanguageContainer);
        finnishButton.onClick.AddListener(ChangeLanguageToFinnish);
        englishButton.onClick.AddListener(ChangeLanguageToEnglish);
        exitButton.onClick.AddListener(ExitGame);
        creditsButton.onClick.AddListener(ShowCreditsContainer);
    }

    private void ShowCreditsContainer()
    {
        // This toggles the credits, but always plays the open sound, even when they are being
        // hidden.
        creditsContainer.enabled = !creditsContainer.enabled;
        UISoundManager.instance.PlayMenuOpenSound();
    }

    public void ChangeScene()
    {
        UISoundManager.instance.PlayButtonClickSound();
        // Only the loading screen is activated; this method loads no scene itself.
        loadingScreen.SetActive(true);
    }

    public void ShowLanguageContainer()
    {
        languageContainer.SetActive(!languageContainer.activeSelf);
        // The sound follows the new state: the open sound when the panel has just appeared, the
        // close sound when it was hidden.
        if (languageContainer.activeSelf)
        {
            UISoundManager.instance.PlayMenuOpenSound();
        }
        else
        {
            UISoundManager.instance.PlayMenuCloseSound();
        }
    }

    public void ChangeLanguageToFinnish()
    {
        LocalizationManager.Instance.ChangeLanguge("fi");
        languageContainer.SetActive(false);
        UISoundManager.instance.PlayButtonClickSound();
    }

    public void ChangeLanguageToEnglish()
    {
        LocalizationManager.Instance.ChangeLanguge("en");
        languageContainer.SetActive(false);
        UISoundManager.instance.PlayButtonClickSound();
    }

    public void ExitGame()
    {
        UISoundManager.instance.PlayButtonClickSound();
        Application.Quit();
    }
}
