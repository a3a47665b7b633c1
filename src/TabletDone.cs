/*
 * A VR button that passes selection on to its tablet's overridable done handler.
 */
using UnityEngine;

public class TabletDone : VRButton
{
    [SerializeField] Tablet tablet;

    public override void Select()
    {
        tablet.DoneButtonClicked();
    }
}
