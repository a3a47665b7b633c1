using UnityEngine;
using UnityEngine.Events;
using Obdeto;

/// <summary>
/// VR button that ends the equipment check and moves the tablet on to the truck.
/// </summary>
public class FinishInspectVR : VRButton
{
    public static UnityAction ContinueButtonClicked;

    [SerializeField] private GameObject continueCanvas;

    public override void Select()
    {
        UISoundManager.instance.PlayButtonClickSound();
        GameManager.Instance.EquipmentCheck = false;
        continueCanvas.SetActive(false);
        ContinueButtonClicked?.Invoke();
    }
}
