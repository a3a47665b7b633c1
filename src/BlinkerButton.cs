/*
 * Steps the scene's Blinkers through its modes on each press, then runs the base button's sound.
 */
using UnityEngine;

public class BlinkerButton : Button3D
{
    private Blinkers blinkers;

    private void Start()
    {
        blinkers = FindObjectOfType<Blinkers>();
    }

    public override void Interact()
    {
        blinkers.ToggleBlinkers();
        base.Interact();
    }
}
