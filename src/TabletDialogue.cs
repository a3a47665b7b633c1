using UnityEngine;

/// <summary>
/// Message exchange with the supervisor after the work card is done.
/// </summary>
public class TabletDialogue : MonoBehaviour
{
    [SerializeField] private GameObject playerMessage, supervisorReply, doneButton, sendButton;

    public void SendMessageToSupervisor()
    {
        playerMessage.SetActive(true);
        supervisorReply.SetActive(true);
        doneButton.SetActive(true);
        sendButton.SetActive(false);
    }
}
