/*
 * An immutable pair of 3D points, equal when both points match.
 */
using UnityEngine;

namespace Data.Geometry
{
    public readonly record struct Segment(Vector3 Start, Vector3 End);
}
