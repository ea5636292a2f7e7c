using UnityEngine;

namespace Extensions
{
    public static class ExtendedVector3
    {
        /// <summary>
        /// The unit direction and the length.
        /// </summary>
        public static (Vector3 direction, float magnitude) Polar(this Vector3 vector)
        {
            return (vector.normalized, vector.magnitude);
        }
    }
}
