/*
 * A VR button that plays the nearest AudioSource on it or a parent, if present, and then hides its
 * assigned panel.
 */
using UnityEngine;

public class TabletClosePanel : VRButton
{
    [SerializeField] private GameObject panel;
    private AudioSource audioSource;

    void Awake()
    {
        audioSource = GetComponentInParent<AudioSource>();
    }

    public override void Select()
    {
        if (audioSource != null)
            audioSource.Play();

        panel.SetActive(false);
    }

}
