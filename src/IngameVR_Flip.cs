/*
 * Toggles VRControls.ControllersFlipped once per trigger pull; needReset is cleared when the
 * primary trigger reads 0.5 or less, while the click sound plays on every Select.
 */
using UnityEngine;
using Obdeto;

public class IngameVR_Flip : VRButton
{ 
    private bool needReset;
    private void Update()
    {
        if(VRControls.instance.TriggerPrimary <= 0.5f)
        {
            needReset = false;
        }
    }
    public override void Select()
    {
        UISoundManager.instance.PlayButtonClickSound();
        if (!needReset)
        {
            VRControls.instance.ControllersFlipped = !VRControls.instance.ControllersFlipped;
            needReset = true;
        }
    }
}
