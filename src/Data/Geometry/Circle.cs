/*
 * Represents a circle in 3D space by center, plane normal and radius, with area and circumference
 * taken from the planar Circle's radius conversions. The two factory methods build a local frame,
 * with px taken from Polar of the vector from a to b, pz normal to the plane and py = pz × px
 * lying in the plane. They solve the circle in that frame and map the center back into world
 * space.
 */
using System;
using UnityEngine;
using static Extensions.ExtendedFloat;
using static Extensions.ExtendedVector3;
using static Operations.Angles;
using static UnityEngine.Vector3;
using Circle2 = Data.Geometry.Planar.Circle;

namespace Data.Geometry
{
    public record Circle
    {
        private readonly Vector3 center;
        private readonly Vector3 normal;
        private readonly float radius;
        public Circle(Vector3 Center, Vector3 Normal, float Radius)
        {
            this.center = Center;
            this.normal = Normal;
            this.radius = Radius;
        }
        public Vector3 Center => center;
        public Vector3 Normal => normal;
        public float Radius => radius;
        public float Area => Circle2.RadiusToArea(Radius);
        public float Circumference => Circle2.RadiusToCircumference(Radius);
        public Vector3 Project(Vector3 point)
        {
            // Project takes Normal to be unit length, since only then does the subtraction remove
            // the whole normal component and leave b as the in-plane offset from Center.
            Vector3 a = point - Center,
                b = a - Dot(a, Normal) * Normal;
            // Scaling b to Radius gives the nearest point on the circle; a point on the normal
            // line through Center gives b of zero length, and the division then yields NaN
            // components.
            return Center + b * (Radius / b.magnitude);
        }
        /// <summary>Constructs a circle from three points on the circumference, adjacent points should have different angles between one another.</summary>
        public static Circle FromThreePoints(Vector3 a, Vector3 b, Vector3 c)
        {
            Vector3 pointA = b - a, pointB = c - a;
            var (px, magnitudeA) = pointA.Polar();
            Vector3 pz = Cross(pointA, pointB).normalized, py = Cross(pz, px);
            // In the local frame a sits at the origin and b on the x axis at its distance from a,
            // so only c needs both coordinates, which come from dot products with px and py.
            var circle = Circle2.FromThreePoints(new Vector2(), new Vector2(magnitudeA, 0), new Vector2(Dot(px, pointB), Dot(py, pointB)));
            return new Circle(a + ((px * circle.Center.x) + (py * circle.Center.y)), pz, circle.Radius);
        }
        /// <summary>Constructs a circle from two points, where the tangent is parallel to the line segment with the angle difference being less than 90 degrees, where one point and the tangent describe a tangent line.</summary>
        public static Circle FromPointTangentPoint(Vector3 a, Vector3 b, Vector3 tangent)
        {
            var (px, magnitudeX) = (b - a).Polar();
            // A tangent almost along the chord has no finite solution, so a tangent within the
            // 0.9999 dot threshold in either direction is rejected; the threshold assumes tangent
            // has unit length.
            if (Absolute(Dot(px, tangent)) >= 0.9999f) throw new ArithmeticException($"Cannot construct a circle from a pair of points parallel to the given tangent");
            // The value named radius is the offset of the center from the chord midpoint along py,
            // and chord, the square root of c² plus that offset squared, becomes the circle's
            // Radius; with c = 1 and an offset of 1 the radius is √2.
            float c = magnitudeX / 2, angle = Difference(px, tangent), radius = c * MathF.Tan(angle + (MathF.PI / 2)), chord = MathF.Sqrt((c * c) + (radius * radius));
            Vector3 pz = Cross(px, tangent).normalized, py = Cross(pz, px);
            return new Circle(a + (px * c) + (py * radius), pz, chord);
        }
        public void Deconstruct(out Vector3 Center, out Vector3 Normal, out float Radius)
        {
            Center = this.Center;
            Normal = this.Normal;
            Radius = this.Radius;
        }
    }
}
