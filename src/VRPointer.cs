using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Selects the VRButton the primary controller points at, or presses the world-space UI button
/// there, once on each trigger press.
/// </summary>
public class VRPointer : MonoBehaviour
{
    private float lastTrigger;

    private void Update()
    {
        float trigger = VRControls.instance.TriggerPrimary;

        if (trigger > 0.5f && lastTrigger <= 0.5f)
        {
            RaycastHit hit;
            if (Physics.Raycast(VRControls.instance.PosPrimary, VRControls.instance.RotPrimary * Vector3.forward, out hit))
            {
                VRButton button = hit.transform.GetComponent<VRButton>();
                if (button != null)
                {
                    button.Select();
                }
                else
                {
                    Button uiButton = hit.transform.GetComponent<Button>();
                    if (uiButton != null)
                    {
                        uiButton.onClick.Invoke();
                    }
                }
            }
        }

        lastTrigger = trigger;
    }
}
