using UnityEngine;

/// <summary>
/// Picks warm or not warm at Start with equal chance, and each frame eases a gauge pointer toward
/// warmRot only when power is on and the vehicle is warm, otherwise toward defaultRot.
/// </summary>
public class VehicleTemperature : MonoBehaviour
{
    private bool isWarm;
    [SerializeField] private GameObject tempPointer;

    public bool IsWarm { get => isWarm; }

    private LightSystem lightSystem;

    [SerializeField] private Vector3 defaultRot;
    [SerializeField] private Vector3 warmRot;

    private void Start()
    {
        lightSystem = FindObjectOfType<LightSystem>();

        // The integer Range excludes 2, so 0 or 1 is drawn, a 50/50 split.
        isWarm = Random.Range(0, 2) == 0 ? true : false;
    }

    private void Update()
    {
        Quaternion rot = lightSystem.PowerOn ? isWarm ? Quaternion.Euler(warmRot) : Quaternion.Euler(defaultRot) : Quaternion.Euler(defaultRot);
        // Moves 1% of the remaining angle per frame, e.g. a 50° gap becomes 49.5°, so the needle
        // drifts slowly.
        tempPointer.transform.localRotation = Quaternion.Lerp(tempPointer.transform.localRotation, rot, 0.01f);
    }
}
