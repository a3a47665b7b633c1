/*
 * Button that flips LightSystem.PowerOn on each interaction, plays the base click and an optional
 * toggle sound from a child, and fades a power hum in or out. Power on starts the hum, waits 0.5 s
 * and raises the volume from its current value to 1 over 1 s. Power off lowers the volume to 0 and
 * then stops the sound. Each press stops the previous fade first, so at most one fade coroutine
 * runs at a time.
 */
using System.Collections;
using UnityEngine;

public class PowerButton : Button3D
{
    private LightSystem lightSystem;

    [SerializeField] private AudioSource powerOnSound;
    private Obdeto.BrakePedalSound powerToggleSound;

    /// <summary>
    /// Tracks this button's own presses, starting false; it is separate from LightSystem.PowerOn.
    /// </summary>
    private bool powerOn;
    private Coroutine fadeRoutine;

    private void Start()
    {
        lightSystem = FindObjectOfType<LightSystem>();
        powerToggleSound = GetComponentInChildren<Obdeto.BrakePedalSound>();
        // Starting silent makes the first fade-in rise from zero.
        powerOnSound.volume = 0;
    }
    public override void Interact()
    {
        lightSystem.PowerOn = !lightSystem.PowerOn;

        base.Interact();

        powerOn = !powerOn;
        if (powerToggleSound != null)
        {
            powerToggleSound.PlayBrakeSound(powerOn);
        }

        if (powerOn)
        {
            powerOnSound.Play();
            if (fadeRoutine != null)
            {
                StopCoroutine(fadeRoutine);
            }
            fadeRoutine = StartCoroutine(FadeIn());
        }
        else
        {
            if (fadeRoutine != null)
            {
                StopCoroutine(fadeRoutine);
            }
            fadeRoutine = StartCoroutine(FadeOut());
        }
    }

    private IEnumerator FadeIn()
    {
        float currentTime = 0;
        // Starts from the current volume, so a fade-out cut off at 0.4 resumes upward from 0.4.
        float start = powerOnSound.volume;

        yield return new WaitForSeconds(0.5f);

        while (currentTime < 1f)
        {
            currentTime += Time.deltaTime;

            powerOnSound.volume = Mathf.Lerp(start, 1, currentTime / 1f);
            yield return null;
        }
    }

    private IEnumerator FadeOut()
    {
        float currentTime = 0;
        float start = powerOnSound.volume;

        while (currentTime < 2f)
        {
            currentTime += Time.deltaTime;

            // The ratio reaches 1 after 1 s and Lerp clamps it, so the volume stays at 0 for the
            // loop's second second before Stop.
            powerOnSound.volume = Mathf.Lerp(start, 0, currentTime / 1f);
            yield return null;
        }

        powerOnSound.Stop();
    }
}
