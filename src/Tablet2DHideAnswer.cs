/*
 * Hides its own object and plays the nearest AudioSource on it or a parent, if there is one.
 */
using UnityEngine;

public class Tablet2DHideAnswer : MonoBehaviour
{
    private AudioSource audioSource;

    void Awake()
    {
        audioSource = GetComponentInParent<AudioSource>();
    }

    public void HideObject()
    {
        gameObject.SetActive(false);

        if (audioSource != null)
            audioSource.Play();
    }
}
