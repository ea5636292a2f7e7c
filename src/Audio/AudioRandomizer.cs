using UnityEngine;

namespace Audio {
    public class AudioRandomizer : MonoBehaviour {
        public AudioSource source;
        public AudioClip[] clips;

        /// <summary>
        /// Plays one of the clips, picked at random.
        /// </summary>
        public void Play() {
            source.clip = clips[Random.Range(0, clips.Length)];
            source.Play();
        }

        public void Stop() {
            source.Stop();
        }
    }
}
