using System.Collections.Generic;

namespace Data.Tiling
{
    /// <summary>
    /// A tile and the tiles around it.
    /// </summary>
    public record Neighbourhood<T>(T Tile, IEnumerable<T> Neighbours);
}
