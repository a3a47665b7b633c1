using System.Collections;
using UnityEngine;

namespace Obdeto
{
    /// <summary>
    /// Footsteps while moving: one random clip, then a pause of stepInterval before the next.
    /// </summary>
    public class MovementSound : MonoBehaviour
    {
        [SerializeField] private AudioSource audioSource;
        [SerializeField] private AudioClip[] footstepClips;
        [SerializeField] private float stepInterval = 0.5f;

        private bool isStepping;

        public IEnumerator PlayFootstep(float speed)
        {
            if (isStepping || speed < 0.01f)
                yield break;

            isStepping = true;
            audioSource.clip = footstepClips[Random.Range(0, footstepClips.Length)];
            audioSource.Play();
            yield return new WaitForSeconds(stepInterval);
            isStepping = false;
        }
    }
}
