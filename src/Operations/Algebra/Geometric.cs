/*
 * Exterior and geometric products on Unity vectors, built on the imported bivector and rotor
 * types.
 */
using UnityEngine;
using Freya;

namespace Operations.Algebra {
    public static class Geometric {
        public static float Wedge(Vector2 a, Vector2 b) {
            return a.x * b.y - a.y * b.x;
        }
        
        /// <summary>
        /// The components pair with the yz, zx and xy planes and are numerically the cross product.
        /// </summary>
        public static Bivector3 Wedge(Vector3 a, Vector3 b) {
            return new Bivector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        }
        
        public static Rotor3 GeometricProduct(Vector3 a, Vector3 b) {
            return new Rotor3(Vector3.Dot(a, b), Wedge(a, b));
        }
    }
}
