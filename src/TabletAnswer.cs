/*
 * A VR button that asks its tablet to show the summary panel for one tablet object. If no tablet
 * is assigned, it uses a TabletVR among its parents.
 */
using UnityEngine;

public class TabletAnswer : VRButton
{
    [SerializeField] private Tablet tablet;
    [SerializeField] private TabletObject tabletObject;

    public void Awake()
    {
        if (tablet == null)
            tablet = GetComponentInParent<TabletVR>();
    }

    public override void Select()
    {
        tablet.ShowSummaryPanel(tabletObject);
    }
}
