/*
 * A VR button that plays the UI click sound and loads the main menu scene.
 */
using Obdeto;
using UnityEngine;
using UnityEngine.SceneManagement;

public class TabletDialogueDone : VRButton
{
    public override void Select()
    {
        UISoundManager.instance.PlayButtonClickSound();
        SceneManager.LoadScene("Scenes/MainMenu");
    }
}
