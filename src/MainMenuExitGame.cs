/*
 * A VR button that plays a click sound and quits the application when selected.
 */
using UnityEngine;
using Obdeto;

public class MainMenuExitGame : VRButton
{
    AudioSource audioSource;

    private void Awake()
    {
        audioSource = GetComponentInParent<AudioSource>();
    }

    public override void Select()
    {
        UISoundManager.instance.PlayButtonClickSound();
        Application.Quit();
    }
}
