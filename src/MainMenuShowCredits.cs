/*
 * A VR button that opens the credits canvas, hides the language panel and plays the menu-open
 * sound. It only shows the canvas; CreditsClose hides it again.
 */
using Obdeto;
using UnityEngine;
using UnityEngine.UI;

public class MainMenuShowCredits : VRButton
{
    [SerializeField]
    private Canvas creditsCanvas;
    [SerializeField]
    private GameObject languageContainer;
    AudioSource audioSource;

    private void Awake()
    {
        audioSource = GetComponentInParent<AudioSource>();
    }

    public override void Select()
    {
        UISoundManager.instance.PlayMenuOpenSound();
        creditsCanvas.enabled = true;
        languageContainer.SetActive(false);
    }
}
