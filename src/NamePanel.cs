using UnityEngine;

/// <summary>
/// Name label whose panel the 2D and VR menu buttons toggle.
/// </summary>
public class NamePanel : MonoBehaviour
{
    [SerializeField] private GameObject panel;

    private void OnEnable()
    {
        IngameMenu2D.ShowNamePanelsClicked += TogglePanel;
        InGameVR_NamePanels.ShowNamePanelsVRClicked += TogglePanel;
    }

    private void OnDisable()
    {
        IngameMenu2D.ShowNamePanelsClicked -= TogglePanel;
        InGameVR_NamePanels.ShowNamePanelsVRClicked -= TogglePanel;
    }

    private void TogglePanel()
    {
        panel.SetActive(!panel.activeSelf);
    }
}
