/*
 * Registers the program's four SteamVR action sets and twenty-three input actions with
 * SteamVR_Input, and exposes each one through a static property. PreInitialize is the only public
 * entry point. It creates the sets by path and has SteamVR_Input build its set dictionaries. It
 * then creates the actions, fills SteamVR_Input's typed action arrays from the properties, and
 * lets SteamVR_Input build its action dictionaries and finish the sets. Each public property
 * returns GetCopy on a private static field, and those fields hold null until PreInitialize has
 * assigned them.
 */
using UnityEngine;
using Valve.VR;
namespace Valve.VR
{
	public class SteamVR_Actions
	{
		/// <summary>
		/// Holds the instance created in StartPreInitActionSets and is null before then; the public
		/// properties read these fields through GetCopy rather than returning them directly.
		/// </summary>
		private static SteamVR_Input_ActionSet_default p__default;
		/// <summary>
		/// Returns whatever GetCopy yields for the stored set, so reading it before PreInitialize
		/// works on a null field.
		/// </summary>
		public static SteamVR_Input_ActionSet_default _default { get { return p__default.GetCopy<SteamVR_Input_ActionSet_default>(); } }

		private static SteamVR_Input_ActionSet_platformer p_platformer;
		public static SteamVR_Input_ActionSet_platformer platformer { get { return p_platformer.GetCopy<SteamVR_Input_ActionSet_platformer>(); } }

		private static SteamVR_Input_ActionSet_buggy p_buggy;
		public static SteamVR_Input_ActionSet_buggy buggy { get { return p_buggy.GetCopy<SteamVR_Input_ActionSet_buggy>(); } }

		private static SteamVR_Input_ActionSet_mixedreality p_mixedreality;
		public static SteamVR_Input_ActionSet_mixedreality mixedreality { get { return p_mixedreality.GetCopy<SteamVR_Input_ActionSet_mixedreality>(); } }

		/// <summary>
		/// Creates one set per path and publishes them in SteamVR_Input.actionSets. Each path is
		/// the prefix of the action paths in PreInitActions, for example "/actions/buggy" for
		/// "/actions/buggy/in/Brake".
		/// </summary>
		private static void StartPreInitActionSets()
		{
			p__default = SteamVR_ActionSet.Create<SteamVR_Input_ActionSet_default>("/actions/default");
			p_platformer = SteamVR_ActionSet.Create<SteamVR_Input_ActionSet_platformer>("/actions/platformer");
			p_buggy = SteamVR_ActionSet.Create<SteamVR_Input_ActionSet_buggy>("/actions/buggy");
			p_mixedreality = SteamVR_ActionSet.Create<SteamVR_Input_ActionSet_mixedreality>("/actions/mixedreality");
			// Reads the sets through the public properties, so the four Create calls above must
			// come first; the array order default, platformer, buggy, mixedreality matches the
			// order of creation.
			SteamVR_Input.actionSets = new SteamVR_ActionSet[] { _default, platformer, buggy, mixedreality };
		}
		
		/// <summary>
		/// Each action has the same pair: a private field set once in PreInitActions, and a public
		/// property that upcasts it to SteamVR_Action and returns GetCopy on it. A new action needs
		/// a field, a property, a Create call and entries in the arrays of InitializeActionArrays.
		/// </summary>
		private static SteamVR_Action_Boolean p_default_InteractUI;
		public static SteamVR_Action_Boolean default_InteractUI { get { return ((SteamVR_Action)p_default_InteractUI).GetCopy<SteamVR_Action_Boolean>(); } }

		private static SteamVR_Action_Boolean p_default_Teleport;
		public static SteamVR_Action_Boolean default_Teleport { get { return ((SteamVR_Action)p_default_Teleport).GetCopy<SteamVR_Action_Boolean>(); } }

		private static SteamVR_Action_Boolean p_default_GrabPinch;
		public static SteamVR_Action_Boolean default_GrabPinch { get { return ((SteamVR_Action)p_default_GrabPinch).GetCopy<SteamVR_Action_Boolean>(); } }

		private static SteamVR_Action_Boolean p_default_GrabGrip;
		public static SteamVR_Action_Boolean default_GrabGrip { get { return ((SteamVR_Action)p_default_GrabGrip).GetCopy<SteamVR_Action_Boolean>(); } }

		private static SteamVR_Action_Pose p_default_Pose;
		public static SteamVR_Action_Pose default_Pose { get { return ((SteamVR_Action)p_default_Pose).GetCopy<SteamVR_Action_Pose>(); } }

		private static SteamVR_Action_Skeleton p_default_SkeletonLeftHand;
		public static SteamVR_Action_Skeleton default_SkeletonLeftHand { get { return ((SteamVR_Action)p_default_SkeletonLeftHand).GetCopy<SteamVR_Action_Skeleton>(); } }

		private static SteamVR_Action_Skeleton p_default_SkeletonRightHand;
		public static SteamVR_Action_Skeleton default_SkeletonRightHand { get { return ((SteamVR_Action)p_default_SkeletonRightHand).GetCopy<SteamVR_Action_Skeleton>(); } }

		private static SteamVR_Action_Single p_default_Squeeze;
		public static SteamVR_Action_Single default_Squeeze { get { return ((SteamVR_Action)p_default_Squeeze).GetCopy<SteamVR_Action_Single>(); } }

		private static SteamVR_Action_Boolean p_default_HeadsetOnHead;
		public static SteamVR_Action_Boolean default_HeadsetOnHead { get { return ((SteamVR_Action)p_default_HeadsetOnHead).GetCopy<SteamVR_Action_Boolean>(); } }

		private static SteamVR_Action_Boolean p_default_SnapTurnLeft;
		public static SteamVR_Action_Boolean default_SnapTurnLeft { get { return ((SteamVR_Action)p_default_SnapTurnLeft).GetCopy<SteamVR_Action_Boolean>(); } }

		private static SteamVR_Action_Boolean p_default_SnapTurnRight;
		public static SteamVR_Action_Boolean default_SnapTurnRight { get { return ((SteamVR_Action)p_default_SnapTurnRight).GetCopy<SteamVR_Action_Boolean>(); } }

		private static SteamVR_Action_Vector2 p_default_TouchpadTouch;
		public static SteamVR_Action_Vector2 default_TouchpadTouch { get { return ((SteamVR_Action)p_default_TouchpadTouch).GetCopy<SteamVR_Action_Vector2>(); } }

		private static SteamVR_Action_Boolean p_default_MenuButton;
		public static SteamVR_Action_Boolean default_MenuButton { get { return ((SteamVR_Action)p_default_MenuButton).GetCopy<SteamVR_Action_Boolean>(); } }

		private static SteamVR_Action_Boolean p_default_GripSqueeze;
		public static SteamVR_Action_Boolean default_GripSqueeze { get { return ((SteamVR_Action)p_default_GripSqueeze).GetCopy<SteamVR_Action_Boolean>(); } }

		private static SteamVR_Action_Vector2 p_default_DPad;
		public static SteamVR_Action_Vector2 default_DPad { get { return ((SteamVR_Action)p_default_DPad).GetCopy<SteamVR_Action_Vector2>(); } }

		private static SteamVR_Action_Boolean p_default_TouchpadClick;
		public static SteamVR_Action_Boolean default_TouchpadClick { get { return ((SteamVR_Action)p_default_TouchpadClick).GetCopy<SteamVR_Action_Boolean>(); } }

		private static SteamVR_Action_Vector2 p_platformer_Move;
		public static SteamVR_Action_Vector2 platformer_Move { get { return ((SteamVR_Action)p_platformer_Move).GetCopy<SteamVR_Action_Vector2>(); } }

		private static SteamVR_Action_Boolean p_platformer_Jump;
		public static SteamVR_Action_Boolean platformer_Jump { get { return ((SteamVR_Action)p_platformer_Jump).GetCopy<SteamVR_Action_Boolean>(); } }

		private static SteamVR_Action_Vector2 p_buggy_Steering;
		public static SteamVR_Action_Vector2 buggy_Steering { get { return ((SteamVR_Action)p_buggy_Steering).GetCopy<SteamVR_Action_Vector2>(); } }

		private static SteamVR_Action_Single p_buggy_Throttle;
		public static SteamVR_Action_Single buggy_Throttle { get { return ((SteamVR_Action)p_buggy_Throttle).GetCopy<SteamVR_Action_Single>(); } }

		private static SteamVR_Action_Boolean p_buggy_Brake;
		public static SteamVR_Action_Boolean buggy_Brake { get { return ((SteamVR_Action)p_buggy_Brake).GetCopy<SteamVR_Action_Boolean>(); } }

		private static SteamVR_Action_Boolean p_buggy_Reset;
		public static SteamVR_Action_Boolean buggy_Reset { get { return ((SteamVR_Action)p_buggy_Reset).GetCopy<SteamVR_Action_Boolean>(); } }

		private static SteamVR_Action_Pose p_mixedreality_ExternalCamera;
		public static SteamVR_Action_Pose mixedreality_ExternalCamera { get { return ((SteamVR_Action)p_mixedreality_ExternalCamera).GetCopy<SteamVR_Action_Pose>(); } }

		/// <summary>
		/// Sorts the actions into SteamVR_Input's arrays by kind. It reads every action through its
		/// public property, so it only gives real entries after PreInitActions has filled the
		/// fields; run earlier, every entry would come from a null field.
		/// </summary>
		private static void InitializeActionArrays()
		{
			// The full list holds 23 actions, and all of them are inputs, so actionsIn holds the
			// same 23 in the same order.
			SteamVR_Input.actions = new SteamVR_Action[] { default_InteractUI,default_Teleport,default_GrabPinch,default_GrabGrip,default_Pose,default_SkeletonLeftHand,default_SkeletonRightHand,default_Squeeze,default_HeadsetOnHead,default_SnapTurnLeft,default_SnapTurnRight,default_TouchpadTouch,default_MenuButton,default_GripSqueeze,default_DPad,default_TouchpadClick,platformer_Move,platformer_Jump,buggy_Steering,buggy_Throttle,buggy_Brake,buggy_Reset,mixedreality_ExternalCamera,};
			SteamVR_Input.actionsIn = new ISteamVR_Action_In[] { default_InteractUI,default_Teleport,default_GrabPinch,default_GrabGrip,default_Pose,default_SkeletonLeftHand,default_SkeletonRightHand,default_Squeeze,default_HeadsetOnHead,default_SnapTurnLeft,default_SnapTurnRight,default_TouchpadTouch,default_MenuButton,default_GripSqueeze,default_DPad,default_TouchpadClick,platformer_Move,platformer_Jump,buggy_Steering,buggy_Throttle,buggy_Brake,buggy_Reset,mixedreality_ExternalCamera,};
			// No output or vibration actions are defined, so these get empty arrays rather than
			// being left unset.
			SteamVR_Input.actionsOut = new ISteamVR_Action_Out[] {  };
			SteamVR_Input.actionsVibration = new SteamVR_Action_Vibration[] {  };
			// The typed arrays split the 23 actions with no overlap: 2 pose, 13 boolean, 2 single,
			// 4 Vector2, 0 Vector3 and 2 skeleton, which sum to 23.
			SteamVR_Input.actionsPose = new SteamVR_Action_Pose[] { default_Pose,mixedreality_ExternalCamera,};
			SteamVR_Input.actionsBoolean = new SteamVR_Action_Boolean[] { default_InteractUI,default_Teleport,default_GrabPinch,default_GrabGrip,default_HeadsetOnHead,default_SnapTurnLeft,default_SnapTurnRight,default_MenuButton,default_GripSqueeze,default_TouchpadClick,platformer_Jump,buggy_Brake,buggy_Reset,};
			SteamVR_Input.actionsSingle = new SteamVR_Action_Single[] { default_Squeeze,buggy_Throttle,};
			SteamVR_Input.actionsVector2 = new SteamVR_Action_Vector2[] { default_TouchpadTouch,default_DPad,platformer_Move,buggy_Steering,};
			SteamVR_Input.actionsVector3 = new SteamVR_Action_Vector3[] {  };
			SteamVR_Input.actionsSkeleton = new SteamVR_Action_Skeleton[] { default_SkeletonLeftHand,default_SkeletonRightHand,};
			// Every input except the pose and skeleton actions: 23 minus 2 pose and 2 skeleton
			// leaves the 19 listed here. A new boolean, single or vector action belongs here as
			// well as in its typed array to keep this split intact.
			SteamVR_Input.actionsNonPoseNonSkeletonIn = new ISteamVR_Action_In[] { default_InteractUI,default_Teleport,default_GrabPinch,default_GrabGrip,default_Squeeze,default_HeadsetOnHead,default_SnapTurnLeft,default_SnapTurnRight,default_TouchpadTouch,default_MenuButton,default_GripSqueeze,default_DPad,default_TouchpadClick,platformer_Move,platformer_Jump,buggy_Steering,buggy_Throttle,buggy_Brake,buggy_Reset,};
		}

		/// <summary>
		/// Creates each action from its path, which is the set path followed by "/in/" and the
		/// action name. The generic argument fixes the action's kind and matches the field's type
		/// and the typed array the action is later put into.
		/// </summary>
		private static void PreInitActions()
		{
			p_default_InteractUI = SteamVR_Action.Create<SteamVR_Action_Boolean>("/actions/default/in/InteractUI");
			p_default_Teleport = SteamVR_Action.Create<SteamVR_Action_Boolean>("/actions/default/in/Teleport");
			p_default_GrabPinch = SteamVR_Action.Create<SteamVR_Action_Boolean>("/actions/default/in/GrabPinch");
			p_default_GrabGrip = SteamVR_Action.Create<SteamVR_Action_Boolean>("/actions/default/in/GrabGrip");
			p_default_Pose = SteamVR_Action.Create<SteamVR_Action_Pose>("/actions/default/in/Pose");
			p_default_SkeletonLeftHand = SteamVR_Action.Create<SteamVR_Action_Skeleton>("/actions/default/in/SkeletonLeftHand");
			p_default_SkeletonRightHand = SteamVR_Action.Create<SteamVR_Action_Skeleton>("/actions/default/in/SkeletonRightHand");
			p_default_Squeeze = SteamVR_Action.Create<SteamVR_Action_Single>("/actions/default/in/Squeeze");
			p_default_HeadsetOnHead = SteamVR_Action.Create<SteamVR_Action_Boolean>("/actions/default/in/HeadsetOnHead");
			p_default_SnapTurnLeft = SteamVR_Action.Create<SteamVR_Action_Boolean>("/actions/default/in/SnapTurnLeft");
			p_default_SnapTurnRight = SteamVR_Action.Create<SteamVR_Action_Boolean>("/actions/default/in/SnapTurnRight");
			p_default_TouchpadTouch = SteamVR_Action.Create<SteamVR_Action_Vector2>("/actions/default/in/TouchpadTouch");
			p_default_MenuButton = SteamVR_Action.Create<SteamVR_Action_Boolean>("/actions/default/in/MenuButton");
			p_default_GripSqueeze = SteamVR_Action.Create<SteamVR_Action_Boolean>("/actions/default/in/GripSqueeze");
			p_default_DPad = SteamVR_Action.Create<SteamVR_Action_Vector2>("/actions/default/in/DPad");
			p_default_TouchpadClick = SteamVR_Action.Create<SteamVR_Action_Boolean>("/actions/default/in/TouchpadClick");
			p_platformer_Move = SteamVR_Action.Create<SteamVR_Action_Vector2>("/actions/platformer/in/Move");
			p_platformer_Jump = SteamVR_Action.Create<SteamVR_Action_Boolean>("/actions/platformer/in/Jump");
			p_buggy_Steering = SteamVR_Action.Create<SteamVR_Action_Vector2>("/actions/buggy/in/Steering");
			p_buggy_Throttle = SteamVR_Action.Create<SteamVR_Action_Single>("/actions/buggy/in/Throttle");
			p_buggy_Brake = SteamVR_Action.Create<SteamVR_Action_Boolean>("/actions/buggy/in/Brake");
			p_buggy_Reset = SteamVR_Action.Create<SteamVR_Action_Boolean>("/actions/buggy/in/Reset");
			p_mixedreality_ExternalCamera = SteamVR_Action.Create<SteamVR_Action_Pose>("/actions/mixedreality/in/ExternalCamera");
		}

		/// <summary>
		/// Order matters within this class: StartPreInitActionSets reads the set fields it has just
		/// created, and InitializeActionArrays reads the fields that PreInitActions sets. The
		/// SteamVR_Input calls come after the data they work on: set dictionaries after the sets
		/// exist, action dictionaries after the arrays are filled, and finishing the sets last.
		/// </summary>
		public static void PreInitialize()
		{
			StartPreInitActionSets();
			SteamVR_Input.PreinitializeActionSetDictionaries();
			PreInitActions();
			InitializeActionArrays();
			SteamVR_Input.PreinitializeActionDictionaries();
			SteamVR_Input.PreinitializeFinishActionSets();
		}
	}
}
