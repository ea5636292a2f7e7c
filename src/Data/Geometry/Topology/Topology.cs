/*
 * Something that can produce a Unity Mesh of itself.
 */
using UnityEngine;

namespace Data.Geometry.Topology
{
    public interface Topology
    {
        Mesh Mesh();
    }
}
