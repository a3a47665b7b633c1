/*
 * Base for in-world buttons that can be pressed in two ways: through VRButton's Select or by a
 * screen touch whose raycast hits this object. Both routes end in Interact, which plays this
 * object's AudioSource; subclasses override Interact and call base to keep the sound. The camera
 * for touch rays comes from JoystickMovement in Awake, and without one, touch input is skipped.
 */
using UnityEngine;
using UnityEngine.Events;

public class Button3D : VRButton
{
    protected Camera playerCamera;
    [SerializeField] private AudioSource audioSource;

    private UICheck uiCheck;

    private void Awake()
    {
        JoystickMovement move = FindObjectOfType<JoystickMovement>();
        // Replaces any AudioSource set in the inspector with the one on this object, which may be
        // null.
        audioSource = GetComponent<AudioSource>();
        if (move)
        {
            playerCamera = move.PlayerCamera;
        }

        uiCheck = FindObjectOfType<UICheck>();
    }

    protected virtual void Update()
    {
        TouchPress();
    }

    void TouchPress()
    {
        if (playerCamera == null) { return; }

        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch touch = Input.GetTouch(i);
            // If any touch lies over UI, the whole loop exits, so later touches in the same frame
            // are ignored too.
            if (uiCheck.CheckPosition(touch.position))
            {
                return;
            }

            if (touch.phase == TouchPhase.Began)
            { 
                RaycastHit hit;
                // Only the nearest collider within 100 units is hit, so an object in front blocks
                // this button.
                if (Physics.Raycast(playerCamera.ScreenPointToRay(touch.position), out hit, 100))
                {
                    Debug.Log(hit.transform.name);
                    // Compares transforms, so a hit on a child's collider does not count as a
                    // press.
                    if (hit.transform == transform)
                    {
                        Interact();
                    }
                }
            }
        }
    }

    public override void Select()
    {
        Interact();
    }

    public virtual void Interact()
    {
        if (audioSource != null)
        {
            audioSource.Play();
        }
    }
}
