/*
 * Groups the four buggy actions as typed properties. Each getter forwards to the matching static
 * property of SteamVR_Actions, so it depends on SteamVR_Actions.PreInitialize having run.
 */
using UnityEngine;
using Valve.VR;
namespace Valve.VR
{
    public class SteamVR_Input_ActionSet_buggy : SteamVR_ActionSet
    {
        public virtual SteamVR_Action_Vector2 Steering { get { return SteamVR_Actions.buggy_Steering; } }

        public virtual SteamVR_Action_Single Throttle { get { return SteamVR_Actions.buggy_Throttle; } }

        public virtual SteamVR_Action_Boolean Brake { get { return SteamVR_Actions.buggy_Brake; } }

        public virtual SteamVR_Action_Boolean Reset { get { return SteamVR_Actions.buggy_Reset; } }
    }
}
