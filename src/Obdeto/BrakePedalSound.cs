/*
 * Plays a randomly chosen brake-on or brake-off clip through the AudioSource on the same
 * GameObject, with slight pitch variation and a short delay.
 */
using UnityEngine;

namespace Obdeto
{
    public class BrakePedalSound : MonoBehaviour
    {
        
        [SerializeField] private AudioClip[] onClips;
        [SerializeField] private AudioClip[] offClips;

        private AudioSource source;



        private void Awake()
        {
            // Cached once here, so PlayBrakeSound relies on Awake having run first.
            source = GetComponent<AudioSource>();
        }

        public void PlayBrakeSound(bool brakeToggle)
        {
            if(source == null) Debug.LogError("No audio source found!");

            if(brakeToggle)
            {
                if (onClips.Length > 1)
                {
                    // The int overload of Random.Range excludes its maximum, so with 3 clips the
                    // index is 0, 1 or 2.
                    source.clip = onClips[Random.Range(0, onClips.Length)]; 
                }
                else
                {
                    // An empty onClips array makes this index throw IndexOutOfRangeException.
                    source.clip = onClips[0];
                }
                // Varies pitch between 0.9 and 1 so repeated presses don't sound identical.
                source.pitch = Random.Range(0.9f, 1f);
                // Playback starts 0.1 seconds after the call.
                source.PlayDelayed(0.1f);
            } else if (brakeToggle == false)
            {
                if (offClips.Length > 1)
                {
                    source.clip = offClips[Random.Range(0, offClips.Length)];
                }
                else
                {
                    source.clip = offClips[0];
                }
                source.pitch = Random.Range(0.9f, 1f);
                source.PlayDelayed(0.1f);
            }
        }
    }
}
