/*
 * Float helpers as plain static calls in ExtendedFloat and as extension methods in
 * FloatExtensions, whose Sign and AtMost forward to them.
 */
using UnityEngine;

namespace Extensions
{
    /// <summary>
    /// Plain calls, for <c>using static</c>.
    /// </summary>
    public static class ExtendedFloat
    {
        /// <summary>
        /// 1 for zero and above, -1 below.
        /// </summary>
        public static float Sign(float value)
        {
            // Zero counts as positive, and NaN fails the test and gives -1.
            return value >= 0f ? 1f : -1f;
        }

        public static float AtMost(float value, float maximum)
        {
            // A NaN value fails the comparison, so maximum comes back.
            return value < maximum ? value : maximum;
        }

        public static float Absolute(float value)
        {
            return Mathf.Abs(value);
        }
    }

    public static class FloatExtensions
    {
        public static float Sign(this float value)
        {
            return ExtendedFloat.Sign(value);
        }

        public static float AtMost(this float value, float maximum)
        {
            return ExtendedFloat.AtMost(value, maximum);
        }

        public static float Square(this float value)
        {
            return value * value;
        }
    }
}
