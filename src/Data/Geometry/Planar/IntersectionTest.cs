/*
 * Plane intersection tests: a line-like ILinear2D against a circle, and two circles against each
 * other. Each point query returns a ResultsMax2 holding up to two points, or default when there
 * are none, and each bool test is true when that result's count is above zero.
 */
using UnityEngine;

using Extensions;

namespace Data.Geometry.Planar {
    using Freya;

    public static class IntersectionTest {
        public static bool LinearCircleIntersects(ILinear2D linear, Circle circle) => LinearCircleIntersectionPoints(linear, circle).count > 0;

        /// <summary>
        /// Solves |Origin + Dir t - Center| = Radius for t, keeping only the t that the linear contains.
        /// </summary>
        public static ResultsMax2<Vector2> LinearCircleIntersectionPoints(ILinear2D linear, Circle circle) {
            Vector2 offset = linear.Origin - circle.Center;
            float a = Vector2.Dot(linear.Dir, linear.Dir), b = 2f * Vector2.Dot(linear.Dir, offset);
            float discriminant = b.Square() - 4f * a * (Vector2.Dot(offset, offset) - circle.Radius.Square());
            if (discriminant < 0f) return default;
            // Example: Origin (-2, 0), Dir (1, 0) and a unit circle at the origin give a = 1, b =
            // -4, c = 3, discriminant 4, t1 = 1 and t2 = 3, so the points (-1, 0) and (1, 0).
            float root = Mathf.Sqrt(discriminant), t1 = (-b - root) / (2f * a), t2 = (-b + root) / (2f * a);
            // A zero discriminant means a tangent with t1 equal to t2, so the second root is
            // dropped rather than reported twice.
            bool first = linear.ContainsT(t1), second = discriminant > 0f && linear.ContainsT(t2);
            Vector2 p1 = linear.Origin + linear.Dir * t1, p2 = linear.Origin + linear.Dir * t2;
            if (first && second) return new ResultsMax2<Vector2>(p1, p2);
            if (first) return new ResultsMax2<Vector2>(p1);
            return second ? new ResultsMax2<Vector2>(p2) : default;
        }

        public static bool CirclesOverlap(Vector2 aPos, float aRadius, Vector2 bPos, float bRadius) => CirclesIntersectionPoints(aPos, aRadius, bPos, bRadius).count > 0;

        /// <summary>
        /// None when the circles miss, one lies inside the other or they share a center; one point
        /// when they touch.
        /// </summary>
        public static ResultsMax2<Vector2> CirclesIntersectionPoints(Vector2 aPos, float aRadius, Vector2 bPos, float bRadius) {
            float distance = Vector2.Distance(aPos, bPos);
            if (distance == 0f || distance > aRadius + bRadius || distance < Mathf.Abs(aRadius - bRadius)) return default;
            Vector2 dir = (bPos - aPos) / distance;
            // along is the distance from aPos to the chord's midpoint: aPos at the origin, bPos at
            // (6, 0) and both radii 5 give along 3, height 4 and points (3, -4) and (3, 4).
            float along = (aRadius.Square() - bRadius.Square() + distance.Square()) / (2f * distance);
            // Clamping at zero keeps rounding from passing a slightly negative value to Sqrt when
            // the circles just touch.
            float height = Mathf.Sqrt(System.MathF.Max(0f, aRadius.Square() - along.Square()));
            Vector2 middle = aPos + dir * along, offset = dir.PerpendicularClockwise() * height;
            return height == 0f ? new ResultsMax2<Vector2>(middle) : new ResultsMax2<Vector2>(middle + offset, middle - offset);
        }
    }
}
