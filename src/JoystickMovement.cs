/*
 * Drives the player's Rigidbody and view from the two on-screen Joysticks each frame. Both
 * joysticks are stopped while the tablet is visible. Only the move joystick is stopped when
 * CanMove is false; otherwise the player both moves and looks. Nothing runs while the camera is in
 * focus mode.
 */
using UnityEngine;
using Obdeto;

public class JoystickMovement : MonoBehaviour {
    [SerializeField]
    private Camera playerCamera;
    [SerializeField]
    private Joystick joystickMove;
    [SerializeField]
    private Joystick joystickLook;
    private Tablet2D tablet;
    private Rigidbody rb;
    private Vector2 mouseLook;

    private bool canMove = true;

    private CameraFocus cameraFocus;

    private MovementSound footstepsScript;

    public bool CanMove
    {
        get
        {
            return canMove;
        }
        set
        {
            canMove = value;
        }
    }

    public Camera PlayerCamera
    {
        get
        {
            return playerCamera;
        }
    }

    private void Start()
    {
        footstepsScript = GetComponent<MovementSound>();

        tablet = FindObjectOfType<Tablet2D>();
        rb = GetComponent<Rigidbody>();
        cameraFocus = FindObjectOfType<CameraFocus>();

        // Starting the yaw from the current facing keeps the first MouseLook call from snapping
        // the body to zero.
        mouseLook.x = transform.eulerAngles.y;
    }

    private void Update()
    {
        if (cameraFocus.IsFocused)
            return;

        if (tablet.IsVisible)
        {
            joystickMove.canMove = joystickLook.canMove = false;
            return;
        }

        if (!canMove)
        {
            joystickMove.canMove = false;
            joystickLook.canMove = true;
            MouseLook();
        }
        else
        {
            joystickMove.canMove = joystickLook.canMove = true;
            MovePlayer();
            MouseLook();
        }
    }

    private void MovePlayer()
    {
        // Joystick input is scaled by 2 here and again when the velocity is set, so the speed
        // reaches 4 at full input. The vertical speed is kept unscaled so gravity still applies.
        Vector3 moveVel = (joystickMove.JoystickInput.x * transform.right + joystickMove.JoystickInput.y * transform.forward) * 2;
        moveVel.y = rb.velocity.y;
        rb.velocity = new Vector3(moveVel.x * 2, moveVel.y, moveVel.z * 2);

        // The footstep value uses the half-scaled horizontal speed plus the vertical speed, so
        // full forward input on level ground gives 4.
        StartCoroutine(footstepsScript.PlayFootstep(moveVel.sqrMagnitude));
    }

    private void MouseLook()
    {
        // Horizontal look input counts double. The accumulated yaw turns the body, while the
        // pitch, clamped to straight up or down, tilts only the camera.
        mouseLook += new Vector2(joystickLook.JoystickInput.x * 2, joystickLook.JoystickInput.y);

        mouseLook.y = Mathf.Clamp(mouseLook.y, -90, 90);

        transform.rotation = Quaternion.Euler(0, mouseLook.x, 0);
        playerCamera.transform.localRotation = Quaternion.Euler(-mouseLook.y, 0, 0);
    }

    public void SetMouseLook(float value)
    {
        mouseLook.x = value;
    }
}
