// Stand-in for the SteamVR plugin's input registry: the arrays SteamVR_Actions fills and reads of the host-set state.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Valve.VR
{
    public static class SteamVR_Input
    {
        public static SteamVR_ActionSet[] actionSets;
        public static SteamVR_Action[] actions;
        public static ISteamVR_Action_In[] actionsIn;
        public static ISteamVR_Action_Out[] actionsOut;
        public static SteamVR_Action_Vibration[] actionsVibration;
        public static SteamVR_Action_Pose[] actionsPose;
        public static SteamVR_Action_Boolean[] actionsBoolean;
        public static SteamVR_Action_Single[] actionsSingle;
        public static SteamVR_Action_Vector2[] actionsVector2;
        public static SteamVR_Action_Vector3[] actionsVector3;
        public static SteamVR_Action_Skeleton[] actionsSkeleton;
        public static ISteamVR_Action_In[] actionsNonPoseNonSkeletonIn;

        private static readonly Dictionary<string, SteamVR_ActionSet> actionSetsByShortName = new();
        private static readonly Dictionary<string, SteamVR_Action> actionsByPath = new();

        public static void PreinitializeActionSetDictionaries()
        {
            actionSetsByShortName.Clear();
            foreach (SteamVR_ActionSet set in actionSets)
                actionSetsByShortName[set.shortName] = set;
        }

        public static void PreinitializeActionDictionaries()
        {
            actionsByPath.Clear();
            foreach (SteamVR_Action action in actions)
                actionsByPath[action.fullPath] = action;
        }

        public static void PreinitializeFinishActionSets()
        {
            foreach (SteamVR_ActionSet set in actionSets)
            {
                var own = new List<SteamVR_Action>();
                foreach (SteamVR_Action action in actions)
                    if (action.fullPath.StartsWith(set.fullPath + "/", StringComparison.Ordinal))
                        own.Add(action);
                set.allActions = own.ToArray();
            }
        }

        // The set by its short name, then the action by the set's path + "/in/<action>"; null when either or the type is missing.
        public static T GetAction<T>(string actionSet, string action) where T : SteamVR_Action =>
            actionSetsByShortName.TryGetValue(actionSet, out SteamVR_ActionSet set)
            && actionsByPath.TryGetValue(set.fullPath + "/in/" + action, out SteamVR_Action found) ? found as T : null;

        public static bool GetState(string actionSet, string action, SteamVR_Input_Sources source) =>
            GetAction<SteamVR_Action_Boolean>(actionSet, action)?.GetState(source) == true;

        public static float GetFloat(string actionSet, string action, SteamVR_Input_Sources source)
        {
            object value = GetAction<SteamVR_Action_Single>(actionSet, action)?.Read(source);
            return value == null ? 0f : Convert.ToSingle(value, CultureInfo.InvariantCulture);
        }

        public static Vector2 GetVector2(string actionSet, string action, SteamVR_Input_Sources source) =>
            GetAction<SteamVR_Action_Vector2>(actionSet, action)?.Read(source) is Vector2 value ? value : Vector2.zero;

        // Host side: clears every action's state; the arrays stay.
        public static void ResetHost()
        {
            foreach (SteamVR_Action action in actions ?? Array.Empty<SteamVR_Action>())
                action.values.Clear();
        }
    }
}
