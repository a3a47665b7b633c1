using UnityEngine;
using UnityEngine.XR;

/// <summary>
/// Shows a panel only while the main camera is nearer than hideDistanceThreshold to the canvas,
/// checked in LateUpdate, and only while GameManager.EquipmentCheck is false; during the check the
/// panel keeps its last state. With XR enabled the object disables itself unless enabledInVR is
/// set. When InspectPlayer2d's continue event fires, the cached Camera.main is read again.
/// </summary>
public class TeleportPanel : MonoBehaviour
{
    [SerializeField] private GameObject canvas;
    [SerializeField] private GameObject panel;

    [SerializeField] private float hideDistanceThreshold = 4;

    private Camera mainCamera;

    [SerializeField] private bool enabledInVR;

    private void Awake()
    {
        if(XRSettings.enabled && !enabledInVR)
        {
            gameObject.SetActive(false);
        }

        mainCamera = Camera.main;
    }
    private void OnEnable()
    {
        // Must run before InspectPlayer2d.Start hands the delegate to its button, or this handler
        // is not called.
        InspectPlayer2d.ContinueButtonClicked += ContinueButtonClicked;
    }
    private void OnDisable()
    {
        InspectPlayer2d.ContinueButtonClicked -= ContinueButtonClicked;
    }

    private void LateUpdate()
    {
        if (!GameManager.Instance.EquipmentCheck)
        {
            // The comparison is inclusive: at exactly 4 units with the default threshold, the
            // panel hides.
            if (Vector3.Distance(mainCamera.transform.position, canvas.transform.position) >= hideDistanceThreshold)
            {
                panel.SetActive(false);
                return;
            }
            else
            {
                panel.SetActive(true);
            }
        }
    }

    public void ContinueButtonClicked()
    {
        // Camera.main can change once the inspection view swaps the active cameras.
        mainCamera = Camera.main;
    }
}
