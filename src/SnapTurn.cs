/*
 * Turns the rig 45 degrees around the vertical axis for each sideways push of the primary stick
 * past 0.5, and pauses while the tablet is open or a teleport is being aimed.
 */
using UnityEngine;

public class SnapTurn : MonoBehaviour
{
    bool needReset = false;

    TabletVR tablet;
    Locomotion locomotion;

    void Start()
    {
        tablet = FindObjectOfType<TabletVR>();
        locomotion = GetComponent<Locomotion>();
    }

    void Update()
    {
        if (tablet.IsActive || locomotion._teleporting) return;

        float stickX = VRControls.instance.StickPrimary.x;
        if (Mathf.Abs(stickX) > 0.5f)
            RotatePlayer(stickX > 0 ? 1 : -1);

        if (Mathf.Abs(stickX) < 0.5f)
            needReset = false;
    }

    void RotatePlayer(int direction)
    {
        // One turn per push: needReset clears only once the stick is back under 0.5, so exactly
        // 0.5 neither turns nor re-arms.
        if (needReset) return;

        needReset = true;
        transform.Rotate(Vector3.up * 45 * direction);
    }
}
