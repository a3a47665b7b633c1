using UnityEngine;
using Valve.VR;
namespace Valve.VR
{
    /// <summary>
    /// Typed view of /actions/default. Properties call SteamVR_Actions getters on each read.
    /// </summary>
    public class SteamVR_Input_ActionSet_default : SteamVR_ActionSet
    {
        public virtual SteamVR_Action_Boolean InteractUI { get { return SteamVR_Actions.default_InteractUI; } }

        public virtual SteamVR_Action_Boolean Teleport { get { return SteamVR_Actions.default_Teleport; } }

        public virtual SteamVR_Action_Boolean GrabPinch { get { return SteamVR_Actions.default_GrabPinch; } }

        public virtual SteamVR_Action_Boolean GrabGrip { get { return SteamVR_Actions.default_GrabGrip; } }

        public virtual SteamVR_Action_Pose Pose { get { return SteamVR_Actions.default_Pose; } }

        public virtual SteamVR_Action_Skeleton SkeletonLeftHand { get { return SteamVR_Actions.default_SkeletonLeftHand; } }

        public virtual SteamVR_Action_Skeleton SkeletonRightHand { get { return SteamVR_Actions.default_SkeletonRightHand; } }

        public virtual SteamVR_Action_Single Squeeze { get { return SteamVR_Actions.default_Squeeze; } }

        public virtual SteamVR_Action_Boolean HeadsetOnHead { get { return SteamVR_Actions.default_HeadsetOnHead; } }

        public virtual SteamVR_Action_Boolean SnapTurnLeft { get { return SteamVR_Actions.default_SnapTurnLeft; } }

        public virtual SteamVR_Action_Boolean SnapTurnRight { get { return SteamVR_Actions.default_SnapTurnRight; } }

        public virtual SteamVR_Action_Vector2 TouchpadTouch { get { return SteamVR_Actions.default_TouchpadTouch; } }

        public virtual SteamVR_Action_Boolean MenuButton { get { return SteamVR_Actions.default_MenuButton; } }

        public virtual SteamVR_Action_Boolean GripSqueeze { get { return SteamVR_Actions.default_GripSqueeze; } }

        public virtual SteamVR_Action_Vector2 DPad { get { return SteamVR_Actions.default_DPad; } }

        public virtual SteamVR_Action_Boolean TouchpadClick { get { return SteamVR_Actions.default_TouchpadClick; } }
    }
}
