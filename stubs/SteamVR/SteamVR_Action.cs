// Stand-in for the SteamVR plugin's input actions: sources, action types, per-source state set by the host.
using System.Collections.Generic;

namespace Valve.VR
{
    public enum SteamVR_Input_Sources { LeftHand, RightHand }

    public interface ISteamVR_Action_In { }

    public interface ISteamVR_Action_Out { }

    public abstract class SteamVR_Action
    {
        public string fullPath;

        // The state the host gave this action, per source.
        internal readonly Dictionary<SteamVR_Input_Sources, object> values = new();

        public static T Create<T>(string path) where T : SteamVR_Action, new() => new T { fullPath = path };

        // A copy shares the original's state, so the original itself is handed back.
        public T GetCopy<T>() where T : SteamVR_Action => (T)this;

        // Host side: sets this action's value (bool, float or Vector2) for one source.
        public void SetValue(SteamVR_Input_Sources source, object value) => values[source] = value;

        internal object Read(SteamVR_Input_Sources source) => values.TryGetValue(source, out object value) ? value : null;
    }

    public class SteamVR_Action_Boolean : SteamVR_Action, ISteamVR_Action_In
    {
        // True while any source holds true.
        public bool state
        {
            get
            {
                foreach (object value in values.Values)
                    if (value is bool held && held)
                        return true;
                return false;
            }
        }

        public bool GetState(SteamVR_Input_Sources source) => Read(source) is bool held && held;
    }

    public class SteamVR_Action_Single : SteamVR_Action, ISteamVR_Action_In { }

    public class SteamVR_Action_Vector2 : SteamVR_Action, ISteamVR_Action_In { }

    public class SteamVR_Action_Vector3 : SteamVR_Action, ISteamVR_Action_In { }

    public class SteamVR_Action_Pose : SteamVR_Action, ISteamVR_Action_In { }

    public class SteamVR_Action_Skeleton : SteamVR_Action_Pose { }

    public class SteamVR_Action_Vibration : SteamVR_Action, ISteamVR_Action_Out { }
}
