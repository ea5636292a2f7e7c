/*
 * Treats an array of points as a closed loop in which the last point links back to the first, and
 * derives per-point directions, the loop's edges and its longest point-to-point span from it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Extensions;

namespace Data.Geometry
{
    public class Walk
    {
        public Vector3[] Points { get; }

        public IEnumerable<Vector3> Normals
        {
            get
            {
                var normals = new Vector3[Points.Length];

                // Each entry is the normalized chord from the previous to the next point, wrapping
                // at both ends, so at least two points are needed.
                normals[0] = Points[1] - Points[^1];
                for (var i = 1; i < Points.Length - 1; i++) normals[i] = Points[i + 1] - Points[i - 1];

                normals[^1] = Points[0] - Points[^2];

                return normals.Select(normal => normal.normalized);
            }
        }


        public IEnumerable<Segment> Segments
        {
            get
            {
                var edges = new Segment[Points.Length];
                for (var i = 1; i < Points.Length; i++) edges[i - 1] = new Segment(Points[i - 1], Points[i]);
                // Closes the loop with a segment from the final point back to the first, giving
                // one segment per point.
                edges[^1] = new Segment(Points[^1], Points[0]);
                return edges;
            }
        }

        /// <summary>
        /// Builds every ordered pair of points, each point paired with itself included, in
        /// quadratic time; the HashSet drops equal Edges so ToDictionary meets no duplicate key,
        /// and Aggregate keeps the entry with the greatest Extent length.
        /// </summary>
        public Edge Skewer =>
            Points.SelectMany(u => Points.Select(v => new Edge(u, v))).ToHashSet()
                .ToDictionary(s => s, s => s.Extent.magnitude).Aggregate((x, y) => x.Value > y.Value ? x : y).Key;

        public Walk(Vector3[] points)
        {
            Points = points;
        }
    }
}
