/*
 * An empty interface, declaring no members at all.
 */
namespace Design.Geometry.Planar {
    public interface Line {
    }
}
