using UnityEngine;

namespace Obdeto
{
    /// <summary>
    /// Plays the sound of the place left at once and the sound of the place reached after a delay.
    /// </summary>
    public class TeleportSound : MonoBehaviour
    {
        [SerializeField] private AudioSource fromSource, toSource;
        [SerializeField] private AudioClip[] locationClips;
        [SerializeField] private float delay = 0.5f;

        public void PlayTeleportSound(TeleportLocationSound from, TeleportLocationSound to)
        {
            fromSource.clip = locationClips[(int)from];
            fromSource.Play();
            toSource.clip = locationClips[(int)to];
            toSource.PlayDelayed(delay);
        }

        public void PlayTeleportWithSameTargetLocation(TeleportLocationSound location)
        {
            PlayTeleportSound(location, location);
        }
    }
}
