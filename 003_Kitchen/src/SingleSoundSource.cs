using UnityEngine;

namespace Kitchen
{
    /// <summary>
    /// Plays one clip at a time through its audio source.
    /// </summary>
    public class SingleSoundSource : MonoBehaviour
    {
        [SerializeField] AudioSource Source;

        /// <summary>
        /// The category would pick the engine's mixer group; the clip plays on the next Play.
        /// </summary>
        public void Configure(SoundCategory category, AudioClip clip)
        {
            Source.clip = clip;
        }

        public void Play()
        {
            Source.Play();
        }
    }
}
