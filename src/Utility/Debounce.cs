using UnityEngine;

namespace Utility {
    /// <summary>
    /// Ready once spacing seconds of game time have passed since the last Set, or from the start
    /// when made ready.
    /// </summary>
    public class Debounce {
        private readonly float spacing;
        private bool ready;
        private float last;

        public Debounce(float spacing, bool ready) {
            this.spacing = spacing;
            this.ready = ready;
            last = Time.time;
        }

        public bool Get() {
            return ready || Time.time - last >= spacing;
        }

        public void Set() {
            ready = false;
            last = Time.time;
        }
    }
}
