/*
 * A VR button that plays the nearest parent AudioSource, if any, and switches from the tablet
 * canvas to the dialogue canvas by turning one on and the other off.
 */
using UnityEngine;

public class TabletContinue : VRButton
{
    [SerializeField] private GameObject dialogueCanvas;
    [SerializeField] private GameObject tabletCanvas;

    private AudioSource audioSource;

    void Awake()
    {
        audioSource = GetComponentInParent<AudioSource>();
    }

    public override void Select()
    {
        if (audioSource != null)
            audioSource.Play();

        dialogueCanvas.SetActive(true);
        tabletCanvas.SetActive(false);
    }

}
