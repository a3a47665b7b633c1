/*
 * A VR button that toggles a panel's active state each time it is selected, then plays the open
 * sound if the panel is now shown and the close sound otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
using Obdeto;

public class MainMenuShowPanel : VRButton
{
    [SerializeField]
    private GameObject panel;
    AudioSource audioSource;

    private void Awake()
    {
        audioSource = GetComponentInParent<AudioSource>();
    }

    public override void Select()
    {
        panel.SetActive(!panel.activeSelf);
        if (panel.activeSelf)
        {
            UISoundManager.instance.PlayMenuOpenSound();
        }
        else
        {
            UISoundManager.instance.PlayMenuCloseSound();
        }
    }
}
