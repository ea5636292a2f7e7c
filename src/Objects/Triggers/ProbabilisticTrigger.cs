/*
 * Each frame that its Debounce allows, rolls a random number and fires Triggered with the given
 * chance per frame, then calls Set on the debounce.
 */
using System;
using Utility;
using UnityEngine;

namespace Objects.Triggers {
    public class ProbabilisticTrigger : Trigger {
        public float probability = 0;
        public float spacing = 0;
        public override event TriggerEvent Triggered;

        protected readonly System.Random random = new System.Random();

        private Debounce debounce;

        private void Awake() {
            // spacing is read only here, so later edits have no effect.
            debounce = new Debounce(spacing, true);
        }

        // Update is called once per frame
        void Update() {
            if (debounce.Get() && random.NextDouble() <= probability) {
                Triggered?.Invoke();
                debounce.Set();
            }
        }
    }
}
