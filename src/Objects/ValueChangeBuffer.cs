/*
 * Debounces values: each Request replaces the pending value and restarts a one-shot timer, so
 * update receives only the last value once delay seconds pass without another request.
 */
using System;
using System.Timers;

namespace Objects {
    public class ValueChangeBuffer<T> {
        private T buffer;
        private readonly float delay;
        private readonly Action<T> update;
        private Timer timer = new();

        public ValueChangeBuffer(float delay, Action<T> update) {
            this.delay = delay;
            this.update = update;
        }

        private void Propagate(object source, ElapsedEventArgs e) {
            update(buffer);
        }

        public void Request(T value) {
            timer.Enabled = false;
            buffer = value;
            // The delay is in seconds and Timer takes milliseconds; Elapsed runs on a thread-pool
            // thread, not Unity's main thread.
            timer = new Timer(delay * 1000.0);
            timer.Elapsed += Propagate;
            timer.AutoReset = false;
            timer.Enabled = true;
        }
    }
}
