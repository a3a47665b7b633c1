/*
 * Moves the VR player rig either by teleporting or by walking with the stick, chosen by
 * usingAlternativeMovement, and does nothing while the tablet is active. In teleport mode, holding
 * the primary stick forward aims a ray from the primary controller, checks the hit against the nav
 * mesh, and draws a curved line and a pointer at the eased target. Releasing the stick after a
 * valid target starts a coroutine that fades out, moves the rig and fades back in. _canTeleport
 * blocks new aiming until that coroutine ends, and SnapTurn reads _teleporting to pause snap
 * turning while aiming.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.AI;

public class Locomotion : MonoBehaviour
{
    public VREnvironment vREnvironment;

    public bool UsingAlternativeMovement { get => usingAlternativeMovement; set => usingAlternativeMovement = value; }
    public bool IsLocked { get => isLocked; set => isLocked = value; }

    private Vector3 aimingPoint;
    private Vector3 _teleportPos;
    private Vector2 input;

    private Rigidbody rb;

    [SerializeField] private bool usingAlternativeMovement;
    [SerializeField] private Camera vrCamera;

    private bool isLocked = false;

    TabletVR tablet;

    private TeleportLine _teleportLine;
    [SerializeField] private GameObject _teleportPointer;

    private Material _pointerMaterial;

    private bool _canTeleport = true;
    public bool _teleporting;
    private bool _teleportableArea;
    private OVRScreenFade _screenFade;

    private void Start()
    {
        _teleportLine = FindObjectOfType<TeleportLine>();
        _screenFade = FindObjectOfType<OVRScreenFade>();
        rb = GetComponent<Rigidbody>();
        tablet = FindObjectOfType<TabletVR>();

        _pointerMaterial = _teleportPointer.GetComponentInChildren<Renderer>().material;

        _teleportPos = transform.position;
    }

    void Update()
    {
        // Returning here leaves the rigidbody's kinematic state and the teleport visuals as they
        // were on the last frame.
        if (tablet.IsActive) return;

        if (isLocked)
        {
            rb.isKinematic = true;
            return;
        }
        else
        {
            rb.isKinematic = false;

            if (!usingAlternativeMovement)
                GetTeleportLocation();
            else
            {
                UpdateTeleportVisuals(false);

                MovePlayer();
            }
        }
    }

    private void GetTeleportLocation()
    {
        if (VRControls.instance.StickPrimary.y >= 0.5f)
        {
            if(_canTeleport)
            {
                _teleporting = true;

                RaycastHit hit;

                // Adding the controller's upward component a second time exaggerates its pitch:
                // aiming 30 degrees up gives forward (0, 0.5, 0.866), plus 0.5 up makes (0, 1,
                // 0.866), about 49 degrees after normalising.
                float upwardsMagnitude = Vector3.Dot(VRControls.instance.RotPrimary * Vector3.forward, Vector3.up);
                Vector3 direction = Vector3.Normalize(VRControls.instance.RotPrimary * Vector3.forward + (upwardsMagnitude * Vector3.up));

                // A hit within 25 units wins; otherwise a ray is cast 100 units down from 25 units
                // ahead of the rig. If both miss, aimingPoint keeps its previous value.
                if (Physics.Raycast(VRControls.instance.PosPrimary, direction, out hit, 25))
                    aimingPoint = hit.point;
                else if (Physics.Raycast(transform.position + direction * 25, Vector3.down, out hit, 100))
                    aimingPoint = hit.point;
                    
                _teleportableArea = SamplePosition(aimingPoint);

                UpdateTeleportVisuals(true);
            }

            return;
        }

        // This runs only when the stick is below 0.5: a release after a valid sample teleports,
        // and any other release just clears the aiming state.
        if (_teleporting && _canTeleport && _teleportableArea)
        {
            StartCoroutine(TeleportToNewLocation());
        }
        else if (_teleporting)
        {
            _teleporting = false;
            _canTeleport = true;
        }

        UpdateTeleportVisuals(false);
    }

    void MovePlayer()
    {
        input = VRControls.instance.StickSecondary;

        // Zeroing x and z leaves a non-unit quaternion, which would scale and turn the vector it
        // rotates with head pitch; it is normalised to the head's yaw.
        Quaternion headYaw = vrCamera.transform.rotation;
        headYaw.x = headYaw.z = 0;
        headYaw = headYaw.normalized;

        Vector3 dir = headYaw * Vector3.forward * input.y + headYaw * Vector3.right * input.x;
        // Keeping the current vertical speed lets gravity keep acting. Horizontal speed equals
        // stick deflection in units per second, up to about 1.41 on a full diagonal.
        dir.y = rb.velocity.y;

        rb.velocity = dir;
    }


    private bool SamplePosition(Vector3 position)
    {
        NavMeshHit hit;
        // The nav mesh is searched within 1 unit of the aim point. _teleportPos moves a quarter of
        // the remaining way on each call, so a target 4 units away is approached as 1, 1.75, 2.31,
        // and an invalid aim eases it back toward the rig.
        if (NavMesh.SamplePosition(position, out hit, 1.0f, NavMesh.AllAreas))
        {
            _pointerMaterial.SetInt("_isValidPosition", 1);
            _teleportPos = Vector3.Lerp(_teleportPos, hit.position, 0.25f);
            return true;
        }
        else
        {
            _pointerMaterial.SetInt("_isValidPosition", 0);

            _teleportPos = Vector3.Lerp(_teleportPos, transform.position, 0.25f);
            return false;    
        }
    }

    private void UpdateTeleportVisuals(bool visible)
    {
        if(visible)
        {
            Vector3 controllerPos = VRControls.instance.PosPrimary;
            // The curve's control point sits midway, raised by the target's height above the rig,
            // and is clamped between 1 unit above the two ends' average height and 10 units above
            // the target. Example: a controller at y 1.2 aiming at floor level, with the rig at 0,
            // gives 1.2, which is clamped up to 1.6.
            Vector3 linePosition = (controllerPos + _teleportPos) / 2;
            linePosition.y = controllerPos.y + (_teleportPos.y - transform.position.y);
            linePosition.y = Mathf.Clamp(linePosition.y, (controllerPos.y + _teleportPos.y) / 2 + 1, _teleportPos.y + 10);

            List<Vector3> curve = BezierCurve.GenerateCurve(controllerPos, linePosition, _teleportPos, 10);

            _teleportLine.SetPoints(curve.ToArray());
            _teleportLine.gameObject.SetActive(true);

            _teleportPointer.transform.position = _teleportPos;
            _teleportPointer.SetActive(true);
        }
        else
        {
            _teleportLine.gameObject.SetActive(false);
            _teleportPointer.SetActive(false);
        }
    }

    IEnumerator TeleportToNewLocation()
    {
        _teleporting = false;
        _canTeleport = false;

        _screenFade.fadeTime = .35f;
        _screenFade.fadeColor = Color.black;
        _screenFade.FadeOut();

        Obdeto.UISoundManager.instance.teleportSound.PlayTeleportWithSameTargetLocation(Obdeto.TeleportLocationSound.outsideDirt);

        // Waiting longer than the 0.35 s fade means the move happens behind a fully black screen.
        yield return new WaitForSeconds(.5f);

        transform.position = _teleportPos;

        _screenFade.FadeIn();
        yield return new WaitForSeconds(.35f);

        // This is re-enabled only after the fade-in, so new aiming is ignored for about 0.85 s in
        // total.
        _canTeleport = true;
    }

    public void StartTeleport(Transform newTransform)
    {
        StartCoroutine(TeleportToNewLocation(newTransform));
    }

    /// <summary>
    /// Uses the same fade sequence for a destination passed in by the caller, but also takes the
    /// target's rotation and plays no teleport sound.
    /// </summary>
    IEnumerator TeleportToNewLocation(Transform newTransform)
    {
        _teleporting = false;
        _canTeleport = false;

        _screenFade.fadeTime = .35f;
        _screenFade.fadeColor = Color.black;
        _screenFade.FadeOut();

        yield return new WaitForSeconds(.5f);

        transform.position = newTransform.position;
        transform.rotation = newTransform.rotation;

        _screenFade.FadeIn();
        yield return new WaitForSeconds(.35f);

        _canTeleport = true;
    }
}
