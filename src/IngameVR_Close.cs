using UnityEngine;

/// <summary>
/// VR button that hides the scene's IngameVR menu by clearing its visibility flag, and plays an
/// AudioSource found on itself or a parent.
/// </summary>
public class IngameVR_Close : VRButton
{
    private IngameVR ingameMenu;
    private AudioSource audioSource;
    private void Awake()
    {
        audioSource = GetComponentInParent<AudioSource>();
    }

    void Start()
    {
        ingameMenu = FindObjectOfType<IngameVR>();
    }

    public override void Select()
    {
        ingameMenu.HideMenu();

        if (audioSource != null)
        {
            audioSource.Play();
        }
    }
}
