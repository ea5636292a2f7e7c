/*
 * Counts delay down to zero and from then on raises Triggered every frame; Progress reports the
 * elapsed fraction of the starting delay.
 */
using UnityEngine;

namespace Objects.Triggers {
    public class DelayedTrigger : Trigger, Progression {
        public float delay = 0;
        public override event TriggerEvent Triggered;

        private float period;

        private void Start() {
            period = delay;
        }

        // Update is called once per frame
        void Update() {
            if (delay > 0f) {
                delay -= Time.deltaTime; 
            }

            if (delay <= 0f) {
                Triggered?.Invoke();
            }
        }

        public float Progress() {
            // A starting delay of 4 with 1 second gone gives 0.25; the value can go slightly above
            // 1 after overshoot.
            return 1.0f - delay / period;
        }
    }
}
