/*
 * Two floats, Start and End, compared by value; no order between them is enforced.
 */
namespace Data
{
    public readonly record struct Span(float Start, float End);
}
