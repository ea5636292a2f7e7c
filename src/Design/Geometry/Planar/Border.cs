/*
 * A memberless interface; implementing it adds no obligations.
 */
namespace Design.Geometry.Planar {
    public interface Border {
    }
}
