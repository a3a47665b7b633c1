/*
 * Touch-driven character inspection view. One finger spins the character about Y, and two fingers
 * raise or lower the camera and pinch-zoom its field of view. Start takes the current yaw and
 * field of view, hides the joysticks and player camera, shows this view and sets
 * GameManager.EquipmentCheck. SetGameObjectsActived(true) reverses all of this. The continue
 * button is wired at Start to whatever is subscribed to the static ContinueButtonClicked.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class InspectPlayer2d : MonoBehaviour
{
    [SerializeField] private GameObject character;
    [SerializeField] private Camera camera;
    /// <summary>
    /// Field of view in degrees, kept between 25 and 60 by HandleMove.
    /// </summary>
    private float zoomLevel;
    private float rotY;
    /// <summary>
    /// Camera local height, kept between 0.25 and 1.75.
    /// </summary>
    private float offset = 1;

    [SerializeField] private GameObject joysticks;
    [SerializeField] private GameObject playerCamera;

    [SerializeField] private Button continueButton;
    public static UnityAction ContinueButtonClicked;

    private void Start()
    {
        rotY = character.transform.eulerAngles.y;
        zoomLevel = camera.fieldOfView;
        SetGameObjectsActived(false);

        // Delegates are immutable, so this passes the subscribers present at this moment; handlers
        // added to ContinueButtonClicked later are not called by the button.
        continueButton.onClick.AddListener(ContinueButtonClicked);
    }
    private void Update()
    {
        HandleInput();
        RotatePlayer();
    }
    private void HandleInput()
    {
        if (Input.touchCount == 1)
        {
            HandleRotation();
        }
        else if (Input.touchCount >= 2)
        {
            HandleMove();
        }
    }
    private void HandleRotation()
    {
        Touch touch0 = Input.GetTouch(0);
        // 2.5 pixels per degree: a 100 px drag to the right lowers rotY by 40°.
        rotY -= touch0.deltaPosition.x / 2.5f;
    }
    private void HandleMove()
    {
        Touch touch0 = Input.GetTouch(0);
        Touch touch1 = Input.GetTouch(1);

        // Uses the sum of both fingers' vertical motion: moving both up by 100 px lowers the
        // camera by 0.2.
        offset -= (touch0.deltaPosition.y + touch1.deltaPosition.y) / 1000;
        offset = Mathf.Clamp(offset, 0.25f, 1.75f);
        // x and z stay fixed at -2 and 0; only the height changes.
        camera.transform.localPosition = new Vector3(-2, offset, 0);

        Vector2 touch0PrevPos = touch0.position - touch0.deltaPosition;
        Vector2 touch1PrevPos = touch1.position - touch1.deltaPosition;

        float prevMagnitude = (touch0PrevPos - touch1PrevPos).magnitude;
        float currentMagnitude = (touch0.position - touch1.position).magnitude;
        // Spreading the fingers from 200 px to 300 px apart gives (200 - 300) / 10 = -10,
        // narrowing the view and zooming in.
        zoomLevel += (prevMagnitude - currentMagnitude) / 10;
        Debug.Log(zoomLevel);

        zoomLevel = Mathf.Clamp(zoomLevel, 25, 60);
        camera.fieldOfView = zoomLevel;
    }
    private void RotatePlayer()
    {
        character.transform.rotation = Quaternion.Euler(0, rotY, 0);
    }
    public void SetGameObjectsActived(bool value)
    {
        joysticks.SetActive(value);
        playerCamera.SetActive(value);
        // This view is active exactly when the joysticks and player camera are not.
        gameObject.SetActive(!value);
        GameManager.Instance.EquipmentCheck = !value;
    }
}
