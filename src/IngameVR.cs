using UnityEngine;

/// <summary>
/// VR in-game menu that opens in front of the headset when the controller menu button is pressed.
/// </summary>
public class IngameVR : MonoBehaviour
{
    [SerializeField] private GameObject menuContainer;
    [SerializeField] private GameObject hmd;

    private VRControls vrControls;
    private Transform menu;
    private Canvas inGameCanvas;
    private bool isVisible;

    public bool IsVisible { get => isVisible; }

    private void Start()
    {
        vrControls = FindObjectOfType<VRControls>();
        menu = menuContainer.transform.parent;
        inGameCanvas = GetComponent<Canvas>();
    }

    private void Update()
    {
        if (vrControls.MenuButton)
        {
            ShowMenu();
        }

        // Visibility is reapplied every frame, so the container follows only isVisible and not
        // SetActive calls made elsewhere.
        menuContainer.SetActive(isVisible);
    }

    public void ShowMenu()
    {
        Vector3 forwards = hmd.transform.forward;
        // Flattening the forward vector keeps the menu 2 metres away horizontally even when the
        // player looks up or down.
        forwards.y = 0;
        // The menu faces along the flattened forward vector, the way it is placed from the headset.
        Quaternion lookRot = Quaternion.LookRotation(forwards, Vector3.up);
        // Zeroing x and z of the quaternion removes any pitch and roll.
        lookRot.x = lookRot.z = 0;

        Vector3 newPos = hmd.transform.position + forwards.normalized * 2.0f;
        menu.position = new Vector3(newPos.x, menu.position.y, newPos.z);
        menu.rotation = lookRot;

        isVisible = true;
    }

    public void HideMenu()
    {
        isVisible = false;
    }
}
