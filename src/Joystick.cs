/*
 * Turns one touch into a virtual joystick input vector no longer than 1. Each frame GetFingerID
 * claims a finger whose touch begins inside the container, unless the in-game menu or the tablet
 * is visible, and releases that finger when its touch ends. JoystickUpdate then converts the
 * owning finger's position into input and moves the knob. When no finger is held, or canMove is
 * false, input and knob are reset at the start of the frame. JoystickMovement reads JoystickInput
 * and sets canMove.
 */
using UnityEngine;

public class Joystick : MonoBehaviour
{
    /// <summary>
    /// -1 means no finger owns the joystick.
    /// </summary>
    public int fingerId = -1;
    public bool canMove = true;

    private Vector2 input;

    [SerializeField]
    private RectTransform container;
    [SerializeField]
    private RectTransform joystick;
    [SerializeField]
    private RectTransform crouchButton;
    [SerializeField]
    private Camera playerCamera;
    private IngameMenu2D ingameMenu;

    private Tablet2D tablet;

    [SerializeField]
    private bool isOnLeftSide;

    private JoystickMovement movement;

    private CameraFocus cameraFocus;

    public Vector2 JoystickInput
    {
        get { return input; }
    }

    private void Start()
    {
        movement = FindObjectOfType<JoystickMovement>();
        tablet = FindObjectOfType<Tablet2D>();
        ingameMenu = FindObjectOfType<IngameMenu2D>();
        cameraFocus = FindObjectOfType<CameraFocus>();
    }

    private void Update()
    {
        // The reset runs before the finger lookup, so a touch that begins this frame still yields
        // input from JoystickUpdate.
        if ((fingerId == -1 || !canMove))
        {
            input = Vector2.zero;
            joystick.anchoredPosition = Vector2.zero;
        }

        GetFingerID();

        JoystickUpdate();
    }

    private void GetFingerID()
    {
        if (canMove)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch touch = Input.GetTouch(i);

                Vector2 joystickLocalPos;
                RectTransformUtility.ScreenPointToLocalPointInRectangle(container, touch.position, null, out joystickLocalPos);
                Vector2 crouchButtonLocalPos;
                RectTransformUtility.ScreenPointToLocalPointInRectangle(crouchButton, touch.position, null, out crouchButtonLocalPos);

                switch (touch.phase)
                {
                    case TouchPhase.Began:
                        RaycastHit hit;
                        Physics.Raycast(playerCamera.ScreenPointToRay(touch.position), out hit);

                        // Returning here, rather than breaking, skips every remaining touch of
                        // this frame, including other fingers' end phases.
                        if (ingameMenu.IsVisible || tablet.IsVisible)
                        {
                            return;
                        }

                        RectTransformUtility.ScreenPointToLocalPointInRectangle(container, touch.position, null, out joystickLocalPos);

                        // The point is local to the container's pivot, so a touch anywhere inside
                        // its rect, not just on the knob, claims the joystick.
                        if (container.rect.Contains(joystickLocalPos))
                        {
                            fingerId = touch.fingerId;
                        }

                        break;

                    case TouchPhase.Canceled:
                    case TouchPhase.Ended:
                        if (touch.fingerId == fingerId)
                            fingerId = -1;
                        break;
                }
            }
        }
    }

    private void JoystickUpdate()
    {
        if (fingerId == -1)
            return;

        // The owning finger is found by its ID, as touch indices shift when an earlier finger lifts;
        // a finger that is gone, lifted while the joystick could not move, is let go.
        int index = -1;
        for (int i = 0; i < Input.touchCount; i++)
        {
            if (Input.GetTouch(i).fingerId == fingerId)
                index = i;
        }
        if (index == -1)
        {
            fingerId = -1;
            return;
        }
        Touch touch = Input.GetTouch(index);

        RectTransformUtility.ScreenPointToLocalPointInRectangle(container, touch.position, null, out Vector2 pos);
        // Local units are divided by 100, giving the knob a reach of 100 units from the pivot. For
        // example, a point at (150, 0) gives 1.5, is clamped to (1, 0), and the knob sits at (100,
        // 0).
        input = pos / 100;
        input = (input.magnitude > 1) ? input.normalized : input;

        joystick.anchoredPosition = input * 100f;

        // Touching the joystick ends camera focus mode.
        cameraFocus.IsFocused = false;
    }

    private void UpdatePosition(int i)
    {
        float screenW = Screen.width;

        Touch touch = Input.GetTouch(i);
        if (touch.position.y <= (Screen.height - (container.sizeDelta.y / 2)))
        {
            if (isOnLeftSide && (touch.position.x <= ((screenW / 2) - (screenW / 10))))
            {
                container.position = touch.position;
            }
            else if (!isOnLeftSide && (touch.position.x >= ((screenW / 2) + (screenW / 10))))
            {
                container.position = touch.position;
            }
        }
    }
}
