using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Switch button with its own on state: each frame, every listed object is active only when both
/// isOn and LightSystem.PowerOn are true, so cutting power hides them but keeps the switch state.
/// Interact flips the state, plays the child toggle sound with the new state if one exists, and
/// then the base click.
/// </summary>
public class ToggleButton : Button3D
{
    [SerializeField] List<GameObject> obj;

    LightSystem lightSystem;
    private bool isOn;
    private Obdeto.BrakePedalSound brakeSound;

    private void Start()
    {
        lightSystem = FindObjectOfType<LightSystem>();
        brakeSound = GetComponentInChildren<Obdeto.BrakePedalSound>();
    }

    protected override void Update()
    {
        // Keeps the base touch handling, which may call Interact.
        base.Update();

        bool value = lightSystem.PowerOn && isOn ? true : false;

        for (int i = 0; i < obj.Count; i++)
        {
            obj[i].SetActive(value);
        }
    }

    public override void Interact()
    {
        isOn = !isOn;

        if(brakeSound != null)
        {
            brakeSound.PlayBrakeSound(isOn);
        }
        base.Interact();
    }
}
