/*
 * Two-dimensional vector helpers for the geometry code.
 */
using UnityEngine;

namespace Extensions
{
    public static class ExtendedVector2
    {
        public static float Determinant(Vector2 a, Vector2 b)
        {
            // The z of the 3D cross product; (1, 0) with (0, 1) gives 1.
            return a.x * b.y - a.y * b.x;
        }

        /// <summary>
        /// A quarter turn clockwise: (1, 0) gives (0, -1).
        /// </summary>
        public static Vector2 PerpendicularClockwise(this Vector2 vector)
        {
            return new Vector2(vector.y, -vector.x);
        }
    }
}
