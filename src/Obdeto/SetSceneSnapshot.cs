using UnityEngine;

namespace Obdeto
{
    /// <summary>
    /// Sets the scene's starting ambience.
    /// </summary>
    public class SetSceneSnapshot : MonoBehaviour
    {
        [SerializeField] private AmbienceType ambienceType;

        private void Start()
        {
            FindObjectOfType<SnapshotTransition>().SetAmbienceSnapshot(ambienceType);
        }
    }
}
