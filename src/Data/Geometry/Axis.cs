/*
 * The three coordinate axes, with X as the default value.
 */
namespace Data.Geometry
{
    public enum Axis
    {
        X,
        Y,
        Z
    }
}
