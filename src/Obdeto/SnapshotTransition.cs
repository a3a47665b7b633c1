using UnityEngine;
using UnityEngine.Audio;

namespace Obdeto
{
    /// <summary>
    /// Blends the audio mixer to the snapshot of the chosen ambience.
    /// </summary>
    public class SnapshotTransition : MonoBehaviour
    {
        [SerializeField] private AudioMixerSnapshot outsideSnapshot, insideSnapshot;
        [SerializeField] private float transitionTime = 1f;

        public void SetAmbienceSnapshot(AmbienceType type)
        {
            (type == AmbienceType.inside ? insideSnapshot : outsideSnapshot).TransitionTo(transitionTime);
        }
    }
}
