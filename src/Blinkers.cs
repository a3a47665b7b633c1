/*
 * Drives left and right indicator objects from an integer mode that ToggleBlinkers cycles through:
 * 0 off, 1 left, 2 right. Each frame Update checks LightSystem power and the mode, and starts one
 * Blink coroutine at a time, using canStartCoroutine as a latch. Each Blink run flips the chosen
 * side on or off, plays clip A when it turns on and clip B when it turns off, then waits. When the
 * isOk value read from DeviationInvisible is false, one side is picked at random and that side
 * never lights. Power off or mode 0 stops any running Blink and hides both sides.
 */
using UnityEngine;

public class Blinkers : MonoBehaviour
{
    private DeviationInvisible deviationInvisible;
    private LightSystem lightSystem;
    [SerializeField] private GameObject blinkerL;
    [SerializeField] private GameObject blinkerR;
    [SerializeField] private AudioSource audioLeft, audioRight;
    [SerializeField] private AudioClip blinkerClipA, blinkerClipB;
    /// <summary>
    /// Copied once in Start, so later changes to the DeviationInvisible value are not seen here.
    /// </summary>
    private bool isOk;
    /// <summary>
    /// Only 1 and 2 light a side; any other positive value starts a Blink that does nothing and
    /// returns at once.
    /// </summary>
    public int blinkingInt = 0;
    /// <summary>
    /// Cleared at the start of Blink and set again at its end or in StopBlinking, so Update never
    /// runs two Blink coroutines together.
    /// </summary>
    bool canStartCoroutine = true;

    private enum deviations
    {
        none, left, right
    }

    /// <summary>
    /// Stays at its default, none, when isOk is true, so both sides work.
    /// </summary>
    private deviations deviation;

    public int Blinking { get => blinkingInt; set => blinkingInt = value; }

    private void Start()
    {
        deviationInvisible = GetComponent<DeviationInvisible>();
        lightSystem = FindObjectOfType<LightSystem>();

        isOk = deviationInvisible.isOk;
        if(!isOk)
        {
            // The integer Range excludes its upper bound, so this draws 0 or 1 and picks left or
            // right with equal chance.
            deviation = Random.Range(0, 2) == 0 ? deviations.left : deviations.right;
        }
    }

    private void Update()
    {
        // Power is checked before the mode, so the lights go dark with power off even while a mode
        // is still set.
        if(!lightSystem.PowerOn)
        {
            StopBlinking();
            return;
        }

        if(blinkingInt > 0)
        {
            if(canStartCoroutine)
            {
                StartCoroutine(Blink());
            }
        }
        else
        {
            StopBlinking();
        }
    }

    private System.Collections.IEnumerator Blink()
    {
        canStartCoroutine = false;
        if (blinkingInt == 1)
        {
            // The other side is switched off first, so changing mode never leaves both sides lit.
            blinkerR.SetActive(false);
            if (deviation != deviations.left)
            {
                // Each run inverts the current state, so runs alternate on and off every 0.5 s,
                // giving one full blink per second.
                blinkerL.SetActive(!blinkerL.activeInHierarchy);
                if (blinkerL.activeInHierarchy)
                {
                    audioLeft.clip = blinkerClipA;
                }
                else
                {
                    audioLeft.clip = blinkerClipB;
                }
                audioLeft.Play();
                yield return new WaitForSeconds(0.5f);
            }
            else
            {
                // For the faulty side nothing lights; the shorter wait only paces how often Update
                // restarts the coroutine.
                yield return new WaitForSeconds(0.25f);
            }
        }
        else if (blinkingInt == 2)
        {
            blinkerL.SetActive(false);
            if (deviation != deviations.right)
            {
                blinkerR.SetActive(!blinkerR.activeInHierarchy);
                if (blinkerR.activeInHierarchy)
                {
                    audioRight.clip = blinkerClipA;
                }
                else
                {
                    audioRight.clip = blinkerClipB;
                }
                audioRight.Play();
                yield return new WaitForSeconds(0.5f);
            }
            else
            {
                yield return new WaitForSeconds(0.25f);
            }
        }

        // Reopens the latch so Update can start the next Blink on a following frame.
        canStartCoroutine = true;
    }

    private void StopBlinking()
    {
        // A Blink stopped during its wait never reaches its own reset of the latch, which is why
        // the latch is set again below.
        StopAllCoroutines();
        blinkerL.SetActive(false);
        blinkerR.SetActive(false);
        canStartCoroutine = true;
    }

    public void ToggleBlinkers()
    {
        // Cycles 0 to 1 to 2 and back to 0, so three presses return to off.
        if(blinkingInt < 2)
        {
            blinkingInt++;
        }
        else
        {
            blinkingInt = 0;
        }
    }
}
