using UnityEngine;

/// <summary>
/// Holds the shared PowerOn flag that blinkers, headlights, toggles and gauges read and PowerButton
/// flips.
/// </summary>
public class LightSystem : MonoBehaviour
{
    [SerializeField] private Blinkers blinkers;
    [SerializeField] private GameObject headLights;
    [SerializeField] private bool powerOn;

    public bool PowerOn { get => powerOn; set => powerOn = value; }


    void Start()
    {

    }

    void Update()
    {

    }
}
