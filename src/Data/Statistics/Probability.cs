/*
 * Wraps a Rational that is checked to lie between 0 and 1, with & as the product of independent
 * events, ! as the complement and | built from those two by De Morgan's law. Each operator result
 * passes through the checking constructor again. Comparisons, equality and hashing defer to the
 * Rational.
 */
using System;
using UnityEngine;
namespace Data.Statistics
{
    [Serializable]
    public struct Probability : IComparable<Probability>, IEquatable<Probability>
    {
        public Rational value;
        public Probability(Rational value)
        {
            // The range check reads numerator and denominator directly, so 3/4 passes and 5/4
            // throws.
            if (value.numerator < 0 || value.numerator > value.denominator)
            {
                throw new ArithmeticException("Probability must be between 0 and 1 inclusive");
            }
            this.value = value;
        }
        public Probability(int numerator, int denominator) : this(new Rational(numerator, denominator)) { }
        /// <summary>
        /// Unity's integer Random.Range excludes its upper bound, so this draws from 0 to
        /// denominator - 1; for 1/4 only a draw of 0 returns true.
        /// </summary>
        public bool Sample => UnityEngine.Random.Range(0, value.denominator) < value.numerator;
        public static Probability operator &(Probability a, Probability b)
            => new Probability(a.value * b.value);
        public static Probability operator |(Probability a, Probability b)
            => !(!a & !b);
        public static Probability operator !(Probability p)
            => new Probability(1 - p.value);
        public static bool operator ==(Probability a, Probability b)
            => a.value == b.value;
        public static bool operator !=(Probability a, Probability b)
            => a.value != b.value;
        public static bool operator <(Probability a, Probability b)
            => a.value < b.value;
        public static bool operator >(Probability a, Probability b)
            => a.value > b.value;
        public static bool operator <=(Probability a, Probability b)
            => a.value <= b.value;
        public static bool operator >=(Probability a, Probability b)
            => a.value >= b.value;
        public int CompareTo(Probability other)
            => value.CompareTo(other.value);
        public bool Equals(Probability other)
            => value.Equals(other.value);
        public override bool Equals(object obj)
        {
            if (obj is Probability p) return Equals(p);
            return false;
        }
        public override int GetHashCode()
            => value.GetHashCode();
        public override string ToString()
            => $"{value} ({(float)value * 100f:#.#####}%)";
    }
}
