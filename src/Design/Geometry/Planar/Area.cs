/*
 * An interface with no members, so any type can implement it.
 */
namespace Design.Geometry.Planar {
    public interface Area {
    }
}
