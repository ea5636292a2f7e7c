/*
 * Models an infinite 2D line as an origin plus a direction, with helpers for intersection,
 * projection and distance. A point on the line is origin + dir * t for any real t, so t counts
 * multiples of dir rather than world units unless dir has unit length.
 */
using UnityEngine;
using Extensions;
using System;
using Freya;
using Math = UnityEngine.Mathf;


namespace Data.Geometry.Planar
{
    /// <summary>
    /// A line with an infinite extent in both positive and negative directions.
    /// </summary>
    [Serializable]
    public struct Line : Design.Geometry.Planar.Line, Design.Geometry.Planar.Border, ILinear2D
    {
        public Vector2 origin, dir;

        public Line(Vector2 origin, Vector2 dir)
        {
            this.origin = origin;
            this.dir = dir;
        }

        public Vector2 Origin => origin;
        public Vector2 Dir => dir;

        public Line Normalized => new(origin, dir.normalized);

        /// <summary>
        /// Takes the 2×2 determinant of the unit direction and the offset from origin, which gives
        /// the signed perpendicular offset of point from the line; the sign tells which side it
        /// lies on.
        /// </summary>
        public float DistanceOnLine(Vector2 point) => ExtendedVector2.Determinant(dir.normalized, point - origin);

        /// <summary>
        /// An infinite line holds every t, so ContainsT accepts all values and ClampT returns t
        /// unchanged.
        /// </summary>
        public bool ContainsT(float t) => true;

        public float ClampT(float t) => t;

        /// <summary>
        /// False, with point left at zero, when the lines are parallel.
        /// </summary>
        public bool Intersect(Line other, out Vector2 point)
        {
            float determinant = ExtendedVector2.Determinant(dir, other.dir);
            point = default;
            // The cutoff is absolute, so how near to parallel counts as parallel depends on the
            // lengths of both directions.
            if (Math.Abs(determinant) < 1e-6f) return false;
            // Solves origin + dir*t = other.origin + other.dir*s by Cramer's rule: for origin
            // (0,0), dir (1,0) and other from (2,-1) along (0,1), the determinant is 1, t is 2 and
            // point is (2,0).
            point = origin + dir * (ExtendedVector2.Determinant(other.origin - origin, other.dir) / determinant);
            return true;
        }

        /// <summary>
        /// Returns t in multiples of lineDir, so lineDir need not be normalized but must be
        /// nonzero.
        /// </summary>
        public static float ProjectPointToLineTValue(Vector2 lineOrigin, Vector2 lineDir, Vector2 point) =>
            Vector2.Dot(lineDir, point - lineOrigin) / Vector2.Dot(lineDir, lineDir);
        
        public static Vector2 ProjectPointToLine(Vector2 lineOrigin, Vector2 lineDir, Vector2 point) => lineOrigin + lineDir * ProjectPointToLineTValue(lineOrigin, lineDir, point);
        
        public static Vector2 ProjectPointToLine(Line line, Vector2 point) => ProjectPointToLine(line.origin, line.dir, point);
        
        public static float PointToPlaneSignedDistance(Vector2 planeOrigin, Vector2 planeNormal, Vector2 point)
        {
            // This is a true distance only when planeNormal has unit length; otherwise it is
            // scaled by that length.
            return Vector2.Dot(point - planeOrigin, planeNormal);
        }

        public static float PointToPlaneDistance(Vector2 planeOrigin, Vector2 planeNormal, Vector2 point)
        {
            return Math.Abs(PointToPlaneSignedDistance(planeOrigin, planeNormal, point));
        }
    }
}
