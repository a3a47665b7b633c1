/*
 * Reads the VR controllers once per frame and makes their input and poses available through one
 * shared instance, so gameplay code deals with primary and secondary hands rather than left and
 * right. The primary hand is the right controller unless controllersFlipped is set, and that flag
 * also decides which physical hand each stick, trigger and grip is read from. Input comes from
 * either Oculus OVRInput or SteamVR actions, chosen by vrEnvironment; for any other value the
 * fields keep their last values. Other scripts read these in their own Update, so depending on
 * script execution order they may get this frame's or the previous frame's input.
 */
using Valve.VR.InteractionSystem;
using UnityEngine;

public class VRControls : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to wake; later copies destroy only this component, not their
    /// GameObject.
    /// </summary>
    public static VRControls instance;

    [SerializeField] private VREnvironment vrEnvironment;
    [SerializeField] private GameObject controllerL;
    [SerializeField] private GameObject controllerR;
    [SerializeField] private Hand leftHand;
    [SerializeField] private Hand rightHand;
    [SerializeField] private bool controllersFlipped;

    /// <summary>
    /// The primary and secondary pose accessors use the same flip as the input readers, so a hand's
    /// pose and its input come from the same controller.
    /// </summary>
    public GameObject primaryController => controllersFlipped ? controllerL : controllerR;

    public GameObject secondaryController => controllersFlipped ? controllerR : controllerL;

    public bool ControllersFlipped { get => controllersFlipped; set => controllersFlipped = value; }
    public Vector3 PosPrimary => controllersFlipped ? controllerL.transform.position : controllerR.transform.position;
    public Vector3 PosSecondary => controllersFlipped ? controllerR.transform.position : controllerL.transform.position;

    public Quaternion RotPrimary => controllersFlipped ? controllerL.transform.rotation : controllerR.transform.rotation;
    public Quaternion RotSecondary => controllersFlipped ? controllerR.transform.rotation : controllerL.transform.rotation;

    /// <summary>
    /// The left and right accessors ignore the flip.
    /// </summary>
    public Vector3 PosLeft => controllerL.transform.position;
    public Quaternion RotLeft => controllerL.transform.rotation;

    public Vector3 PosRight => controllerR.transform.position;
    public Quaternion RotRight => controllerR.transform.rotation;

    private Vector2 stickPrimary;
    public Vector2 StickPrimary => stickPrimary;

    private Vector2 stickSecondary;
    public Vector2 StickSecondary => stickSecondary;

    private float triggerPrimary;
    public float TriggerPrimary => triggerPrimary;

    private float triggerSecondary;
    public float TriggerSecondary => triggerSecondary;

    private float gripSecondary;
    public float GripSecondary => gripSecondary;

    private bool menuButton;
    public bool MenuButton => menuButton;


    private void Awake()
    {
        if (instance == null)
            instance = this;
        else
            Destroy(this);
    }

    private void Start()
    {
    }

    private void Update()
    {
        UpdateThumbSticks();
        UpdateTriggers();
        UpdateMenuButton();
    }

    private void UpdateThumbSticks()
    {
        if(vrEnvironment == VREnvironment.Oculus)
        {
            stickPrimary = OVRInput.Get(OVRInput.Axis2D.PrimaryThumbstick, controllersFlipped ? OVRInput.Controller.LTouch : OVRInput.Controller.RTouch);
            stickSecondary = OVRInput.Get(OVRInput.Axis2D.PrimaryThumbstick, controllersFlipped ? OVRInput.Controller.RTouch : OVRInput.Controller.LTouch);
        }
        else if(vrEnvironment == VREnvironment.Valve)
        {
            // On SteamVR the touchpad works as a stick only while it is clicked; an unclicked pad
            // reports zero, so aiming or walking needs the pad pressed.
            bool isTouchingPrimaryTouchpad = Valve.VR.SteamVR_Input.GetState("default", "TouchpadClick", controllersFlipped ? Valve.VR.SteamVR_Input_Sources.LeftHand : Valve.VR.SteamVR_Input_Sources.RightHand);
            bool isTouchingSecondaryTouchpad = Valve.VR.SteamVR_Input.GetState("default", "TouchpadClick", controllersFlipped ? Valve.VR.SteamVR_Input_Sources.RightHand : Valve.VR.SteamVR_Input_Sources.LeftHand);

            stickPrimary = isTouchingPrimaryTouchpad ? Valve.VR.SteamVR_Input.GetVector2("default", "TouchpadTouch", controllersFlipped ? Valve.VR.SteamVR_Input_Sources.LeftHand : Valve.VR.SteamVR_Input_Sources.RightHand) : Vector2.zero;
            stickSecondary = isTouchingSecondaryTouchpad ? Valve.VR.SteamVR_Input.GetVector2("default", "TouchpadTouch", controllersFlipped ? Valve.VR.SteamVR_Input_Sources.RightHand : Valve.VR.SteamVR_Input_Sources.LeftHand) : Vector2.zero;
        }
    }

    private void UpdateTriggers()
    {
        if (vrEnvironment == VREnvironment.Oculus)
        {
            triggerPrimary = OVRInput.Get(OVRInput.Axis1D.PrimaryIndexTrigger, controllersFlipped ? OVRInput.Controller.LTouch : OVRInput.Controller.RTouch);
            triggerSecondary = OVRInput.Get(OVRInput.Axis1D.PrimaryIndexTrigger, controllersFlipped ? OVRInput.Controller.RTouch : OVRInput.Controller.LTouch);
            // On Oculus the grip is analog from 0 to 1, while the SteamVR branch below gives only
            // 0 or 1.
            gripSecondary = OVRInput.Get(OVRInput.Axis1D.PrimaryHandTrigger, controllersFlipped ? OVRInput.Controller.RTouch : OVRInput.Controller.LTouch);
        }
        else if (vrEnvironment == VREnvironment.Valve)
        {
            // On SteamVR the Squeeze action supplies both trigger values.
            triggerPrimary = Valve.VR.SteamVR_Input.GetFloat("default", "Squeeze", controllersFlipped ? Valve.VR.SteamVR_Input_Sources.LeftHand : Valve.VR.SteamVR_Input_Sources.RightHand);
            triggerSecondary = Valve.VR.SteamVR_Input.GetFloat("default", "Squeeze", controllersFlipped ? Valve.VR.SteamVR_Input_Sources.RightHand : Valve.VR.SteamVR_Input_Sources.LeftHand);
            // The hands share one grab-grip action, so the secondary hand's source is read.
            gripSecondary = leftHand.grabGripAction.GetState(controllersFlipped ? Valve.VR.SteamVR_Input_Sources.RightHand : Valve.VR.SteamVR_Input_Sources.LeftHand) ? 1 : 0;
        }
    }

    private void UpdateMenuButton()
    {
        if (vrEnvironment == VREnvironment.Oculus)
        {
            // The Start button is read without naming a controller.
            menuButton = OVRInput.Get(OVRInput.Button.Start);
        }
        else if (vrEnvironment == VREnvironment.Valve)
        {
            // The action is looked up by name in the default action set on every frame.
            menuButton = Valve.VR.SteamVR_Input.GetAction<Valve.VR.SteamVR_Action_Boolean>("default", "MenuButton").state;
        }
    }
}
