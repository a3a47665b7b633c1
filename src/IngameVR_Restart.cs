/*
 * VR button that restarts the HaulTruck scene: the first Select plays a sound, fades the screen to
 * black over 0.5 s and loads the scene 0.6 s later.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class IngameVR_Restart : VRButton
{
    private AudioSource audioSource;
    private bool canPress = true;

    private void Awake()
    {
        audioSource = GetComponentInParent<AudioSource>();
    }
    public override void Select()
    {
        if (!canPress)
        {
            return;
        }

        if (audioSource != null)
        {
            audioSource.Play();
        }

        // Set before the coroutine starts, so further Selects during the fade return early and
        // never queue a second load.
        canPress = false;
        StartCoroutine(RestartScene());
    }

    private IEnumerator RestartScene()
    {
        OVRScreenFade fade = FindObjectOfType<OVRScreenFade>();

        fade.fadeColor = Color.black;
        fade.fadeTime = 0.5f;

        fade.FadeOut();
        // The wait is longer than fadeTime, so the load happens on a black screen.
        yield return new WaitForSeconds(0.6f);

        SceneManager.LoadScene("Scenes/HaulTruck");
    }
}
