using UnityEngine;

/// <summary>
/// Tablet held in the secondary hand, so it changes hands with the controllers; its model shows
/// only while the grip is held.
/// </summary>
public class TabletVR : Tablet
{
    [SerializeField] private GameObject tabletModel;
    private bool isActive;

    public bool IsActive => isActive;

    private void Update()
    {
        transform.position = VRControls.instance.PosSecondary;
        transform.rotation = VRControls.instance.RotSecondary;
        isActive = VRControls.instance.GripSecondary > 0.5f;
        tabletModel.SetActive(isActive);
    }

    public override void DoneButtonClicked()
    {
        // Scores the answers before the base class shows the results.
        GameManager.Instance.CheckAnswers(this);

        base.DoneButtonClicked();
    }
}
