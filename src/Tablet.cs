/*
 * Runs a deviation checklist through two inspection phases and then a finished state. Start hides
 * the truck items and the done panel. The continue event from either inspection flow swaps the
 * visible items and shows the done panel. Clicking done replaces that panel with the back-to-menu
 * panel and has every item refresh itself. The item list and panels are shared by all of these
 * steps.
 */
using Obdeto;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Checklist of deviations. The truck items are hidden first; continuing shows them and hides the
/// miner items.
/// </summary>
public class Tablet : MonoBehaviour
{
    [SerializeField] protected GameObject workCardCanvas;
    [SerializeField] protected GameObject dialogueCanvas;
    [SerializeField] protected List<TabletObject> tabletObjects;
    [SerializeField] protected GameObject doneButtonPanel;
    [SerializeField] protected GameObject backToMenuPanel;
    [SerializeField] protected Scrollbar verticalScrollBar;
    [SerializeField] protected AnswerDetailPanel summaryPanel;
    private AudioSource audioSource;

    public AnswerDetailPanel SummaryPanel { get => summaryPanel; set => summaryPanel = value; }
    public List<TabletObject> TabletObjects { get => tabletObjects; set => tabletObjects = value; }
    public GameObject DoneButtonPanel { get => doneButtonPanel; set => doneButtonPanel = value; }
    public GameObject BackToMenuPanel { get => backToMenuPanel; set => backToMenuPanel = value; }
    public Scrollbar VerticalScrollBar { get => verticalScrollBar; set => verticalScrollBar = value; }
    public AudioSource AudioSource { get => audioSource; set => audioSource = value; }

    void Start()
    {
        HideTabletObjects(InspectedObject.Truck);
        ToggleDoneButton(false);
    }

    void OnEnable()
    {
        // Both the 2D and VR inspection flows advance the tablet through the same handler.
        InspectPlayer2d.ContinueButtonClicked += ContinueButtonClicked;
        FinishInspectVR.ContinueButtonClicked += ContinueButtonClicked;
    }

    void OnDisable()
    {
        // Unsubscribing mirrors OnEnable so the static events no longer call into a disabled or
        // destroyed tablet.
        InspectPlayer2d.ContinueButtonClicked -= ContinueButtonClicked;
        FinishInspectVR.ContinueButtonClicked -= ContinueButtonClicked;
    }

    private void TabletCheckDone()
    {
        doneButtonPanel.SetActive(false);
        backToMenuPanel.SetActive(true);
        // A value of 1 scrolls the list back to the top.
        verticalScrollBar.value = 1;

        // Items update in list order, after the panels have switched.
        for (int i = 0; i < tabletObjects.Count; i++)
        {
            tabletObjects[i].UpdateTableObject();
        }
    }

    private void ContinueButtonClicked()
    {
        HideTabletObjects(InspectedObject.Miner);

        verticalScrollBar.value = 1;
        ToggleDoneButton(true);
    }

    /// <summary>
    /// Items matching the given object are hidden and every other item is shown, so one call both
    /// hides and reveals. For example, Miner hides the miner items and shows the truck items.
    /// </summary>
    private void HideTabletObjects(InspectedObject inspectedObject)
    {
        for (int i = 0; i < tabletObjects.Count; i++)
        {
            // Every item must have a DeviationSO, otherwise this throws.
            if (tabletObjects[i].DeviationSO.InspectedObject == inspectedObject)
            {
                tabletObjects[i].gameObject.SetActive(false);
            }
            else
            {
                tabletObjects[i].gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Start passes false and ContinueButtonClicked passes true, so the done panel appears only
    /// after continuing.
    /// </summary>
    public virtual void ToggleDoneButton(bool visible)
    {
        doneButtonPanel.SetActive(visible);
    }

    public virtual void DoneButtonClicked()
    {
        TabletCheckDone();
        UISoundManager.instance.PlayButtonClickSound();
    }

    /// <summary>
    /// Fills the summary panel with the item's answer and detail text, then plays the menu-open
    /// sound.
    /// </summary>
    public void ShowSummaryPanel(TabletObject tabletObject)
    {
        summaryPanel.SetPanel(tabletObject.Answer, tabletObject.DetailedInfo);
        UISoundManager.instance.PlayMenuOpenSound();
    }

    /// <summary>
    /// Swaps the work card canvas for the dialogue canvas.
    /// </summary>
    public void NextButtonClicked()
    {
        UISoundManager.instance.PlayButtonClickSound();
        workCardCanvas.SetActive(false);
        dialogueCanvas.SetActive(true);
    }
}
