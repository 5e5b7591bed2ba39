using UnityEngine;

namespace Kitchen
{
    /// <summary>
    /// Plays one clip at a time through its audio source.
    /// </summary>
    public class SingleSoundSource : MonoBehaviour
    {
        [SerializeField] AudioSource Source;

        public SoundCategory Category { get; private set; }

        public void Configure(SoundCategory category, AudioClip clip)
        {
            Category = category;
            Source.clip = clip;
        }

        public void Play()
        {
            Source.Play();
        }
    }
}
