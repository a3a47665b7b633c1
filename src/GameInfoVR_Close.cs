/*
 * VR button that plays the menu close sound and swaps the game info canvas for the continue
 * canvas.
 */
using UnityEngine;
using Obdeto;

public class GameInfoVR_Close : VRButton
{
    [SerializeField] private GameObject gameInfoCanvas;
    [SerializeField] private GameObject continueCanvas;

    public override void Select()
    {
        UISoundManager.instance.PlayMenuCloseSound();
        gameInfoCanvas.SetActive(false);
        continueCanvas.SetActive(true);
    }
}
