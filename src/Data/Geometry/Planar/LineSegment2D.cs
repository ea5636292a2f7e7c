using UnityEngine;

using Extensions;

namespace Data.Geometry.Planar {
    public static class LineSegment2D {
        /// <summary>
        /// The line through the midpoint of ab, perpendicular to it.
        /// </summary>
        public static Line GetBisector(Vector2 a, Vector2 b) => new((a + b) / 2f, (b - a).PerpendicularClockwise());
    }
}
