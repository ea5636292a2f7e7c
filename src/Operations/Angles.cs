using System;
using UnityEngine;

namespace Operations {
    public static class Angles {
        /// <summary>
        /// Unsigned angle between the two directions, in radians.
        /// </summary>
        public static float Difference(Vector3 a, Vector3 b) {
            return MathF.Acos(Math.Clamp(Vector3.Dot(a.normalized, b.normalized), -1f, 1f));
        }
    }
}
