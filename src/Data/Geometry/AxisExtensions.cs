/*
 * Extension methods that turn an Axis into the operations that depend on it: stepping to the other
 * axes in a cycle, reading one component of a Vector3 or Index3, finding a point in a Boundaries
 * box, building a facing rotation, and computing a flat array index. Every method switches on X, Y
 * and Z and throws ArgumentOutOfRangeException for any other value, such as an integer cast to
 * Axis. Compose follows the same cycle as Next and Previous, so all three agree on which axis each
 * coordinate belongs to.
 */
using System;
using UnityEngine;

namespace Data.Geometry
{
    public static class AxisExtensions
    {
        /// <summary>
        /// Steps backwards through the cycle X, Y, Z, so Previous undoes Next for each axis:
        /// Y.Next() is Z and Z.Previous() is Y.
        /// </summary>
        public static Axis Previous(this Axis axis)
        {
            switch (axis)
            {
                case Axis.X:
                    return Axis.Z;
                case Axis.Y:
                    return Axis.X;
                case Axis.Z:
                    return Axis.Y;
            }

            throw new ArgumentOutOfRangeException(nameof(axis), axis, "There is no fourth dimension here");
        }

        public static Axis Next(this Axis axis)
        {
            switch (axis)
            {
                case Axis.X:
                    return Axis.Y;
                case Axis.Y:
                    return Axis.Z;
                case Axis.Z:
                    return Axis.X;
            }

            throw new ArgumentOutOfRangeException(nameof(axis), axis, "There is no fourth dimension here");
        }

        /// <summary>
        /// Reads the component that lies along this axis; the Index3 overload below does the same
        /// for integer indices.
        /// </summary>
        public static float Select(this Axis axis, Vector3 vector)
        {
            switch (axis)
            {
                case Axis.X:
                    return vector.x;
                case Axis.Y:
                    return vector.y;
                case Axis.Z:
                    return vector.z;
            }

            throw new ArgumentOutOfRangeException(nameof(axis), axis, "There is no fourth dimension here");
        }

        public static int Select(this Axis axis, Index3 index)
        {
            switch (axis)
            {
                case Axis.X:
                    return index.x;
                case Axis.Y:
                    return index.y;
                case Axis.Z:
                    return index.z;
            }

            throw new ArgumentOutOfRangeException(nameof(axis), axis, "There is no fourth dimension here");
        }

        /// <summary>
        /// Point at ratio along the axis, centred on the other two. With Anchor (0,0,0), Extent
        /// (4,2,6), axis X and ratio 0.25, the result is (1,1,3). Ratio is not clamped, so values
        /// outside 0 to 1 lie beyond the boundaries.
        /// </summary>
        public static Vector3 Interpolate(this Axis axis, Boundaries boundaries, float ratio)
        {
            switch (axis)
            {
                case Axis.X:
                    return new Vector3(
                        boundaries.Anchor.x + boundaries.Extent.x * ratio,
                        boundaries.Anchor.y + boundaries.Extent.y / 2,
                        boundaries.Anchor.z + boundaries.Extent.z / 2);
                case Axis.Y:
                    return new Vector3(
                        boundaries.Anchor.x + boundaries.Extent.x / 2,
                        boundaries.Anchor.y + boundaries.Extent.y * ratio,
                        boundaries.Anchor.z + boundaries.Extent.z / 2);
                case Axis.Z:
                    return new Vector3(
                        boundaries.Anchor.x + boundaries.Extent.x / 2,
                        boundaries.Anchor.y + boundaries.Extent.y / 2,
                        boundaries.Anchor.z + boundaries.Extent.z * ratio);
            }

            throw new ArgumentOutOfRangeException(nameof(axis), axis, "There is no fourth dimension here");
        }

        /// <summary>
        /// Builds, with LookRotation and its default up vector, a rotation whose forward direction
        /// is -X for X, -Y for Y and +Z for Z.
        /// </summary>
        public static Quaternion Rotation(this Axis axis)
        {
            switch (axis)
            {
                case Axis.X:
                    return Quaternion.LookRotation(Vector3.left);
                case Axis.Y:
                    return Quaternion.LookRotation(Vector3.down);
                case Axis.Z:
                    return Quaternion.LookRotation(Vector3.forward);
            }

            throw new ArgumentOutOfRangeException(nameof(axis), axis, "There is no fourth dimension here");
        }

        /// <summary>
        /// Flattens coordinates given relative to this axis into an index laid out as x + y *
        /// size.x + z * size.x * size.y, where w runs along the axis, u along axis.Previous() and v
        /// along axis.Next(). With size (4,3,2), axis Y and u=1, v=1, w=2, the cell is x=1, y=2,
        /// z=1, which gives 1 + 2*4 + 1*12 = 21. size.z is never read and no bounds are checked.
        /// </summary>
        public static int Compose(this Axis axis, Index3 size, int u, int v, int w)
        {
            switch (axis)
            {
                case Axis.X:
                    return w + v * size.x + u * size.x * size.y;
                case Axis.Y:
                    return u + w * size.x + v * size.x * size.y;
                case Axis.Z:
                    return v + u * size.x + w * size.x * size.y;
            }

            throw new ArgumentOutOfRangeException(nameof(axis), axis, "There is no fourth dimension here");
        }
    }
}
