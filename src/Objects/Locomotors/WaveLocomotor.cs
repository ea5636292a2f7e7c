/*
 * Keeps a running time inside one period and turns it into a sine wave value between 0 and 1.
 */
using UnityEngine;

namespace Objects.Locomotors {
    public class WaveLocomotor : MonoBehaviour {
        public float period = 1.0f;
        public float progress;

        // Update is called once per frame
        void Update() {
            progress += Time.deltaTime;
            progress %= period;
        }

        public float Progress() {
            // With period 1, progress 0 gives 0.5, 0.25 gives 1 and 0.75 gives 0.
            return (Mathf.Sin(Mathf.PI * 2.0f * progress / period) + 1.0f) / 2.0f;
        }
    }
}
