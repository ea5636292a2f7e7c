/*
 * Min and Max of two floats; when either is NaN, both return b.
 */
namespace Utility {
    public static class Aggregate {
        public static float Min(float a, float b) {
            return a < b ? a : b;
        }

        public static float Max(float a, float b) {
            return a > b ? a : b;
        }
    }
}
