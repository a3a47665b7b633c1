/*
 * Sets the player's capsule collider and camera height each frame from three states: inside,
 * crouching or standing. Being inside takes precedence over crouching, and nothing changes while
 * CameraFocus reports focus. ToggleCrouch flips the crouch flag and plays the matching sound,
 * IsInside is set from outside, and Update then applies the state.
 */
using UnityEngine;
using Obdeto;

public class Crouch : MonoBehaviour {
    private CameraFocus cameraFocus;
    private float normalHeight = 1.85f;
    private float crouchHeight = 1.25f;
    private float insideHeight = 1.4f;

    [SerializeField]
    private CapsuleCollider collider;
    [SerializeField]
    private Camera camera;

    [SerializeField]
    private bool isCrouching;
    [SerializeField]
    private bool isInside;

    [SerializeField]
    private SoundEffect crouchDown;
    [SerializeField]
    private SoundEffect crouchUp;

    public bool IsInside
    {
        get { return isInside; }
        set { isInside = value; }
    }

    private void Start()
    {
        cameraFocus = FindObjectOfType<CameraFocus>();
    }
    private void Update()
    {
        if (cameraFocus.IsFocused)
        {
            return;
        }

        if (isInside)
        {
            collider.height = crouchHeight;
            // Inside keeps the 1.25 collider height but centres it at half of 1.4, so the capsule
            // spans 0.075 to 1.325 while the camera eases toward 1.4.
            collider.center = Vector3.up * insideHeight / 2;
            // Lerping by 0.25 each frame closes a quarter of the remaining gap, so the camera
            // eases toward the target height at a speed that depends on frame rate.
            camera.transform.localPosition = Vector3.Lerp(camera.transform.localPosition, Vector3.up * insideHeight, 0.25f);
        }
        else
        {
            if (isCrouching)
            {
                collider.height = crouchHeight;
                collider.center = Vector3.up * crouchHeight / 2;
                camera.transform.localPosition = Vector3.Lerp(camera.transform.localPosition, Vector3.up * crouchHeight, 0.25f);
            }
            else
            {
                collider.height = normalHeight;
                collider.center = Vector3.up * normalHeight / 2;
                camera.transform.localPosition = Vector3.Lerp(camera.transform.localPosition, Vector3.up * normalHeight, 0.25f);
            }
        }
    }
    public void ToggleCrouch()
    {
        isCrouching = !isCrouching;

        if (isCrouching)
            crouchDown.PlaySoundEffect(null);
        else
            crouchUp.PlaySoundEffect(null);
    }
}
