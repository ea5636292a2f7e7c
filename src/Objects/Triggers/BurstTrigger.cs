/*
 * Raises Triggered in bursts: once delay runs out, it fires size times, spacing seconds apart,
 * then waits period seconds before the next burst.
 */
using UnityEngine;

namespace Objects.Triggers {
    public class BurstTrigger : Trigger  {
        private enum TriggerState {
            Burst,
            Wait
        }
        
        public float delay = 0;
        public override event TriggerEvent Triggered;

        public float spacing = 0;
        
        public float period = 1;
        
        
        public int size;
        private int remaining;

        private TriggerState state = TriggerState.Wait;

        // Update is called once per frame
        void Update() {
            // The countdown runs in both states and later steps add to it, so any overshoot
            // carries into the next wait.
            delay -= Time.deltaTime;
            if (state is TriggerState.Wait) {
                if (delay <= 0f) {
                    state = TriggerState.Burst;
                    remaining = size;
                }
            }
            
            if (state is TriggerState.Burst) {
                if (delay <= 0f) {
                    // Fires at most once per frame, so zero spacing means one firing per frame; a
                    // size of 0 or 1 still fires once.
                    Triggered?.Invoke();
                    remaining--;
                
                    if (remaining <= 0) {
                        // Example: size 3, spacing 0.1 and period 2 fire near 0, 0.1 and 0.2
                        // seconds, then next at 2.2.
                        delay += period;
                        state = TriggerState.Wait;
                    } else {
                        delay += spacing;
                    }
                }
            }
        }
    }
}
