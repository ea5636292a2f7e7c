/*
 * Models an axis-aligned box as an anchor corner plus a signed extent, so the far corner (Zenith)
 * may lie below the anchor on any axis. Center, Zenith and the vertex table use the raw anchor and
 * extent. Minimum and Maximum combine Anchor and Zenith per axis, and Contains,
 * ClosestContainedPoint, Expand and Join work from those two. Expand and Join build new instances
 * rather than changing one, since both fields are readonly. Being a record, equality compares
 * anchor and extent, so the same region stored from opposite corners is not equal.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Utility;
using static Extensions.ExtendedFloat;

namespace Data.Geometry
{
    public record Boundaries
    {
        private readonly Vector3 anchor;
        private readonly Vector3 extent;
        public Boundaries(Vector3 Anchor, Vector3 Extent)
        {
            anchor = Anchor;
            extent = Extent;
        }
        public Vector3 Anchor => anchor;
        public Vector3 Extent => extent;
        /// <summary>
        /// With a negative extent the center still lands between the corners: anchor (2,0,0) with
        /// extent (-2,0,0) gives center (1,0,0).
        /// </summary>
        public Vector3 Center => Anchor + Extent / 2f;
        public Vector3 Zenith => Anchor + Extent;
        public Vector3 Minimum => new Vector3(Aggregate.Min(Anchor.x, Zenith.x), Aggregate.Min(Anchor.y, Zenith.y), Aggregate.Min(Anchor.z, Zenith.z));
        public Vector3 Maximum => new Vector3(Aggregate.Max(Anchor.x, Zenith.x), Aggregate.Max(Anchor.y, Zenith.y), Aggregate.Max(Anchor.z, Zenith.z));
        public float Width => Extent.x;
        public float Height => Extent.y;
        public float Depth => Extent.z;
        /// <summary>
        /// This is 2(xy + yz + xz) over the absolute extent. For extent (1, 2, 3) or (-1, 2, 3):
        /// ((1+2)*3 + 2)*2 = 22.
        /// </summary>
        public float Surface => ((Absolute(Extent.x) + Absolute(Extent.y)) * Absolute(Extent.z) + Absolute(Extent.x * Extent.y)) * 2f;
        /// <summary>
        /// Unlike Surface this keeps the sign, so extent (-1, 2, 3) gives -6.
        /// </summary>
        public float Volume => Extent.x * Extent.y * Extent.z;
        /// <summary>
        ///     Interprets a cuboid as a cubic graph and gets vertex i where i is between 0 and 7 inclusive.
        /// </summary>
        /// <param name="index">A value between 0 and 7 inclusive.</param>
        public Vector3 GetVertex(int index)
        {
            // Index 0 is Anchor, 1 to 3 take one coordinate (x, y or z) from Zenith, 4 to 6 take
            // two, and 7 is Zenith; anchor (0,0,0) with extent (1,2,3) makes index 5 equal
            // (1,0,3).
            switch (index)
            {
                case 0:
                    return Anchor;
                case 1:
                    return new Vector3(Zenith.x, Anchor.y, Anchor.z);
                case 2:
                    return new Vector3(Anchor.x, Zenith.y, Anchor.z);
                case 3:
                    return new Vector3(Anchor.x, Anchor.y, Zenith.z);
                case 4:
                    return new Vector3(Zenith.x, Zenith.y, Anchor.z);
                case 5:
                    return new Vector3(Zenith.x, Anchor.y, Zenith.z);
                case 6:
                    return new Vector3(Anchor.x, Zenith.y, Zenith.z);
                case 7:
                    return Zenith;
                default:
                    throw new System.IndexOutOfRangeException($"Invalid index: {index}, a cuboid only has indices 0 through 7");
            }
        }
        /// <summary>
        /// Every face is inclusive, so points on the boundary count as contained.
        /// </summary>
        public bool Contains(Vector3 point)
            => Minimum.x <= point.x && Minimum.y <= point.y && Minimum.z <= point.z
            && Maximum.x >= point.x && Maximum.y >= point.y && Maximum.z >= point.z;
        /// <summary>
        /// On each axis this moves half the absolute extent from Center toward the side the point
        /// lies on.
        /// </summary>
        public Vector3 ClosestCorner(Vector3 point)
            => new Vector3(Center.x + (Sign(point.x - Center.x) * Absolute(Extent.x) / 2f), Center.y + (Sign(point.y - Center.y) * Absolute(Extent.y) / 2f), Center.z + (Sign(point.z - Center.z) * Absolute(Extent.z) / 2f));
        public Vector3 ClosestContainedPoint(Vector3 point)
            => new Vector3(Clamp.Range(point.x, Minimum.x, Maximum.x), Clamp.Range(point.y, Minimum.y, Maximum.y), Clamp.Range(point.z, Minimum.z, Maximum.z));
        public Vector3 ClosestSurfacePoint(Vector3 point)
        {
            float px = point.x - Center.x, py = point.y - Center.y, pz = point.z - Center.z;
            float apx = Mathf.Abs(px), apy = Mathf.Abs(py), apz = Mathf.Abs(pz);
            float hx = Absolute(Extent.x) / 2f, hy = Absolute(Extent.y) / 2f, hz = Absolute(Extent.z) / 2f;
            // Each d is how far the point lies past that axis's face, negative when it is inside.
            float dx = apx - hx, dy = apy - hy, dz = apz - hz;
            // The axis with the largest d is snapped onto its face, with ties going to x, then y;
            // the other two axes pass their offset through AtMost with the half size. For a 2-unit
            // cube centered at (1,1,1) and point (1.5,1.2,1), d is (-0.5,-0.8,-1), so x snaps to
            // 2.
            bool snapX = dz <= dx && dy <= dx, snapY = !snapX && (dx <= dy && dz <= dy), snapZ = !snapX && !snapY;
            return new Vector3(Center.x + Sign(px) * (snapX ? hx : AtMost(apx, hx)), Center.y + Sign(py) * (snapY ? hy : AtMost(apy, hy)), Center.z + Sign(pz) * (snapZ ? hz : AtMost(apz, hz)));
        }
        public Boundaries Expand(Vector3 point)
        {
            // The box grows just enough to take in the point, and the result is anchored at the
            // new minimum corner.
            float minX = Aggregate.Min(Minimum.x, point.x), minY = Aggregate.Min(Minimum.y, point.y), minZ = Aggregate.Min(Minimum.z, point.z), maxX = Aggregate.Max(Maximum.x, point.x), maxY = Aggregate.Max(Maximum.y, point.y), maxZ = Aggregate.Max(Maximum.z, point.z);
            return new Boundaries(new Vector3(minX, minY, minZ), new Vector3(maxX - minX, maxY - minY, maxZ - minZ));
        }
        public static Boundaries Join(params Boundaries[] geometry)
            => Join(geometry as IEnumerable<Boundaries>);
        public static Boundaries Join(IEnumerable<Boundaries> boundaries)
        {
            // Arrays are used as they are and other sequences are materialized once, because the
            // boxes are read six times below.
            var boxes = boundaries as Boundaries[] ?? boundaries.ToArray();
            // LINQ Min and Max throw InvalidOperationException on an empty sequence, so joining no
            // boxes throws.
            var anchor = new Vector3(boxes.Select(box => box.Minimum.x).Min(), boxes.Select(box => box.Minimum.y).Min(), boxes.Select(box => box.Minimum.z).Min());
            var zenith = new Vector3(boxes.Select(box => box.Maximum.x).Max(), boxes.Select(box => box.Maximum.y).Max(), boxes.Select(box => box.Maximum.z).Max());
            return new Boundaries(anchor, zenith - anchor);
        }
        /// <summary>
        /// Lets callers write var (anchor, extent) = box.
        /// </summary>
        public void Deconstruct(out Vector3 Anchor, out Vector3 Extent)
        {
            Anchor = this.Anchor;
            Extent = this.Extent;
        }
    }
}
