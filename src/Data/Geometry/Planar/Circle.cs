using System;

using UnityEngine;

using Extensions;

namespace Data.Geometry.Planar {
    using Freya;

    /// <summary>
    /// Radius is not checked against zero or a negative value.
    /// </summary>
    public record Circle(Vector2 Center, float Radius) {
        #region Properties
        /// <summary>
        /// The middle point from which the <see cref="Circle"/> wraps around and has a constant distance radially.
        /// </summary>
        public Vector2 Center { get; } = Center;
        /// <summary>
        /// The distance from <see cref="Center"/> to the closest points, in all directions, in the <see cref="Circle"/>.
        /// </summary>
        /// <remarks>Measure in meters (<see cref="float"/> [m]).</remarks>
        public float Radius { get; } = Radius;
        /// <summary>
        /// The measurement of continuity which forms this <see cref="Circle"/>.
        /// Aka the perimeter of the <see cref="Circle"/>.
        /// </summary>
        /// <remarks>Measure in meters (<see cref="float"/> [m]).</remarks>
        public float Circumference => RadiusToCircumference(Radius);
        /// <summary>
        /// The amount of space covered by this <see cref="Circle"/> in total.
        /// </summary>
        /// <remarks>Measured in m² (meters squared / <see cref="float"/> [m²]).</remarks>
        public float Area => RadiusToArea(Radius);
        #endregion Properties

        #region Project(point)
        /// <summary>
        /// Performs a linear projection onto the circle's perimeter <see cref="Circumference"/>, from the external <paramref name="point"/>.
        /// </summary>
        /// <param name="point">The point to project to when trying to reach the perimeter of the <see cref="Circle"/>.</param>
        /// <returns>A newly calculated vector that lies upon the perimeter of the <see cref="Circle"/>.</returns>
        public Vector2 Project(Vector2 point) {
            // The point must differ from Center, since a zero-length offset divides by zero.
            // Interior points are pushed outward onto the perimeter. For example, center (0,0),
            // radius 2 and point (3,4) have a magnitude of 5, giving (1.2,1.6).
            Vector2 disjoint = point - Center;
            return Center + disjoint * (Radius / disjoint.magnitude);
        }
        #endregion Project(point)

        #region Contains(point)
        /// <summary>
        /// Squared distances avoid a square root. Points exactly on the perimeter count as
        /// contained.
        /// </summary>
        public bool Contains(Vector2 point) => (point.x - Center.x).Square() + (point.y - Center.y).Square() <= Radius.Square();
        #endregion Contains(point)

        #region Intersects/Intersection(shape)
        public bool Intersects(ILinear2D linear) => IntersectionTest.LinearCircleIntersects(linear, this);
        public bool Intersects(Circle circle) => IntersectionTest.CirclesOverlap(Center, Radius, circle.Center, circle.Radius);
        public ResultsMax2<Vector2> Intersection(ILinear2D linear) => IntersectionTest.LinearCircleIntersectionPoints(linear, this);
        public ResultsMax2<Vector2> Intersection(Circle circle) => IntersectionTest.CirclesIntersectionPoints(Center, Radius, circle.Center, circle.Radius);
        #endregion Intersects/Intersection(shape)
        #region CreateFrom___<points/...>
        #region Two
        /// <summary>
        /// The two points are the ends of a diameter. For example, (0,0) and (4,0) give center
        /// (2,0) and radius 2.
        /// </summary>
        public static Circle FromTwoPoints(Vector2 a, Vector2 b) => new((a + b) / 2f, Vector2.Distance(a, b) / 2f);
        #endregion Two
        #region Three
        /// <summary>
        /// The center is equidistant from all three points, so it lies where the bisectors of ab
        /// and bc cross. Those bisectors are parallel when the points are collinear.
        /// </summary>
        public static Circle FromThreePoints(Vector2 a, Vector2 b, Vector2 c) {
            bool intersection = LineSegment2D.GetBisector(a, b).Intersect(LineSegment2D.GetBisector(b, c), out Vector2 center);
            if (intersection)
                return new(center, Vector2.Distance(center, a));
            else
                throw new ArithmeticException("Cannot construct a circle from three collinear points");
        }
        public static Circle FromPointTangentPoint(Vector2 a, Vector2 b, Vector2 tangent) {
            // The center lies on the normal through a, which is the tangent turned a quarter turn.
            // It also lies on the bisector of ab.
            Line lineCenter = new(a, tangent.PerpendicularClockwise());
            Line lineBisector = LineSegment2D.GetBisector(a, b);
            bool intersection = lineCenter.Intersect(lineBisector, out Vector2 center);
            if (intersection)
                return new(center, Vector2.Distance(center, a));
            else
                throw new ArithmeticException("Cannot construct a circle from a pair of points parallel to the given tangent");
        }
        #endregion Three
        #endregion CreateFrom___<points/...>
        #region Conversions
        public static float CircumferenceToRadius(float c) => c / (Mathf.PI * 2);
        /// <summary>
        /// A circumference of 2π gives 4π²/4π, which is an area of π.
        /// </summary>
        public static float CircumferenceToArea(float c) => c * c / (Mathf.PI * 4);
        public static float RadiusToCircumference(float r) => r * (Mathf.PI * 2);
        public static float RadiusToArea(float r) => r * r * Mathf.PI;
        /// <summary>
        /// 2·area/(2π) reduces to area/π, so an area of π gives radius 1. A negative area makes the
        /// square root NaN.
        /// </summary>
        public static float AreaToRadius(float area) => Mathf.Sqrt(2 * area / (Mathf.PI * 2));
        public static float AreaToCircumference(float area) => Mathf.Sqrt(2 * area / (Mathf.PI * 2)) * (Mathf.PI * 2);
        #endregion Conversions
        #region Operators
        /// <summary>
        /// Scaling is about the world origin, so Center moves as well. For example, center (1,0)
        /// with radius 1 times 2 gives center (2,0) with radius 2.
        /// </summary>
        public static Circle operator *(Circle circle, float value) => new(circle.Center * value, circle.Radius * value);
        public static Circle operator *(float value, Circle circle) => new(circle.Center * value, circle.Radius * value);
        #endregion Operators
    }
}
