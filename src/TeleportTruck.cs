using UnityEngine;
using Obdeto;

/// <summary>
/// Moves the player between an inside and an outside point of the truck. The VR route, Select, asks
/// Locomotion to teleport to the point chosen by type, locks locomotion only for an inside teleport
/// with lockMovement set, and enables the collider group only when going inside. The non-VR routes,
/// TeleportInside and TeleportOutside, place the JoystickMovement object directly, pass it the
/// target yaw and set its CanMove and Crouch.IsInside. Each route ends in ExecuteAudio.
/// </summary>
public class TeleportTruck : VRButton
{
    /// <summary>
    /// Chooses the destination for Select only; TeleportInside and TeleportOutside ignore it.
    /// </summary>
    public enum buttonType
    {
        inside, outside
    }

    [SerializeField] private Transform transformInside, transformOutside;
    [SerializeField] private buttonType type;
    [SerializeField] private bool lockMovement;
    [SerializeField] private GameObject colliders;

    private JoystickMovement joystick; //Can be false/null in VR

    [Space]
    [SerializeField] private AmbienceType ambienceType;
    [SerializeField] private TeleportLocationSound teleportFromLocationSound;
    [SerializeField] private TeleportLocationSound teleportToLocationSound;
    private SnapshotTransition snapshotScript;
    private SetSceneSnapshot snapshotComponent;

    private void Start()
    {
        joystick = FindObjectOfType<JoystickMovement>();
        snapshotScript = FindObjectOfType<SnapshotTransition>();
    }

    public override void Select()
    {
        Locomotion vrLoco =  FindObjectOfType<Locomotion>();
        vrLoco.StartTeleport(type == buttonType.inside ? transformInside : transformOutside);
        // Assigned on every Select, so an outside button clears a lock set by an inside one.
        vrLoco.IsLocked = type == buttonType.inside && lockMovement;

        if (colliders != null)
        {
            // When set, the colliders are active after an inside teleport and inactive after an
            // outside one.
            colliders.SetActive(type == buttonType.inside);
        }
        
        ExecuteAudio();
    }

    public void TeleportInside()
    {
        if (joystick != null)
        {
            GameObject obj = joystick.gameObject;
            obj.transform.position = transformInside.position + Vector3.down; //Shift axes to add the height
            obj.transform.rotation = transformInside.rotation;

            // Passes the target's yaw in degrees so the look direction follows the new rotation.
            joystick.SetMouseLook(transformInside.eulerAngles.y);
        }

        JoystickMovement joyMovement = FindObjectOfType<JoystickMovement>();
        // Movement is locked only when lockMovement is set, while TeleportOutside re-enables it
        // with no condition.
        if (joyMovement && lockMovement)
        {
            joyMovement.CanMove = false;
        }

        Crouch crouch = FindObjectOfType<Crouch>();
        if (crouch && lockMovement)
        {
            crouch.IsInside = true;
        }

        ExecuteAudio();
    }

    public void TeleportOutside()
    {
        if (joystick != null)
        {
            GameObject obj = joystick.gameObject;
            // Unlike the inside point, the outside position is used without a height shift.
            obj.transform.position = transformOutside.position;
            obj.transform.rotation = transformOutside.rotation;

            joystick.SetMouseLook(transformOutside.eulerAngles.y);
        }

        JoystickMovement joyMovement = FindObjectOfType<JoystickMovement>();
        if (joyMovement)
        {
            joyMovement.CanMove = true;
        }

        var crouch = FindObjectOfType<Crouch>();
        if (crouch)
        {
            crouch.IsInside = false;
        }

        ExecuteAudio();
    }

    private void ExecuteAudio()
    {
        // UISoundManager.instance must exist, or every teleport route fails here.
        UISoundManager.instance.PlayButtonClickSound();
        UISoundManager.instance.teleportSound.PlayTeleportSound(teleportFromLocationSound, teleportToLocationSound);
        // The ambience snapshot is optional; without SnapshotTransition only the sounds play.
        if (snapshotScript != null)
        {
            snapshotScript.SetAmbienceSnapshot(ambienceType);
        }
    }
}
