/*
 * An exact fraction of two ints with products, subtraction from an int, ordering and float
 * conversion. Only the constructor reduces, so default(Rational) and direct writes to the public
 * fields bypass it.
 */
using System;

namespace Data.Statistics
{
    /// <summary>
    /// Kept reduced with a positive denominator, so equal values have equal fields.
    /// </summary>
    [Serializable]
    public struct Rational : IComparable<Rational>, IEquatable<Rational>
    {
        public int numerator;
        public int denominator;

        public Rational(int numerator, int denominator)
        {
            // Example: (4, -6) has gcd 2 and denominator sign -1, so the divisor is -2 and the
            // result -2/3; (0, 5) becomes 0/1; a zero denominator makes the divisor zero and the
            // division throws.
            int divisor = GreatestCommonDivisor(Math.Abs(numerator), Math.Abs(denominator)) * Math.Sign(denominator);
            this.numerator = numerator / divisor;
            this.denominator = denominator / divisor;
        }

        private static int GreatestCommonDivisor(int a, int b)
        {
            return b == 0 ? a : GreatestCommonDivisor(b, a % b);
        }

        /// <summary>
        /// The products are taken in int before reducing, so large parts can overflow.
        /// </summary>
        public static Rational operator *(Rational a, Rational b)
            => new Rational(a.numerator * b.numerator, a.denominator * b.denominator);
        /// <summary>
        /// Example: 1 - 1/3 gives (3 - 1)/3 = 2/3.
        /// </summary>
        public static Rational operator -(int a, Rational b)
            => new Rational(a * b.denominator - b.numerator, b.denominator);
        public static bool operator ==(Rational a, Rational b)
            => a.Equals(b);
        public static bool operator !=(Rational a, Rational b)
            => !a.Equals(b);
        public static bool operator <(Rational a, Rational b)
            => a.CompareTo(b) < 0;
        public static bool operator >(Rational a, Rational b)
            => a.CompareTo(b) > 0;
        public static bool operator <=(Rational a, Rational b)
            => a.CompareTo(b) <= 0;
        public static bool operator >=(Rational a, Rational b)
            => a.CompareTo(b) >= 0;
        public static explicit operator float(Rational r)
            => (float)r.numerator / r.denominator;
        /// <summary>
        /// Cross-multiplying keeps the order only because both denominators are positive; the long
        /// products cannot overflow.
        /// </summary>
        public int CompareTo(Rational other)
            => ((long)numerator * other.denominator).CompareTo((long)other.numerator * denominator);
        public bool Equals(Rational other)
            => numerator == other.numerator && denominator == other.denominator;
        public override bool Equals(object obj)
            => obj is Rational r && Equals(r);
        public override int GetHashCode()
            => HashCode.Combine(numerator, denominator);
        public override string ToString()
            => $"{numerator}/{denominator}";
    }
}
