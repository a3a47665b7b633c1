/*
 * A VR button that plays a click sound and loads the HaulTruck scene directly, without a loading
 * screen.
 */
using Obdeto;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuSceneSelection : VRButton
{
    AudioSource audioSource;

    private void Awake()
    {
        audioSource = GetComponentInParent<AudioSource>();
    }

    public override void Select()
    {
        UISoundManager.instance.PlayButtonClickSound();
        SceneManager.LoadScene("Scenes/HaulTruck");
    }
}
