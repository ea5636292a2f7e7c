/*
 * Combines several Boolean inputs with a logical OR and re-evaluates whenever any input raises
 * Change, raising its own events only when the combined result flips. State starts false and is
 * first computed when an input changes; with no inputs it stays false.
 */
using System.Linq;
using System.Collections.Generic;

namespace Data.Logic.Eventful
{
    public class Any : Boolean
    {
        private readonly IEnumerable<Boolean> inputs;

        public bool State { get; private set; }

        public event Boolean.ValueEvent True;
        public event Boolean.ValueEvent False;
        public event Boolean.ChangeEvent Change;

        public Any(IEnumerable<Boolean> inputs)
        {
            var individual = inputs as Boolean[] ?? inputs.ToArray();

            this.inputs = individual;

            foreach (var input in individual)
            {
                input.Change += _ => Update();
            }
        }

        private void Update()
        {
            var state = inputs.Any(input => input.State);

            // Skipping equal states keeps Change, True and False from firing when an input changes
            // but the OR does not.
            if (State != state) Update(state);
        }

        private void Update(bool state)
        {
            State = state;

            Change?.Invoke(State);

            if (State) True?.Invoke();
            else False?.Invoke();
        }
    }
}
