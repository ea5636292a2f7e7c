/*
 * Limits value to min..max; the min test comes first.
 */
namespace Utility {
    public static class Clamp {
        public static float Range(float value, float min, float max) {
            return value < min ? min : value > max ? max : value;
        }
    }
}
