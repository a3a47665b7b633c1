/*
 * Exposes the single mixedreality pose action by forwarding to
 * SteamVR_Actions.mixedreality_ExternalCamera.
 */
using UnityEngine;
using Valve.VR;
namespace Valve.VR
{
    public class SteamVR_Input_ActionSet_mixedreality : SteamVR_ActionSet
    {
        public virtual SteamVR_Action_Pose ExternalCamera { get { return SteamVR_Actions.mixedreality_ExternalCamera; } }
    }
}
