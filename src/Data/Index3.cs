/*
 * Three integer coordinates as an immutable value compared field by field.
 */
namespace Data
{
    public readonly record struct Index3(int x, int y, int z);
}
