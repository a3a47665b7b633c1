/*
 * Door-like button that toggles between open and closed and eases its world rotation toward
 * openAngle or identity each frame. A VR Select toggles once per trigger pull: canPress is cleared
 * on Select and restored once the primary trigger reads 0.5 or less. A touch Interact toggles with
 * no latch.
 */
using UnityEngine;

public class Hatch : Button3D
{
    [SerializeField] private bool isOpen;
    [SerializeField] private Vector3 openAngle;

    private bool canPress = true;

    protected override void Update()
    {
        // Keeps the base touch handling, which may call Interact.
        base.Update();
        UpdateRotation();

        if(VRControls.instance.TriggerPrimary <= 0.5f)
        {
            canPress = true;
        }
    }

    public override void Select()
    {
        if (canPress)
        {
            canPress = false;
            isOpen = !isOpen;
        }
    }

    public override void Interact()
    {
        // Does not call base, so touch presses play no click sound.
        isOpen = !isOpen;
    }

    private void UpdateRotation()
    {
        if (isOpen)
        {
            Quaternion open = Quaternion.Euler(openAngle);
            // Moves 12.5% of the remaining angle per frame, e.g. an 80° gap becomes 70° after one
            // frame, then 61.25°.
            transform.rotation = Quaternion.Lerp(transform.rotation, open, 0.125f);
        }
        else
        {
            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.identity, 0.125f);
        }
    }
}
