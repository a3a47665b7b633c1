using UnityEngine;

namespace Obdeto
{
    /// <summary>
    /// Plays one of its clips at random, on the given source or on its own.
    /// </summary>
    public class SoundEffect : MonoBehaviour
    {
        [SerializeField] private AudioClip[] clips;

        private AudioSource source;

        private void Awake()
        {
            source = GetComponent<AudioSource>();
        }

        public void PlaySoundEffect(AudioSource audioSource)
        {
            AudioSource target = audioSource != null ? audioSource : source;
            target.clip = clips[Random.Range(0, clips.Length)];
            target.Play();
        }
    }
}
