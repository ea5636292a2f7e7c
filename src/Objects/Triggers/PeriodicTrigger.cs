/*
 * Raises Triggered once every period seconds after an initial delay, and exposes how far the
 * current wait has run.
 */
using UnityEngine;

namespace Objects.Triggers {
    public class PeriodicTrigger : Trigger, Progression {
        public float delay = 0;
        public float period = 1;
        
        public override event TriggerEvent Triggered;

        // Update is called once per frame
        void Update() {
            delay -= Time.deltaTime;

            if (delay <= 0f) {
                Triggered?.Invoke();
                // Adding instead of resetting keeps the schedule steady: a frame that overshoots
                // by 0.02 shortens the next wait by 0.02.
                delay += period;
            }
        }

        public float Progress() {
            return 1.0f - delay / period;
        }
    }
}
