/*
 * A VR button that plays an optional send sound and then asks its tablet dialogue to send the
 * message to the supervisor.
 */
using UnityEngine;
using Obdeto;

public class TabletDialogueSendMessage : VRButton
{
    [SerializeField] private TabletDialogue tabletDialogue;
    [SerializeField] private SoundEffect sendSound;

    public override void Select()
    {
        if (sendSound != null)
            sendSound.PlaySoundEffect(null);

        tabletDialogue.SendMessageToSupervisor();
    }
}
