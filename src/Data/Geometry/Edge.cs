/*
 * An immutable pair of 3D points whose Extent is End minus Start.
 */
using UnityEngine;

namespace Data.Geometry
{
    public readonly record struct Edge(Vector3 Start, Vector3 End)
    {
        public Vector3 Extent => End - Start;
    }
}
