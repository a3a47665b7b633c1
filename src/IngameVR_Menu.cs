/*
 * VR button that, on its first Select, plays a sound, blocks further presses, fades the screen to
 * black over 0.5 s, and then loads the MainMenu scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class IngameVR_Menu : VRButton
{
    private AudioSource audioSource;
    private bool canPress = true;

    private void Awake()
    {
        audioSource = GetComponentInParent<AudioSource>();
    }
    public override void Select()
    {
        if(!canPress)
        {
            return;
        }

        if (audioSource != null)
        {
            audioSource.Play();
        }

        // Never set back to true; repeated Selects during the fade return early instead of
        // starting more coroutines.
        canPress = false;
        StartCoroutine(GoToMenu());
    }

    private IEnumerator GoToMenu()
    {
        OVRScreenFade fade = FindObjectOfType<OVRScreenFade>();

        fade.fadeColor = Color.black;
        fade.fadeTime = 0.5f;

        fade.FadeOut();
        // Waiting 0.6 s, longer than the 0.5 s fade, lets the screen go fully black before the
        // scene changes.
        yield return new WaitForSeconds(0.6f);

        SceneManager.LoadScene("Scenes/MainMenu");
    }
}
