using UnityEngine;

namespace Obdeto
{
    /// <summary>
    /// Scene's UI sounds: button click, menu open and close, and the teleport sounds.
    /// </summary>
    public class UISoundManager : MonoBehaviour
    {
        public static UISoundManager instance;
        public TeleportSound teleportSound;

        [SerializeField] private AudioSource audioSource;
        [SerializeField] private AudioClip buttonClickClip, menuOpenClip, menuCloseClip;

        private void Awake()
        {
            instance = this;
        }

        public void PlayButtonClickSound()
        {
            Play(buttonClickClip);
        }

        public void PlayMenuOpenSound()
        {
            Play(menuOpenClip);
        }

        public void PlayMenuCloseSound()
        {
            Play(menuCloseClip);
        }

        private void Play(AudioClip clip)
        {
            audioSource.clip = clip;
            audioSource.Play();
        }
    }
}
