using System;

using UnityEngine;

using Design.Geometry.Planar;
using Extensions;

namespace Data.Geometry.Planar {
    /// <summary>
    /// An axially aligned rectangle.
    /// </summary>
    /// <param name="Anchor">The starting point (minimum) of the rectangle.</param>
    /// <param name="Extent">
    /// The rectangle's x (width) and y (height) dimensions.
    /// Valid for all fields in the range [0, ∞].
    /// </param>
    public record Boundaries(Vector2 Anchor, Vector2 Extent) : Area {
        #region Properties
        /// <summary>
        /// The starting point (bottom left, origin) of the rectangle.
        /// </summary>
        public Vector2 Anchor { get; } = Anchor;

        /// <summary>
        /// The rectangle's x (width) and y (height) dimensions.
        /// Valid for all fields in the range [0, ∞].
        /// </summary>
        public Vector2 Extent { get; } = Extent;

        /// <summary>
        /// The middle of the rectangle.
        /// </summary>
        public Vector2 Center => Anchor + Extent / 2f;

        /// <summary>
        /// The corner of the rectangle diagonally inverse from its <see cref="Anchor"/>.
        /// </summary>
        public Vector2 Zenith => Anchor + Extent;

        /// <summary>
        /// The minimum point of the rectangle across its x and y axes. Always defined as the bottom left corner.
        /// </summary>
        public Vector2 Minimum => new(Utility.Aggregate.Min(Anchor.x, Zenith.x), Utility.Aggregate.Min(Anchor.y, Zenith.y));

        /// <summary>
        /// The maximum point of the rectangle across its x and y axes. Always defined as the top right corner.
        /// </summary>
        public Vector2 Maximum => new(Utility.Aggregate.Max(Anchor.x, Zenith.x), Utility.Aggregate.Max(Anchor.y, Zenith.y));

        /// <summary>
        /// How wide the x dimension of <see cref="Extent"/> is.
        /// </summary>
        public float Width => Extent.x;

        /// <summary>
        /// How tall the y dimension of <see cref="Extent"/> is.
        /// </summary>
        public float Height => Extent.y;

        /// <summary>
        /// Measures the length of 1 wrap of the rectangle.
        /// </summary>
        public float Perimeter => (Extent.x + Extent.y) * 2f;

        /// <summary>
        /// Measures the amount of 2D space covered by the rectangle.
        /// </summary>
        /// <remarks>The returned <see cref="float"/> is measured in meters squared [m²].</remarks>
        public float Area => Extent.x * Extent.y;
        #endregion Properties

        #region GetVertex(index)
        /// <summary>
        /// Provides one of the four corners of the rectangle.
        /// </summary>
        /// <param name="index">The corner index, in the range 0 through 3.</param>
        public Vector2 GetVertex(int index) => index switch {
            0 => Anchor,
            1 => new(Zenith.x, Anchor.y),
            2 => new(Anchor.x, Zenith.y),
            3 => Zenith,
            _ => throw new IndexOutOfRangeException($"Invalid {nameof(index)}: {index}, a rectangle only has indices 0 through 3")
        };
        #endregion GetVertex(index)

        #region Contains(point)
        /// <summary>
        /// Whether the point lies within or upon the edge of the rectangle. Does not exclude the perimeter.
        /// </summary>
        /// <param name="point">The point to check containment of.</param>
        /// <returns>Whether the bounding region contains the point (including its perimeter).</returns>
        public bool Contains(Vector2 point) => (Minimum.x <= point.x)
                                            && (Minimum.y <= point.y)
                                            && (Maximum.x >= point.x)
                                            && (Maximum.y >= point.y);
        #endregion Contains(point)

        #region ClosestCorner(point)
        /// <summary>
        /// Picks the corner on the same side of Center as the point on each axis. For example,
        /// Anchor (0,0) and Extent (4,2) give Center (2,1), so point (5,0) yields (4,0). This
        /// relies on Extent being non-negative.
        /// </summary>
        public Vector2 ClosestCorner(Vector2 point) => new(
            Center.x + (point.x - Center.x).Sign() * Extent.x / 2f,
            Center.y + (point.y - Center.y).Sign() * Extent.y / 2f);
        #endregion ClosestCorner(point)

        #region ClosestContainedPoint/s(point)
        /// <summary>
        /// Provides a singular closest point to this <see cref="Area"/> at any 2D position.
        /// Containment is treated as inclusive for the provided <paramref name="point"/>, flat projection will be performed onto the nearest point in space.
        /// </summary>
        /// <param name="point">The point to reach from the original environment.</param>
        /// <returns>A closest point to this <see cref="Area"/> from <paramref name="point"/>.</returns>
        public Vector2 ClosestContainedPoint(Vector2 point) => new(
            Utility.Clamp.Range(point.x, Minimum.x, Maximum.x),
            Utility.Clamp.Range(point.y, Minimum.y, Maximum.y));
        #endregion ClosestContainedPoint/s(point)

        #region ClosestPoint(point)
        /// <summary>
        /// Performs a projection on the closest perimeter point of the rectangle.
        /// </summary>
        /// <param name="point">The point to reach and project to, from the rectangle.</param>
        /// <returns>Either a corner of the rectangle, or a point along one of its edges.</returns>
        public Vector2 ClosestPerimeterPoint(Vector2 point) {
            // Offsets are taken from Center so that one formula covers all four edges. The sign
            // restores the side and the magnitude picks the edge.
            float xDist = point.x - Center.x, yDist = point.y - Center.y;
            float xAbs = Mathf.Abs(xDist), yAbs = Mathf.Abs(yDist);
            // This compares how far the point lies beyond each half-extent. The axis with the
            // larger excess snaps onto its edge, and x wins ties. Inside points have negative
            // excesses, so the nearest edge still wins. For example, Extent (4,2) at the origin
            // with point (3,1.2) gives excesses -1 for x and -0.8 for y. The point snaps to the
            // top edge at (3,2).
            bool coordinateDominance = yAbs - Extent.y / 2f <= xAbs - Extent.x / 2f;
            // Exactly one axis snaps to an edge. The other axis is capped at its half-extent,
            // which keeps the result on the perimeter.
            bool coordinateSubdominance = !coordinateDominance;
            return new(
                Center.x + xDist.Sign()
                    * (coordinateDominance
                        ? Extent.x / 2f
                        : xAbs.AtMost(Extent.x / 2f)),
                Center.y + yDist.Sign()
                    * (coordinateSubdominance
                        ? Extent.y / 2f
                        : yAbs.AtMost(Extent.y / 2f)));
        }
        #endregion ClosestPoint(point)

        #region Expand(point)
        /// <summary>
        /// This uses Minimum and Maximum rather than Anchor and Extent, so the result always has a
        /// bottom-left Anchor and a non-negative Extent. For example, (0,0) with Extent (4,2) grown
        /// to (-1,3) gives Anchor (-1,0) and Extent (5,3). A point already inside returns equal
        /// bounds. A new record is returned and this one is left unchanged.
        /// </summary>
        public Boundaries Expand(Vector2 point) {
            float minx = Utility.Aggregate.Min(Minimum.x, point.x), miny = Utility.Aggregate.Min(Minimum.y, point.y);
            float maxx = Utility.Aggregate.Max(Maximum.x, point.x), maxy = Utility.Aggregate.Max(Maximum.y, point.y);
            return new(
                new(minx, miny),
                new(maxx - minx, maxy - miny));
        }
        #endregion Expand(point)
    }
}
