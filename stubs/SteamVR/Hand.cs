// Stand-in for the SteamVR Interaction System's hand: only its grab-grip action, which the scene sets.
namespace Valve.VR.InteractionSystem
{
    public class Hand : UnityEngine.MonoBehaviour
    {
        public SteamVR_Action_Boolean grabGripAction;
    }
}
