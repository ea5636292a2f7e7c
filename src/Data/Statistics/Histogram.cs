/*
 * Counts how many times each entry occurs in a sequence that is read once at construction. Get
 * returns 0 for entries never seen, and Log gives one "key: count" line per entry, sorted as text
 * rather than by count.
 */
using System.Linq;
using System.Collections.Generic;

namespace Data.Statistics
{
    public class Histogram<T>
    {
        private readonly Dictionary<T, int> frequencies;

        public Histogram(IEnumerable<T> entries)
        {
            frequencies = new Dictionary<T, int>();

            foreach (var entry in entries)
            {
                // Seeds zero only on the first occurrence, so the increment below always finds the
                // key.
                frequencies.TryAdd(entry, 0);

                frequencies[entry] += 1;
            }
        }

        public int Get(T entry) { return frequencies.TryGetValue(entry, out var value) ? value : 0; }

        public IEnumerable<string> Log() { return frequencies.Select(pair => pair.Key + ": " + pair.Value).OrderBy(line => line); }
    }
}
