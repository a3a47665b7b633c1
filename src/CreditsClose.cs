/*
 * A VR button that hides the credits canvas by disabling it and plays the menu-close sound.
 */
using Obdeto;
using UnityEngine;
using UnityEngine.UI;

public class CreditsClose : VRButton
{
    [SerializeField]
    private Canvas creditsCanvas;

    public override void Select()
    {
        creditsCanvas.enabled = false;
        UISoundManager.instance.PlayMenuCloseSound();
    }
}
