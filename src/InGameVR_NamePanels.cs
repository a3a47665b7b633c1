/*
 * VR button that raises the static ShowNamePanelsVRClicked event, flips its own showPanels flag,
 * relabels itself with the matching localized text and plays an AudioSource. The flag starts
 * false, so Start shows the "show" text, and it is kept apart from the 2D menu's flag.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class InGameVR_NamePanels : VRButton
{
    private AudioSource audioSource;
    public static UnityAction ShowNamePanelsVRClicked;

    [SerializeField] private Text buttonText;
    private bool showPanels;
    private bool canPress = true;

    private void Awake()
    {
        // Searches this object and its parents, and Select allows the result to be null.
        audioSource = GetComponentInParent<AudioSource>();
    }

    private void Start()
    {
        ChangeText();
    }
    public override void Select()
    {
        // At least one listener must be subscribed before Select, since invoking a null delegate
        // throws.
        ShowNamePanelsVRClicked.Invoke();
        showPanels = !showPanels;
        ChangeText();

        if (audioSource != null)
        {
            audioSource.Play();
        }
    }
    private void ChangeText()
    {
        // The label names the next action: while panels are shown it offers to hide them.
        if (showPanels)
        {
            buttonText.text = LocalizationManager.Instance.GetLocalization("_hideNamePanels");
        }
        else
        {
            buttonText.text = LocalizationManager.Instance.GetLocalization("_showNamePanels");
        }
    }
}
