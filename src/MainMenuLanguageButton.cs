/*
 * A VR button that switches the localization to the language chosen in the Inspector, plays a
 * click sound and hides the language panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Obdeto;

public class MainMenuLanguageButton : VRButton
{
    [SerializeField]
    private GameObject languageContainer;
    [SerializeField]
    private Language language;
    AudioSource audioSource;

    public enum Language
    {
        fi,
        en
    }

    private void Awake()
    {
        audioSource = GetComponentInParent<AudioSource>();
    }

    private string GetLanguage()
    {
        // Maps the enum to the language code that LocalizationManager expects, with fi as the
        // default.
        string language = "fi";

        switch (this.language)
        {
            case Language.fi:
                language = "fi";
                break;

            case Language.en:
                language = "en";
                break;
        }

        return language;
    }

    public override void Select()
    {
        UISoundManager.instance.PlayButtonClickSound();
        LocalizationManager.Instance.ChangeLanguge(GetLanguage());
        languageContainer.SetActive(false);
    }
}
