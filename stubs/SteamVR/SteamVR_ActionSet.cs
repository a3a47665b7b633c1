// Stand-in for the SteamVR plugin's action sets: a set's path, short name and actions.
using System;

namespace Valve.VR
{
    public class SteamVR_ActionSet
    {
        public string fullPath;
        public string shortName;
        public SteamVR_Action[] allActions = Array.Empty<SteamVR_Action>();

        public static T Create<T>(string path) where T : SteamVR_ActionSet, new() =>
            new T { fullPath = path, shortName = path.Substring(path.LastIndexOf('/') + 1) };

        // A copy shares the original's state, so the original itself is handed back.
        public T GetCopy<T>() where T : SteamVR_ActionSet => (T)this;
    }
}
