/*
 * Exposes the platformer Move and Jump actions, with each getter forwarding to its SteamVR_Actions
 * static property.
 */
using UnityEngine;
using Valve.VR;
namespace Valve.VR
{
    public class SteamVR_Input_ActionSet_platformer : SteamVR_ActionSet
    {
        public virtual SteamVR_Action_Vector2 Move { get { return SteamVR_Actions.platformer_Move; } }

        public virtual SteamVR_Action_Boolean Jump { get { return SteamVR_Actions.platformer_Jump; } }
    }
}
