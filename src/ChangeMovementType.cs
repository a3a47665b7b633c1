/*
 * A VR button that switches the scene's Locomotion between normal and alternative movement each
 * time it is selected, then plays a click sound.
 */
using Obdeto;
using UnityEngine;

public class ChangeMovementType : VRButton
{
    private Locomotion locomotion;

    
    private void Start()
    {
        locomotion = FindObjectOfType<Locomotion>();
    }

    public override void Select()
    {
        locomotion.UsingAlternativeMovement = !locomotion.UsingAlternativeMovement;
        UISoundManager.instance.PlayButtonClickSound();
    }
}
